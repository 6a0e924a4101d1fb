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
		/// Shows one frame: items are what it shows in draw order. The engine scene's camera centre
		/// is added only when the frame's input line asked to "print".
		/// </summary>
		public static void Show (List<string> items)
		{
			string line = string.Join (", ", items);
			bool print = SystemEvents.Current.Print;
			if (line == last && !print)
				return;
			last = line;
			string text = "frame " + SystemEvents.FrameNumber + ": " + line;
			if (print) {
				var c = Director.Instance.CurrentScene.Camera.Center;
				text += " camera=" + c.X.ToString (CultureInfo.InvariantCulture) + "," + c.Y.ToString (CultureInfo.InvariantCulture);
			}
			Console.WriteLine (text);
		}
	}
}
