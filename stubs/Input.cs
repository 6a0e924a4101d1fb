// Stands in for the console SDK's pad and touch screen (Sce.PlayStation.Core.Input) and its system
// event pump (Sce.PlayStation.Core.Environment.SystemEvents). Each frame's input is one text line
// read from standard input, or from SystemEvents.Input when a test hands a reader in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1, Up = 2, Right = 4, Down = 8,
		Square = 16, Triangle = 32, Circle = 64, Cross = 128,
		Start = 256, Select = 512, L = 1024, R = 2048,
		Enter = 65536, Back = 131072,
	}

	public struct GamePadData
	{
		public bool Skip;
		public GamePadButtons Buttons;
		public float AnalogLeftX;
		public float AnalogLeftY;
		public float AnalogRightX;
		public float AnalogRightY;
	}

	public static class GamePad
	{
		public static GamePadData GetData (int deviceIndex)
		{
			var f = Sce.PlayStation.Core.Environment.SystemEvents.Current;
			return new GamePadData {
				Buttons = f.Buttons,
				AnalogLeftX = f.LX, AnalogLeftY = f.LY,
				AnalogRightX = f.RX, AnalogRightY = f.RY,
			};
		}
	}

	public enum TouchStatus { None, Down, Up, Move }

	public struct TouchData
	{
		public TouchStatus Status;
		// -0.5 .. 0.5 across the screen, -0.5 at the left and top edges.
		public float X;
		public float Y;
	}

	public static class Touch
	{
		// One entry while the screen is touched (Down the first frame, then Move) and an Up entry
		// the frame after it is let go.
		public static List<TouchData> GetData (int deviceIndex)
		{
			var list = new List<TouchData> ();
			var f = Sce.PlayStation.Core.Environment.SystemEvents.Current;
			var p = Sce.PlayStation.Core.Environment.SystemEvents.Previous;
			if (f.Touched)
				list.Add (new TouchData { Status = p.Touched ? TouchStatus.Move : TouchStatus.Down, X = f.TouchX / 960f - 0.5f, Y = f.TouchY / 544f - 0.5f });
			else if (p.Touched)
				list.Add (new TouchData { Status = TouchStatus.Up, X = p.TouchX / 960f - 0.5f, Y = p.TouchY / 544f - 0.5f });
			return list;
		}
	}
}

namespace Sce.PlayStation.Core.Environment
{
	using Sce.PlayStation.Core.Input;

	// What is held during one frame.
	internal struct InputFrame
	{
		public GamePadButtons Buttons;
		public float LX, LY, RX, RY;
		public bool Touched;
		public float TouchX, TouchY;
		public bool Print;
	}

	public static class SystemEvents
	{
		/// <summary>Where input lines come from; standard input when null. Tests set it.</summary>
		public static TextReader Input;

		internal static InputFrame Current;
		internal static InputFrame Previous;
		internal static int FrameNumber;

		static string repeatLine;
		static int repeatLeft;

		internal static void Reset ()
		{
			Current = new InputFrame ();
			Previous = new InputFrame ();
			FrameNumber = 0;
			repeatLeft = 0;
		}

		/// <summary>Starts a frame: reads its input line. At the end of input the app is closed.</summary>
		public static void CheckEvents ()
		{
			string line;
			if (repeatLeft > 0) {
				repeatLeft--;
				line = repeatLine;
			} else {
				line = (Input ?? Console.In).ReadLine ();
				if (line == null) {
					Console.Out.Flush ();
					System.Environment.Exit (0);
				}
				int hash = line.IndexOf ('#');
				if (hash >= 0)
					line = line.Substring (0, hash);
				line = line.Trim ();
				if (line.StartsWith ("*")) {
					int sp = line.IndexOfAny (new[] { ' ', '\t' });
					int n = int.Parse (sp < 0 ? line.Substring (1) : line.Substring (1, sp - 1), CultureInfo.InvariantCulture);
					line = sp < 0 ? "" : line.Substring (sp + 1);
					repeatLine = line;
					repeatLeft = n - 1;
				}
			}
			Previous = Current;
			Current = Parse (line);
			FrameNumber++;
		}

		static InputFrame Parse (string line)
		{
			var f = new InputFrame ();
			foreach (var tok in line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)) {
				int eq = tok.IndexOf ('=');
				if (eq < 0) {
					if (tok == "print")
						f.Print = true;
					else
						f.Buttons |= (GamePadButtons)Enum.Parse (typeof(GamePadButtons), tok, true);
					continue;
				}
				string key = tok.Substring (0, eq), val = tok.Substring (eq + 1);
				switch (key) {
				case "touch":
					var xy = val.Split (',');
					f.Touched = true;
					f.TouchX = float.Parse (xy[0], CultureInfo.InvariantCulture);
					f.TouchY = float.Parse (xy[1], CultureInfo.InvariantCulture);
					break;
				case "lx": f.LX = float.Parse (val, CultureInfo.InvariantCulture); break;
				case "ly": f.LY = float.Parse (val, CultureInfo.InvariantCulture); break;
				case "rx": f.RX = float.Parse (val, CultureInfo.InvariantCulture); break;
				case "ry": f.RY = float.Parse (val, CultureInfo.InvariantCulture); break;
				default: throw new FormatException ("input line: " + tok);
				}
			}
			return f;
		}
	}
}
