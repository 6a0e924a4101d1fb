/*
 * Declares an empty class with only a parameterless constructor and no members.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class SpriteBatch
	{
		public SpriteBatch ()
		{
		}

	}
}
