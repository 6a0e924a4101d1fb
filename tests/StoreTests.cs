/*
 * Drives the store from the title menu and checks its product list, its purchase replies and the
 * customize save file. A buy without payment must leave CutoMizeData.dat unchanged byte for byte.
 * A buy marked paid raises that product's maximum to 1 and writes it to the file's first byte.
 */
using System.IO;
using Sce.PlayStation.Core.Services;
using Xunit;

namespace TowerAndShooting2.Tests
{
	public class StoreTests
	{
		const string Products = "\"HP UP +10  (Max 0)\", \"Buy\", \"Bomb Add +1  (Max 0)\", \"Buy\", \"Laser Add +10  (Max 0)\", \"Buy\"";

		[Theory]
		[InlineData("touch=320,420")]
		[InlineData("Up")]
		public void StoreAnswersNotPurchasedAndBackReturnsToTheMenu(string choose)
		{
			var game = new GameDriver();
			// Read before any input, so the file after a failed buy can be compared against it.
			byte[] saved = File.ReadAllBytes("/Documents/CutoMizeData.dat");
			game.Run("*3", "Start", "*3", choose, "", "Enter", "*3");
			Assert.Contains(Products, game.Last);

			game.Run("touch=680,145", "*3");
			Assert.Contains("\"HP UP : not purchased.\"", game.Last);
			Assert.Equal(saved, File.ReadAllBytes("/Documents/CutoMizeData.dat"));

			game.Run("touch=480,470", "*3");
			Assert.Contains("\"New Game\", \"Continue\", \"Store\", \"Ranking\"", game.Last);
			game.Run("*60", "touch=560,320", "*3");
			Assert.Contains("\"1 :    10000 : AAAAA\"", game.Last);
		}

		[Fact]
		public void PaidPurchaseRaisesItsMaximumOnceAndSaves()
		{
			var game = new GameDriver();
			game.Run("*3", "Start", "*3", "touch=320,420", "*3");
			InAppPurchaseDialog.SetPaidForTest("BombAdd");
			game.Run("touch=680,225", "*3");
			Assert.Contains("\"Bomb Add +1  (Max 1)\"", game.Last);
			Assert.Contains("\"Bomb Add : purchased.\"", game.Last);
			Assert.Equal(1, File.ReadAllBytes("/Documents/CutoMizeData.dat")[0]);

			// No paid mark is set again, so this buy is refused and the maximum stays 1.
			game.Run("touch=680,225", "*3");
			Assert.Contains("\"Bomb Add +1  (Max 1)\"", game.Last);
			Assert.Contains("\"Bomb Add : not purchased.\"", game.Last);
			Assert.Equal(1, File.ReadAllBytes("/Documents/CutoMizeData.dat")[0]);
		}
	}
}
