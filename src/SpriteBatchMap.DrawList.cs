using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchMap : Node
	{
		/// <summary>
		/// Draws every item registered this frame from the sheet, fltSize by fltSize at the item's
		/// position, then empties the list for the next frame's Register calls.
		/// </summary>
		public void DrawList(List<SpriteItem> list, SpriteTile sprite, float fltSize)
		{
			Director.Instance.SpriteRenderer.BeginSprites(sprite.TextureInfo, list.Count);
			foreach (SpriteItem item in list)
			{
				Director.Instance.SpriteRenderer.AddSprite(item.position, new Vector2(fltSize, fltSize), item.tile, item.flip_u, 0.0f);
			}
			Director.Instance.SpriteRenderer.EndSprites();
			list.Clear();
		}
	}
}
