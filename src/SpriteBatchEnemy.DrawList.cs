using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchEnemy : Node
	{
		/// <summary>
		/// Draws every item registered this frame from the sheet at its tile size times fltScale,
		/// then empties the list for the next frame's Register calls.
		/// </summary>
		public void DrawList(List<SpriteItem> list, SpriteTile sprite, float fltScale)
		{
			Vector2 vecSize = new Vector2(sprite.TextureInfo.TileSizeInPixelsf.X * fltScale, sprite.TextureInfo.TileSizeInPixelsf.Y * fltScale);
			Director.Instance.SpriteRenderer.BeginSprites(sprite.TextureInfo, list.Count);
			foreach (SpriteItem item in list)
			{
				Director.Instance.SpriteRenderer.AddSprite(item.position, vecSize, item.tile, item.flip_u, 0.0f);
			}
			Director.Instance.SpriteRenderer.EndSprites();
			list.Clear();
		}
	}
}
