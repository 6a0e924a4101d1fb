/*
 * Drives the title screen through GameDriver input scripts and checks the text each frame shows in
 * game.Last, releasing a key with an empty step before the next press. Customize tests first write
 * CutoMizeData.dat with SaveMaximums and open a driver with keepSaves: true, so the game reads
 * that file. Continue and name entry tests reach game over through DieOnStageTwo.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TowerAndShooting2.Tests
{
	public class TitleTests
	{
		const string Menu = "\"New Game\", \"Continue\", \"Store\", \"Ranking\", \"Customize\", \"Help & Credit\"";

		// Walks stage 1 to its step pad, then stands on stage 2 until HP runs out; Start then
		// returns to the title.
		public static void DieOnStageTwo(GameDriver game)
		{
			// The stick part matches the stage 1 walk that WorldTests stops on the step pad.
			game.Run("*3", "Start", "*3", "Enter", "*5",
				"*42 lx=1", "lx=0.716667", "*10 ly=1", "ly=0.716667", "*74 lx=1", "lx=0.716667", "*32 ly=1", "*40");
			Assert.Contains("\"Stage 2\"", game.Last);
			game.Run("*9000");
			Assert.Contains("GameOver.png", game.Last);
			game.Run("Start", "*70");
		}

		[Theory]
		[InlineData("Cross")]
		[InlineData("touch=480,300")]
		public void AnyKeyOrTouchOpensTheMenu(string press)
		{
			var game = new GameDriver();
			// L is pressed first and the title still asks for a key, so the check is that Cross or
			// a touch opens the menu where L did not.
			game.Run("*3", "L");
			Assert.Contains("Press Any Key", game.Last);
			game.Run(press);
			Assert.Contains(Menu, game.Last);
		}

		[Theory]
		[InlineData("lx=-1")]
		[InlineData("lx=1")]
		public void StickSidewaysMovesTheCursorOnThePush(string stick)
		{
			// Either way the two columns wrap to Ranking, before the stick is let go.
			var game = new GameDriver();
			// The stick is still held on the Enter frame. With two columns, a second sideways move
			// would return to New Game, so reaching Ranking shows the cursor moved once.
			game.Run("*3", "Start", "*3", stick, stick + " Enter");
			Assert.Contains("\"1 :    10000 : AAAAA\"", game.Last);
		}

		[Fact]
		public void MenuCursorWrapsBothWays()
		{
			var game = new GameDriver();
			// Up from New Game wraps to the bottom of the first column, the Store.
			game.Run("*3", "Start", "*3", "Up", "", "Enter");
			Assert.Contains("\"Touch Buy to purchase.\"", game.Last);

			game = new GameDriver();
			game.Run("*3", "Start", "*3", "Left", "", "Enter");
			Assert.Contains("\"1 :    10000 : AAAAA\"", game.Last);
		}

		[Fact]
		public void RankingShowsFiveLinesAndEnterReturns()
		{
			var game = new GameDriver();
			game.Run("*3", "Start", "*3", "touch=560,320");
			Assert.Contains("\"1 :    10000 : AAAAA\", \"2 :     7800 : AAAAA\", \"3 :     5600 : AAAAA\", \"4 :     3400 : AAAAA\", \"5 :     1200 : AAAAA\"", game.Last);
			game.Run("*3", "Enter");
			Assert.Contains("Press Any Key", game.Last);
		}

		[Fact]
		public void HelpShowsItsImagesAndTouchReturns()
		{
			var game = new GameDriver();
			// Down twice reaches Store, then Right crosses to Help & Credit in the second column.
			game.Run("*3", "Start", "*3", "Down", "", "Down", "", "Right", "", "Enter");
			// Exact equality after the frame prefix, so these six images are all that is drawn.
			Assert.Equal("Copyright.png, Help.png, Rule.png, HelpKey.png, HelpItem.png, Credit.png", game.Last.Split(": ", 2)[1]);
			game.Run("*3", "touch=100,100");
			Assert.Contains("Press Any Key", game.Last);
		}

		static void SaveMaximums()
		{
			// Bomb max 1, bomb 0, then HP max 20, HP 0, 3Way, Homing, Laser max 10, Laser 0, Cluster.
			var data = new MemoryStream();
			// Two single bytes and ten four-byte ints, 42 bytes in all, in BitConverter's machine
			// byte order.
			data.Write(new byte[] { 1, 0 });
			foreach (int value in new[] { 20, 0, 0, 0, 0, 0, 10, 0, 0, 0 })
			{
				data.Write(System.BitConverter.GetBytes(value));
			}
			File.WriteAllBytes("/Documents/CutoMizeData.dat", data.ToArray());
		}

		[Fact]
		public void CustomizeStaysWithinTheSavedMaximumAndOkSaves()
		{
			SaveMaximums();
			var game = new GameDriver(keepSaves: true);
			// Down then Right lands on Customize, beside Continue.
			game.Run("*3", "Start", "*3", "Down", "", "Right", "", "Enter");
			Assert.Contains("\"HP UP 0 / 20\", \"Bomb Add 0 / 1\", \"Laser Add 0 / 10\"", game.Last);
			Assert.Contains("Store", game.Last.Split("\"Laser Add")[1]);

			// HP up three times (capped at 20), bomb up twice (capped at 1), laser up, down, up.
			game.Run("Down", "", "Down", "", "Right", "", "Right", "", "Right", "",
				"Down", "", "Right", "", "Right", "", "Down", "", "Right", "", "Left", "", "Left", "", "Right", "");
			Assert.Contains("\"HP UP 20 / 20\", \"Bomb Add 1 / 1\", \"Laser Add 10 / 10\"", game.Last);
			game.Run("Down", "", "Enter", "*3");
			Assert.Contains("Press Any Key", game.Last);

			// The values are loaded at the next start: a new game has 50 + 20 HP.
			game = new GameDriver(keepSaves: true);
			game.Run("*3", "Start", "*3", "Enter", "*3");
			Assert.Contains("\"HP 70\"", game.Last);
		}

		[Fact]
		public void CustomizeCancelLeavesTheSavedValues()
		{
			SaveMaximums();
			byte[] before = File.ReadAllBytes("/Documents/CutoMizeData.dat");
			var game = new GameDriver(keepSaves: true);
			// The first touch opens Customize and the second raises HP UP from 0 to 10.
			game.Run("*3", "Start", "*3", "touch=580,370", "*3", "touch=350,220", "*3");
			Assert.Contains("\"HP UP 10 / 20\"", game.Last);
			game.Run("Down", "", "Enter", "*3");
			Assert.Contains("Press Any Key", game.Last);
			Assert.Equal(before, File.ReadAllBytes("/Documents/CutoMizeData.dat"));

			// Customize shows 0 again, so the raised value was dropped in the running game as well
			// as in the file.
			game.Run("*70", "Start", "*3", "Down", "", "Right", "", "Enter");
			Assert.Contains("\"HP UP 0 / 20\"", game.Last);
		}

		[Fact]
		public void ContinueOpensOnlyAfterALaterStageWasReached()
		{
			var game = new GameDriver();
			// Before a later stage was reached, touching Continue leaves the menu on screen.
			game.Run("*3", "Start", "*3", "touch=320,370", "*3");
			Assert.Contains(Menu, game.Last);

			DieOnStageTwo(game);
			game.Run("Start", "*3", "touch=320,370", "*3");
			Assert.Contains("\"Stage 2\"", game.Last);
			Assert.Contains("Player00.png", game.Last);
		}

		[Fact]
		public void NameEntryAfterGameOverSortsAndSavesTheRanking()
		{
			// A low ranking, so the score of a short game ranks in.
			var data = new MemoryStream();
			for (int i = 0; i < 5; i++)
			{
				// Five entries, each an eight-byte score and five ASCII letters, 13 bytes: 50, 40,
				// 30, 20 and 10.
				data.Write(System.BitConverter.GetBytes(50L - i * 10));
				data.Write(System.Text.Encoding.ASCII.GetBytes("ZZZZZ"));
			}
			// Cleared first, so the GameData.dat check below passes only if the game writes that
			// file.
			GameDriver.ClearSaves();
			File.WriteAllBytes("/Documents/ScoreData.dat", data.ToArray());
			var game = new GameDriver(keepSaves: true);
			DieOnStageTwo(game);
			Assert.True(File.Exists("/Documents/GameData.dat"));
			Assert.Contains("\"Name Edit : A\"", game.Last);

			// B, then the next letter down from A, then End.
			game.Run("Up", "", "Right", "", "Down", "", "Right", "", "Right", "", "Right", "", "Right", "");
			Assert.Contains("\"Name Edit : B@AAA End\"", game.Last);
			game.Run("Enter", "*3");
			Assert.Contains("Press Any Key", game.Last);

			// The new score is read from the game-over text, since it depends on the short game.
			string score = game.Screen.First(s => s.Contains("Ranking In New Score")).Split("Score : ")[1].Split('"')[0];
			game = new GameDriver(keepSaves: true);
			game.Run("*3", "Start", "*3", "Left", "", "Enter");
			Assert.Contains("\"1 : " + score.PadLeft(8) + " : B@AAA\", \"2 :       50 : ZZZZZ\"", game.Last);
			// The 10 entry is the one pushed off the five lines by the new score.
			Assert.DoesNotContain("10 : ZZZZZ", game.Last);
		}
	}
}
