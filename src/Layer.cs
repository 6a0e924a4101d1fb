/*
 * Declares an empty Node subclass with no members beyond its empty constructor.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace TowerAndShooting2
{
	public class Layer : Node
	{
		public Layer ()
		{
		}
	}
}
