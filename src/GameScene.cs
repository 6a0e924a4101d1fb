/*
 * Declares an empty Scene subclass that adds nothing to the engine's Scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class GameScene : Scene
	{
		public GameScene ()
		{
		}
	}
}
