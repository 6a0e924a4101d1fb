using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sce.PlayStation.Core;
using Xunit;

namespace TowerAndShooting2.Tests
{
	/// <summary>
	/// The player and combat (issue 4), on stage 1: the player starts at column 2 of row 2, the
	/// one ghost sits at column 13 of the same row, walls all round.
	/// </summary>
	public class PlayerTests
	{
		static (float X, float Y) Camera(GameDriver game, params string[] lines)
		{
			Match m = Regex.Match(game.Run(lines.Append("print").ToArray()).Last(), @"camera=(-?[\d.]+),(-?[\d.]+)");
			return (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
		}

		static int Number(string line, string label)
		{
			return int.Parse(Regex.Match(line, "\"" + label + @" +(\d+)""").Groups[1].Value);
		}

		static int Frame(string line)
		{
			return int.Parse(Regex.Match(line, @"^frame (\d+):").Groups[1].Value);
		}

		/// <summary>The "xN" labels in order: shot ammo of the bar, then bomb (and medal while paused).</summary>
		static string Counts(string line)
		{
			return string.Join(" ", Regex.Matches(line, "\"(x\\d+)\"").Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void LeftStickMovesThePlayerAndWallsStopIt()
		{
			var game = GameDriver.NewGame(5);
			var start = Camera(game);
			// 6 a frame at full tilt; the camera centre follows the body.
			var right = Camera(game, "*10 lx=1");
			Assert.Equal((start.X + 60, start.Y), right);
			// The wall of column 0 ends at 64, the body box starts 4 in: the body stops at 60,
			// its centre at 92, though the stick asks for 180.
			var left = Camera(game, "*30 lx=-1");
			Assert.Equal((92f, start.Y), left);
			Assert.Equal(left, Camera(game, "*10 lx=-1"));
			// Up (stick Y negative) stops under the wall of row 0, one row above.
			var up = Camera(game, "*30 ly=-1");
			Assert.Equal(start.Y + 76, up.Y);
			Assert.Equal(up, Camera(game, "*10 ly=-1"));
		}

		[Fact]
		public void RightStickFiresAndKillsTheGhost()
		{
			var game = GameDriver.NewGame(5);
			game.Run("*20 lx=1");
			Assert.Contains("\"x999\"", game.Last);
			var lines = game.Run("*100 rx=1");
			// Three hits kill it: 50 points, the ghost gone and its explosions shown.
			string kill = lines.First(l => l.Contains("\"Score     50\""));
			Assert.Contains("Bakuhatu01.png x", kill);
			Assert.DoesNotContain("Ghost00.png", kill);
			Assert.Contains(lines.TakeWhile(l => l != kill), l => l.Contains("Ghost00.png"));
			// Normal shots spent one a shot, one shot every 7 frames.
			Assert.StartsWith("x98", Counts(game.Last));
		}

		[Fact]
		public void LAndRChangeTheWeaponAndCrossFiresTheSelectedOne()
		{
			var game = GameDriver.NewGame(5);
			Assert.Equal("x999 x300 x2", Counts(game.Last));
			// R selects the three-way shot: one press fires a fan of three and spends one.
			game.Run("R", "", "Cross", "");
			Assert.Equal("x999 x299 x2", Counts(game.Last));
			Assert.Contains("Tama02.png x3", game.Last);
			// R at the last filled slot keeps it.
			game.Run("*12", "R", "", "Cross", "");
			Assert.Equal("x999 x298 x2", Counts(game.Last));
			// L goes back to the normal shot, and L at the first slot keeps it.
			game.Run("*12", "L", "", "Cross", "");
			Assert.Equal("x998 x298 x2", Counts(game.Last));
			game.Run("*12", "L", "", "Cross", "");
			Assert.Equal("x997 x298 x2", Counts(game.Last));
		}

		[Fact]
		public void SpentWeaponLeavesTheBarAndTheSelectionFallsBack()
		{
			// Customize gives two lasers (laser count at byte 30 of the customize file).
			GameDriver.ClearSaves();
			byte[] customize = new byte[42];
			customize[30] = 2;
			File.WriteAllBytes("/Documents/CutoMizeData.dat", customize);
			var game = GameDriver.NewGame(5, keepSaves: true);
			Assert.Equal("x999 x300 x2 x2", Counts(game.Last));
			game.Run("R", "", "R", "", "Cross", "*21", "Cross");
			Assert.Equal("x999 x300 x2", Counts(game.Last));
			// The emptied slot is left for the three-way shot, which the next press fires.
			game.Run("*21", "Cross");
			Assert.Equal("x999 x299 x2", Counts(game.Last));
		}

		[Theory]
		[InlineData(ShotItem.ShotItemCategory.Homing00, 1)]
		[InlineData(ShotItem.ShotItemCategory.Laser00, 20)]
		[InlineData(ShotItem.ShotItemCategory.Cluster00, 1)]
		[InlineData(ShotItem.ShotItemCategory.Thunder, 4)]
		[InlineData(ShotItem.ShotItemCategory.SLaser00, 10)]
		[InlineData(ShotItem.ShotItemCategory.SHoming, 7)]
		public void PickedUpWeaponsFireTheirShapes(ShotItem.ShotItemCategory weapon, int shots)
		{
			var game = GameDriver.NewGame(5);
			// The call a shot item pickup makes; it lands in the third slot.
			Game.Instance.Player.PlayerShotItem.ShotItemAdd(weapon, 5);
			game.Run("R", "", "R", "", "Cross", "");
			Assert.Equal("x999 x300 x4 x2", Counts(game.Last));
			Assert.Contains("Tama02.png x" + shots + ",", game.Last);
		}

		[Fact]
		public void CircleThrowsABombUntilNoneAreLeft()
		{
			var game = GameDriver.NewGame(5);
			game.Run("*30 lx=1");
			Assert.Contains("Ghost00.png", game.Last);
			Assert.DoesNotContain("Bakuhatu01.png", game.Last);
			// The ghost within the bomb's reach dies: 25 points.
			game.Run("Circle", "");
			Assert.Equal("x999 x300 x1", Counts(game.Last));
			Assert.Contains("Bakuhatu01.png x", game.Last);
			Assert.Contains("\"Score     25\"", game.Last);
			Assert.DoesNotContain("Ghost00.png", game.Last);
			// The explosions end with their animation.
			game.Run("*60");
			Assert.DoesNotContain("Bakuhatu01.png", game.Last);
			game.Run("Circle", "*60");
			Assert.Equal("x999 x300", Counts(game.Last));
			var lines = game.Run("Circle", "*10");
			Assert.DoesNotContain(lines, l => l.Contains("Bakuhatu01.png"));
		}

		[Fact]
		public void BombRunsOutAfterDeath()
		{
			var game = GameDriver.NewGame(5);
			game.Run("Circle");
			Game.Instance.Player.IntHP = 0;
			game.Run("*10");
			// A ghost that comes near the body afterwards lives.
			var ghost = new EnemyGhost(new Vector2(328, 5956), 99, 0, true, EnemyGhost.AICategory.None);
			game.Run("*5");
			Assert.True(ghost.IsRunning);
		}

		[Fact]
		public void GhostAndItsShotsTakeHp()
		{
			var game = GameDriver.NewGame(5);
			// Along row 1 (above the life item) into the ghost, then standing in its fire.
			var lines = game.Run("*12 ly=-1", "*150 lx=1", "*400");
			var hp = lines.Select(l => Number(l, "HP")).ToList();
			var drops = hp.Zip(hp.Skip(1), (a, b) => a - b).Where(d => d != 0).ToList();
			// 5 for the ghost's body, 3 for its shot, 1 for the time drain; nothing else.
			Assert.Contains(5, drops);
			Assert.Contains(3, drops);
			Assert.All(drops, d => Assert.Contains(d, new[] { 1, 3, 5 }));
			// The body hit shows an explosion on the ghost.
			int hit = Enumerable.Range(1, hp.Count - 1).First(i => hp[i - 1] - hp[i] == 5);
			Assert.Contains("Bakuhatu01.png", lines[hit + 1]);
		}

		[Fact]
		public void HpDrainsOneEvery121FramesButNotWhilePaused()
		{
			var game = GameDriver.NewGame(5);
			int hp = Number(game.Last, "HP");
			var lines = game.Run("*250");
			int first = Frame(lines.First(l => Number(l, "HP") == hp - 1));
			int second = Frame(lines.First(l => Number(l, "HP") == hp - 2));
			Assert.Equal(121, second - first);
			// Start pauses: the medal count shows and no HP is lost.
			lines = game.Run("Start", "*300");
			Assert.Contains("\"x0\"", lines.Last());
			Assert.All(lines, l => Assert.Equal(hp - 2, Number(l, "HP")));
			// The 301 paused frames (the pausing Start and 300 more) do not count.
			lines = game.Run("Start", "*130");
			int third = Frame(lines.First(l => Number(l, "HP") == hp - 3));
			Assert.Equal(121 + 301, third - second);
		}

		[Fact]
		public void HpZeroShowsGameOverAndStartReturnsToTitle()
		{
			var game = GameDriver.NewGame(5);
			var lines = game.Run("*12 ly=-1", "*60 lx=1", "*2600");
			string over = lines.First(l => l.Contains("GameOver.png"));
			Assert.Contains("\"HP 0\"", over);
			Assert.Contains("\"HP 0\"", game.Last);
			Assert.Contains("GameOver.png", game.Last);
			// Dead starts once and plays out its half second.
			Assert.True(Game.Instance.Player.AnimationTable["Dead"].IsDefault());
			game.Run("Start", "*3");
			Assert.Contains("Title.png", game.Last);
			Assert.DoesNotContain("GameOver.png", game.Last);
			Assert.DoesNotContain("\"HP", game.Last);
		}

		[Fact]
		public void GameEndWritesMedalsAndBestScoreThatTheNextStartReads()
		{
			byte medals = Save.BytMedal00;
			long best = Save.LngHiScore, high = ScoreRanking.LngHighScore;
			try
			{
				// Medal count as one byte, then the best score as 8 bytes.
				GameDriver.ClearSaves();
				byte[] saved = new byte[] { 3 }.Concat(BitConverter.GetBytes(123456L)).ToArray();
				File.WriteAllBytes("/Documents/GameData.dat", saved);
				var game = GameDriver.NewGame(5, keepSaves: true);
				Assert.Contains("\"HighScore 123456\"", game.Last);
				game.Run("Start");
				Assert.Equal("x999 x300 x2 x3", Counts(game.Last));
				File.Delete("/Documents/GameData.dat");
				game.Run("", "Start", "*12 ly=-1", "*60 lx=1", "*2600", "Start");
				Assert.Equal(saved, File.ReadAllBytes("/Documents/GameData.dat"));
			}
			finally
			{
				// The read values live on in statics that a missing file leaves as they are.
				Save.BytMedal00 = medals;
				Save.LngHiScore = best;
				ScoreRanking.LngHighScore = high;
			}
		}

		[Theory]
		[InlineData("Idle", "LeftWalk", 0, 0, "LeftIdle")]
		[InlineData("Idle", "UpAttack", 0, 0, "UpAttack")]
		// A step with X < 0 is RightWalk, X > 0 LeftWalk, only while Y is 0; Y wins otherwise.
		[InlineData("Mov", "DownIdle", -3, 0, "RightWalk")]
		[InlineData("Mov", "DownIdle", 3, 0, "LeftWalk")]
		[InlineData("Mov", "RightIdle", -3, 2, "UpWalk")]
		[InlineData("Mov", "RightIdle", 3, -2, "DownWalk")]
		// Under 1 in size counts as no move.
		[InlineData("Mov", "UpIdle", 0.5f, -0.9f, "UpIdle")]
		[InlineData("Attack", "LeftWalk", 0, 0, "LeftAttack")]
		[InlineData("Attack", "DownDamage", 0, 0, "DownDamage")]
		[InlineData("Damage", "UpAttack", 0, 0, "UpDamage")]
		[InlineData("Damage", "Dead", 0, 0, "Dead")]
		public void AnimeKeepsTheFacingAcrossStates(string to, string from, float x, float y, string expected)
		{
			string name = to switch
			{
				"Idle" => Anime.IdleAnime(from),
				"Mov" => Anime.MovAnime(from, x, y),
				"Attack" => Anime.AttackAnime(from),
				_ => Anime.DamageAnime(from),
			};
			Assert.Equal(expected, name);
		}
	}
}
