using Xunit;

namespace TowerAndShooting2.Tests
{
	public class TitleTests
	{
		[Fact]
		public void AnyKeyOpensTheMenu()
		{
			var game = new GameDriver();
			game.Run("*3");
			Assert.Contains("Press Any Key", game.Last);
			game.Run("Start");
			Assert.Contains("\"New Game\"", game.Last);
			Assert.DoesNotContain("Press Any Key", game.Last);
		}
	}
}
