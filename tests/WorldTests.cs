using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace TowerAndShooting2.Tests
{
	/// <summary>
	/// The stage world (issue 3): terrain, stage data, step pads, needles and the entities' Die.
	/// Stage 1 is 16 columns by 9 rows at the top left of the 96 by 96 map: the player starts at
	/// column 2 of row 2 (world (128, 5956)), walls all round, a 2 by 2 wall block at columns 8-9
	/// of rows 4-5.
	/// </summary>
	public class WorldTests
	{
		/// <summary>A screen line without its frame number and camera.</summary>
		static string Shown(string line)
		{
			int start = line.IndexOf(": ") + 2;
			int end = line.IndexOf(" camera=");
			return line.Substring(start, (end < 0 ? line.Length : end) - start);
		}

		[Fact]
		public void NewGameWalksEveryStageToTheClear()
		{
			// The walk of tests/data/world-full-run.txt, cut at its "# stage N" lines: first the
			// title and new game, then one part a stage that ends on that stage's step pad.
			var parts = new List<List<string>> { new List<string>() };
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", "world-full-run.txt")))
			{
				if (line.StartsWith("# stage"))
				{
					parts.Add(new List<string>());
				}
				parts[parts.Count - 1].Add(line);
			}
			Assert.Equal(17, parts.Count);

			var game = new GameDriver();
			// Below this walk's final score, so the best score must take the clear's points.
			long high = ScoreRanking.LngHighScore;
			ScoreRanking.LngHighScore = 0;
			game.Run(parts[0].ToArray());
			Assert.Contains("\"Stage 1\"", game.Last);
			Assert.Contains("block02.png", game.Last);
			Assert.Contains("Object03.png", game.Last);
			// The batches draw what was registered this frame only: standing still shows the same.
			string standing = Shown(game.Last);
			game.Run("*10", "print");
			Assert.Equal(standing, Shown(game.Last));
			EnemyGhost ghost = EnemyGhost.EnemyGhosts.Single();
			Vector2 ghostStart = ghost.Position;

			for (int stage = 1; stage <= 16; stage++)
			{
				List<string> shown = game.Run(parts[stage].ToArray());
				if (stage == 1)
				{
					Assert.Contains(shown, l => l.Contains("Ghost00.png"));
					Assert.NotEqual(ghostStart, ghost.Position);
				}
				Assert.Contains("\"Stage " + (stage + 1) + "\"", game.Last);
				Assert.Contains("block02.png", game.Last);
			}
			Assert.Contains("GameClear00.png", game.Last);
			Assert.Equal(Game.Instance.Player.LngScore, ScoreRanking.LngHighScore);
			ScoreRanking.LngHighScore = high;
		}

		[Fact]
		public void StepPadTakesNoDeadPlayerOn()
		{
			// The stage 1 walk of tests/data/world-full-run.txt, stopped on the pad before its 21st tick.
			var game = GameDriver.NewGame(5);
			game.Run("*42 lx=1", "lx=0.716667", "*10 ly=1", "ly=0.716667", "*74 lx=1", "lx=0.716667", "*32 ly=1");
			Game.Instance.Player.IntHP = 0;
			game.Run("*60");
			Assert.Contains("GameOver.png", game.Last);
			Assert.Contains("\"Stage 1\"", game.Last);
		}

		[Fact]
		public void MapChecksBoundsAndPushesThePlayerOutOfACellThatCloses()
		{
			var game = GameDriver.NewGame(3);
			Player player = Game.Instance.Player;
			Rectangle body = player.RecAtari;
			Vector2 start = player.Position;
			Assert.True(Map.MapChk(body, start));
			Assert.Equal(new Vector2(0, 0), Map.MovMapChk(body, start));

			// Outside the 96 by 96 cells on every side: refused, not an index fault.
			Assert.False(Map.MapChk(body, new Vector2(-100, start.Y)));
			Assert.False(Map.MapChk(body, new Vector2(96 * 64, start.Y)));
			Assert.False(Map.MapChk(body, new Vector2(start.X, -100)));
			Assert.False(Map.MapChk(body, new Vector2(start.X, 96 * 64 - 40)));

			// A gate closing on the player's cell: the next frame pushes him out to open floor.
			Map.pbytMap[2, 2] = (byte)LevelBackChip.Kabe;
			Vector2 push = Map.MovMapChk(body, start);
			Assert.NotEqual(new Vector2(0, 0), push);
			Assert.True(Map.MapChk(body, start + push));
			game.Run("");
			Assert.Equal(start + push, player.Position);

			// Emptied as before the first load: every check fails.
			Map.MapsInit();
			Assert.False(Map.MapChk(body, start));
		}

		public static IEnumerable<object[]> Stages => Enumerable.Range(1, 17).Select(s => new object[] { s });

		/// <summary>
		/// What Map.MapsLoad(96, 96, ...) and MapDevice.MapDevicesLoad need of the rows, for every
		/// variant number a stage can draw.
		/// </summary>
		[Theory]
		[MemberData(nameof(Stages))]
		public void StageDataKeepsTheLoadersContract(int stage)
		{
			for (int rnd = 0; rnd < 12; rnd++)
			{
				string[] rows = new MapDeviceData().strMapDeviceData(stage, rnd);
				Assert.InRange(rows.Length, 1, 96);
				var cells = new List<string>();
				foreach (string row in rows)
				{
					Assert.True(row.Length % 2 == 0 && row.EndsWith("Qx"), stage + "/" + rnd + ": " + row);
					Assert.InRange(row.Length / 2 - 1, 1, 96);
					for (int x = 0; x < row.Length - 2; x += 2)
					{
						cells.Add(row.Substring(x, 2));
					}
				}
				Assert.DoesNotContain("Qx", cells);
				Assert.Single(cells, c => c == "@@");
				// A cell starting with 0-3 or 9 is a step pad read by int.Parse.
				Assert.All(cells.Where(c => "01239".Contains(c[0])), c => Assert.True(char.IsDigit(c[1]), c));
				if (stage < 17)
				{
					Assert.Contains((stage + 1).ToString("00"), cells);
				}
			}
		}

		[Fact]
		public void NeedlesComeOutAndGoInOnTheirTimersAndOnlyOutOnesHit()
		{
			var game = GameDriver.NewGame(3);
			// As MapDevicesLoad places N1 (out 180, in 180), N0 (off time 0: always out) and N3
			// (out 64, in 64, moving 3 a frame and turning at each switch), away from the player.
			Needle.NeedlessAdd(0, false, new Vector2(640, 5696), Needle.NeedleState.OnNeedle, new Vector2(0, 0), 180, 180, 0, 0, 0, 0);
			Needle.NeedlessAdd(1, false, new Vector2(832, 5696), Needle.NeedleState.OnNeedle, new Vector2(0, 0), 10, 0, 0, 0, 0, 0);
			Needle.NeedlessAdd(2, false, new Vector2(640, 5632), Needle.NeedleState.OnNeedle, new Vector2(-3, 0), 64, 64, 0, 0, 0, 0);
			Vector2 timed = new Vector2(640 + 32, 5696 + 32);
			Vector2 fixedOut = new Vector2(832 + 32, 5696 + 32);
			Needle moving = Needle.Needles.First.Value;

			game.Run("*30");
			Assert.Equal(640 - 3 * 30, moving.Position.X);
			Assert.True(Needle.NeedleHantei(8, timed));
			Assert.False(Needle.NeedleHantei(8, new Vector2(320, 5760)));
			game.Run("*30");
			float farthest = moving.Position.X;
			game.Run("*110");
			Assert.True(Needle.NeedleHantei(8, timed));
			Assert.True(moving.Position.X > farthest);
			for (int i = 0; i < 20; i++)
			{
				game.Run("");
				Assert.True(Needle.NeedleHantei(8, fixedOut));
			}
			Assert.False(Needle.NeedleHantei(8, timed));
			game.Run("*150");
			Assert.False(Needle.NeedleHantei(8, timed));
			game.Run("*30");
			Assert.True(Needle.NeedleHantei(8, timed));
		}

		[Fact]
		public void DieTwiceStopsTheEntity()
		{
			var game = GameDriver.NewGame(3);
			Needle.NeedlessAdd(0, false, new Vector2(640, 5632), Needle.NeedleState.OnNeedle, new Vector2(-3, 0), 64, 64, 0, 0, 0, 0);
			Needle needle = Needle.Needles.First.Value;
			game.Run("*5");
			needle.Die();
			needle.Die(null, 0);
			Vector2 at = needle.Position;
			game.Run("*10");
			Assert.False(needle.IsRunning);
			Assert.Equal(at, needle.Position);
		}
	}
}
