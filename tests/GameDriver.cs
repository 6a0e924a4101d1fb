using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core.Environment;
using TowerAndShooting2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TowerAndShooting2.Tests
{
	/// <summary>
	/// Runs the program as AppMain.Main does, one frame per input line (the README's format), and
	/// keeps the screen lines the frames print.
	/// </summary>
	public class GameDriver
	{
		public readonly List<string> Screen = new List<string>();

		/// <summary>
		/// Leaves /Documents as on a first start. A missing file keeps Save's statics as the last
		/// test left them, so the customize file is written as all zeros instead.
		/// </summary>
		public static void ClearSaves()
		{
			File.Delete("/Documents/GameData.dat");
			File.Delete("/Documents/ScoreData.dat");
			File.WriteAllBytes("/Documents/CutoMizeData.dat", new byte[42]);
		}

		/// <summary>
		/// Starts the program as a new process would: save files are reset first unless kept, and
		/// what a closed process would lose (the continue point, an open store) is dropped.
		/// </summary>
		public GameDriver(bool keepSaves = false)
		{
			Directory.CreateDirectory("/Documents");
			if (!keepSaves)
			{
				ClearSaves();
			}
			Save.IntContinueStage = 0;
			Game.store = null;
			Capture(() => AppMain.Initialize());
		}

		/// <summary>
		/// Starts the program, opens the title menu and starts a new game (the cursor starts on
		/// New Game), then runs settleFrames empty frames.
		/// </summary>
		public static GameDriver NewGame(int settleFrames, bool keepSaves = false)
		{
			var game = new GameDriver(keepSaves);
			game.Run("*3", "Start", "*3", "Enter", "*" + settleFrames);
			return game;
		}

		/// <summary>Runs the frames the input lines describe and returns the screen lines they printed.</summary>
		public List<string> Run(params string[] lines)
		{
			int frames = 0;
			foreach (string raw in lines)
			{
				string line = raw.Split('#')[0].Trim();
				frames += line.StartsWith("*") ? int.Parse(line.Substring(1).Split(' ')[0]) : 1;
			}
			SystemEvents.Input = new StringReader(string.Join("\n", lines) + "\n");
			int start = Screen.Count;
			Capture(() =>
			{
				for (int i = 0; i < frames; i++)
				{
					SystemEvents.CheckEvents();
					AppMain.Update();
					AppMain.Render();
				}
			});
			return Screen.Skip(start).ToList();
		}

		/// <summary>The last printed screen line.</summary>
		public string Last => Screen.Count == 0 ? "" : Screen[Screen.Count - 1];

		void Capture(Action action)
		{
			TextWriter old = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(old);
				Screen.AddRange(writer.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(s => s.TrimEnd('\r')));
			}
		}
	}
}
