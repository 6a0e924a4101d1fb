/*
 * Queues shots, bombs, explosion effects, minimap marks and selection items in separate lists and
 * draws each list from its own sprite sheet in the node's custom draw callback. Unlike the other
 * batches, each item carries an extra float and DrawList gets two numbers per list. The
 * constructor precaches and loads six sheets, whose order must match the fixed indexes used in
 * DrawBatch.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchTama : Node
	{
		public List<SpriteTile> Sprites = new List<SpriteTile>();
		public List<SpriteItem> PlayerTamas = new List<SpriteBatchTama.SpriteItem>();
		public List<SpriteItem> EnemyTamas = new List<SpriteBatchTama.SpriteItem>();
		public List<SpriteItem> Bombs = new List<SpriteBatchTama.SpriteItem>();
		public List<SpriteItem> EffectBakuhatus = new List<SpriteBatchTama.SpriteItem>();
		public List<SpriteItem> MiniMaps = new List<SpriteBatchTama.SpriteItem>();
		public List<SpriteItem> SelectItems = new List<SpriteBatchTama.SpriteItem>();

		/// <summary>
		/// One queued instance; fltR is copied from Register and defaults to 0.
		/// </summary>
		public struct SpriteItem
		{
			public Vector2 position;
			public Vector2i tile;
			public bool flip_u;
			public float fltR;
		}

		public SpriteBatchTama()
		{
			//シェーダーを事前に作っておく
			PrecacheSprites();

			Sprites.Clear();
			// Tama02.png and Bakuhatu01.png are each loaded twice, so player and enemy shots use
			// indexes 0 and 1 and bombs and explosions use 2 and 3, each drawn with its own pair
			// of values.
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Tama02.png", 8, 8));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Tama02.png", 8, 8));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Bakuhatu01.png", 8, 8));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Bakuhatu01.png", 8, 8));
			// MiniMap00.png is cut with 4,4 while the other sheets use 8,8; the precache call for
			// it uses the same pair.
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/MiniMap00.png", 4, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Item00.png", 8, 8));

			AdHocDraw += new DDraw(DrawBatch);		//カスタム描画登録
		}

		public void PrecacheSprites()
		{
			Support.PrecacheTiledSprite("/Application/assets/Tama02.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Tama02.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Bakuhatu01.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/Bakuhatu01.png", 8, 8);
			Support.PrecacheTiledSprite("/Application/assets/MiniMap00.png", 4, 4);
			Support.PrecacheTiledSprite("/Application/assets/Item00.png", 8, 8);
		}

		/// <summary>
		/// flip_u and fltR are optional, so a call with only kind, position and tile queues an
		/// unflipped item with fltR 0.
		/// </summary>
		public void Register(SpriteBatchTamaType type, Vector2 position, Vector2i tile, bool flip_u = false, float fltR = 0.0f)
		{
			//引数で指定したPointerをリストの末尾に追加する
			List<SpriteItem> list = null;
			switch (type)
			{
				case SpriteBatchTamaType.PlayerTama: list = PlayerTamas; break;
				case SpriteBatchTamaType.EnemyTama: list = EnemyTamas; break;
				case SpriteBatchTamaType.Bomb: list = Bombs; break;
				case SpriteBatchTamaType.EffectBakuhatu: list = EffectBakuhatus; break;
				case SpriteBatchTamaType.MiniMap: list = MiniMaps; break;
				case SpriteBatchTamaType.SelectItem: list = SelectItems; break;
			}
			// A kind with no case above leaves list null and Add throws before anything is stored.
			list.Add(new SpriteItem { position = position, tile = tile, flip_u = flip_u, fltR = fltR });	//fltRは角度
		}

		/// <summary>
		/// 共有スプライト設定情報により描画するサンプル
		/// </summary>
		public void DrawBatch()
		{
			// For example Bombs is drawn from Sprites[2] with 0.3f and 192f, while MiniMaps uses
			// Sprites[4] with 0.35f and 4f.
			DrawList(PlayerTamas, Sprites[0], 0.8f, 16f);
			DrawList(EnemyTamas, Sprites[1], 0.8f, 16f);
			DrawList(Bombs, Sprites[2], 0.3f, 192f);
			DrawList(EffectBakuhatus, Sprites[3], 0.45f, 64f);
			DrawList(MiniMaps, Sprites[4], 0.35f, 4f);
			DrawList(SelectItems, Sprites[5], 0.8f, 64f);
		}

		public void Term()
		{
		}
	}
}
