// Stands in for the console's display: each shown frame becomes one text line on standard output,
// printed only when it differs from the last printed one (or when the input line says "print").
using System;
using System.Collections.Generic;
using System.Globalization;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Graphics
{
	internal static class StubScreen
	{
		static string last;

		internal static void Reset ()
		{
			last = null;
		}

		/// <summary>
		/// Shows one frame: items are what it shows in draw order; camera is the camera centre text
		/// (the engine scene's when null), added only when the frame's input line asked to "print".
		/// </summary>
		public static void Show (List<string> items, string camera)
		{
			string line = string.Join (", ", items);
			bool print = SystemEvents.Current.Print;
			if (line == last && !print)
				return;
			last = line;
			string text = "frame " + SystemEvents.FrameNumber + ": " + line;
			if (print) {
				if (camera == null && Director.Instance != null && Director.Instance.CurrentScene != null) {
					var c = Director.Instance.CurrentScene.Camera.Center;
					camera = c.X.ToString (CultureInfo.InvariantCulture) + "," + c.Y.ToString (CultureInfo.InvariantCulture);
				}
				text += " camera=" + camera;
			}
			Console.WriteLine (text);
		}
	}
}
