using System;
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace TowerAndShooting2.Tests
{
	/// <summary>
	/// The plain slips of issue 7, each seen on stage 1 (the player starts at world (128, 5956)).
	/// </summary>
	public class SlipTests
	{
		[Fact]
		public void NameEntryStepsDownFromBangToTilde()
		{
			var game = GameDriver.NewGame(3);
			Game.Instance.Player.LngScore = 5000;
			Game.Instance.Player.IntHP = 0;
			game.Run("*3", "Start", "*70");
			Assert.Contains("\"Name Edit : A\"", game.Last);
			// 'A' less 32 is '!'; one more step down wraps to '~'.
			for (int i = 0; i < 33; i++)
			{
				game.Run("Down", "");
			}
			Assert.Contains("\"Name Edit : ~\"", game.Last);
		}

		[Fact]
		public void GhostSuccessorsAppearWhereTheirPredecessorWas()
		{
			var game = GameDriver.NewGame(3);
			// As MapDevicesLoad places Ee and Ef, within the bombs' reach; the player's two bombs
			// kill the ghost at once and the red ghost on the eighth bomb frame.
			new EnemyGhost(new Vector2(328, 5956), 99, 0, true, EnemyGhost.AICategory.None);
			new EnemyGhostRed(new Vector2(228, 5828), 99, 0, true);
			EnemyGhost ghost = EnemyGhost.EnemyGhosts.First.Value;
			EnemyGhostRed red = EnemyGhostRed.EnemyGhostReds.First.Value;

			game.Run("Circle");
			Assert.False(ghost.IsRunning);
			EnemyGhostRed successor = EnemyGhostRed.EnemyGhostReds.First.Value;
			Assert.Equal(ghost.Position + new Vector2(ghost.fltAtariR), successor.Position + new Vector2(successor.fltAtariR));

			for (int i = 1; i < 12 && red.IsRunning; i++)
			{
				game.Run(i == 6 ? "Circle" : "");
			}
			Assert.False(red.IsRunning);
			EnemyDeath death = EnemyDeath.EnemyDeaths.Single();
			Assert.Equal(red.Position + new Vector2(red.fltAtariR), death.Position + new Vector2(death.fltAtariR));
		}

		[Fact]
		public void PausedShotItemIsDrawnOnce()
		{
			var game = GameDriver.NewGame(3);
			// The map batch: terrain, the life item, the shot item, the devices.
			string items = MapBatch(game.Last);
			Assert.Contains("Item00.png x1, Item00.png x1, Object03.png", items);
			game.Run("Start", "print");
			Assert.Equal(items, MapBatch(game.Last));
		}

		[Fact]
		public void PausedHomingItemOutOfViewStaysPut()
		{
			var game = GameDriver.NewGame(3);
			game.Run("Start");
			// Over 500 right of the camera centre, so not drawn while paused.
			var item = new DropShotItem(new Vector2(900, 5956), ShotItem.ShotItemCategory.Homing00, true);
			Vector2 at = item.Position;
			game.Run("*10");
			Assert.Equal(at, item.Position);
		}

		static string MapBatch(string line)
		{
			int start = line.IndexOf(": ") + 2;
			return line.Substring(start, line.IndexOf("Player00.png") - start);
		}

		[Fact]
		public void TowerGeneratorCountsItsOwnTowers()
		{
			var game = GameDriver.NewGame(3);
			// A karakuri of the same generator number must not hold the tower back. The first
			// tower comes within 300 frames and no second one while it lives.
			new EnemyKarakuri00(new Vector2(864, 5664), 7, EnemyKarakuri00.AICategory.None);
			EnemyGenerator.EnemyGeneratorsAdd(7, EnemyGenerator.EnemyGeneratorCategory.Generator09, false, new Vector2(64, 5632));
			int most = 0;
			for (int i = 0; i < 400; i++)
			{
				game.Run("");
				most = Math.Max(most, EnemyTower.TowerMax(7));
			}
			Assert.Equal(1, most);
		}

		/// <summary>
		/// Enemies that die of a bomb (or, for the tower, in a wall) leave the tick at once, so
		/// the frame they die in no longer draws them.
		/// </summary>
		[Theory]
		[InlineData("Alien", "Alien05.png")]
		[InlineData("AmebaSmall", "amebaS02.png")]
		[InlineData("Dangan", "Dangan02.png")]
		[InlineData("DragonRed", "DragonRed05.png")]
		[InlineData("KillerTree", "KillerTree00.png")]
		[InlineData("Spider", "spider03.png")]
		[InlineData("SpiderRed", "spiderRed00.png")]
		[InlineData("Tower", "Tower02.png")]
		[InlineData("TowerInWall", "Tower02.png")]
		public void EnemyKilledByABombIsNotDrawnThatFrame(string kind, string sheet)
		{
			var game = GameDriver.NewGame(3);
			// As MapDevicesLoad places them (centre given), 200 right of the player.
			Vector2 at = new Vector2(328, 5956);
			GameEntity enemy = null;
			switch (kind)
			{
				case "Alien": enemy = new EnemyAlien(at, 99); break;
				case "AmebaSmall": enemy = new EnemyAmebaSmall(at, 99, EnemyAmebaSmall.AICategory.None); break;
				case "Dangan": enemy = new EnemyDangan(at, 99, 0); break;
				case "DragonRed":
					var dragon = new EnemyDragonRed(at, 99, 0);
					dragon.IntHP = 1;
					enemy = dragon;
					break;
				case "KillerTree": enemy = new EnemyKillerTree(at, 99); break;
				case "Spider": enemy = new EnemySpider(at, 99); break;
				case "SpiderRed": enemy = new EnemySpiderRed(at, 99); break;
				case "Tower": enemy = new EnemyTower(at, 99, 0, EnemyTower.AICategory.None); break;
				case "TowerInWall": enemy = new EnemyTower(new Vector2(32, 5700), 99, 0, EnemyTower.AICategory.None); break;
			}
			game.Run("print");
			for (int i = 0; i < 12 && enemy.IsRunning; i++)
			{
				game.Run(i == 0 || i == 5 ? "Circle print" : "print");
			}
			Assert.False(enemy.IsRunning);
			Assert.DoesNotContain(sheet, game.Last);
		}
	}
}
