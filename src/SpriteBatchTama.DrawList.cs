using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchTama : Node
	{
		/// <summary>
		/// Draws every item registered this frame from the sheet, fltSize times fltScale on a side,
		/// turned by the item's fltR, then empties the list for the next frame's Register calls.
		/// </summary>
		public void DrawList(List<SpriteItem> list, SpriteTile sprite, float fltScale, float fltSize)
		{
			Vector2 vecSize = new Vector2(fltSize * fltScale, fltSize * fltScale);
			Director.Instance.SpriteRenderer.BeginSprites(sprite.TextureInfo, list.Count);
			foreach (SpriteItem item in list)
			{
				Director.Instance.SpriteRenderer.AddSprite(item.position, vecSize, item.tile, item.flip_u, item.fltR);
			}
			Director.Instance.SpriteRenderer.EndSprites();
			list.Clear();
		}
	}
}
