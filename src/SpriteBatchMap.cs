/*
 * Holds the queued map blocks, dropped items and map devices, each in its own list, and draws them
 * from four sprite sheets through the node's custom draw callback. Register appends to a list,
 * DrawBatch draws all four lists using fixed Sprites indexes, and Term disposes the textures.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchMap : Node
	{
		public List<SpriteTile> Sprites = new List<SpriteTile>();
		/// <summary>
		/// Each list grows by one SpriteItem per Register call for its kind; nothing here removes
		/// entries.
		/// </summary>
		public List<SpriteItem> Maps = new List<SpriteBatchMap.SpriteItem>();
		public List<SpriteItem> DropItems = new List<SpriteBatchMap.SpriteItem>();
		public List<SpriteItem> DropShotItems = new List<SpriteBatchMap.SpriteItem>();
		public List<SpriteItem> MapDevices = new List<SpriteBatchMap.SpriteItem>();

		public struct SpriteItem
		{
			public Vector2  position;
			public Vector2i tile;
			public bool     flip_u;
		}

		public SpriteBatchMap()
		{
			//シェーダーを事前に作っておく
			PrecacheSprites();
			
			Sprites.Clear();
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/block02.png", 8, 8));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Item00.png", 8, 8));
			// Item00.png is loaded twice so that DropItems uses index 1 and DropShotItems index 2;
			// both are drawn with 44.8f.
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Item00.png", 8, 8));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Object03.png", 8, 8));

			AdHocDraw += new DDraw(DrawBatch);		//カスタム描画登録
		}

		public void PrecacheSprites()
		{
			Support.PrecacheTiledSprite("/Application/assets/block02.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Item00.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Item00.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Object03.png", 8, 8);
		}

		/// <summary>
		/// The kind must be one of the four cases, or list stays null and Add throws.
		/// </summary>
		public void Register(SpriteBatchMapType type, Vector2 position, Vector2i tile, bool flip_u)
		{
			//引数で指定したPointerをリストの末尾に追加する
			List<SpriteItem> list = null;
			switch (type)
			{
				case SpriteBatchMapType.Map: list = Maps; break;
				case SpriteBatchMapType.DropItem: list = DropItems; break;
				case SpriteBatchMapType.DropShotItem: list = DropShotItems; break;
				case SpriteBatchMapType.MapDevice: list = MapDevices; break;
			}

			list.Add(new SpriteItem { position = position, tile = tile, flip_u = flip_u });
		}

		/// <summary>
		/// 共有スプライト設定情報により描画するサンプル
		/// </summary>
		public void DrawBatch()
		{
			// Maps pairs with Sprites[0] (block02.png) and 64f, MapDevices with Sprites[3]
			// (Object03.png) and 64f.
			DrawList(Maps, Sprites[0], 64f);
			DrawList(DropItems, Sprites[1], 44.8f);
			DrawList(DropShotItems, Sprites[2], 44.8f);
			DrawList(MapDevices, Sprites[3], 64f);
		}

		/// <summary>
		/// After this the tiles remain in Sprites with disposed textures, so it belongs after the
		/// last draw.
		/// </summary>
		public void Term()
		{
			foreach (var tile in Sprites)
			{
				tile.TextureInfo.Dispose();
			}
		}
	}
}
