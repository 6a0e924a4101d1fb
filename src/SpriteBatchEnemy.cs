/*
 * Keeps one list of draw requests per enemy kind and draws each list with the sprite sheet loaded
 * for that kind. The constructor precaches and then loads every sheet into Sprites, and registers
 * DrawBatch as the node's custom draw callback. Game code calls Register to queue an instance,
 * DrawBatch hands every list to DrawList with the Sprites entry at a fixed index and a per-kind
 * number, and Term disposes the loaded textures. The load order, the precache order and the
 * indexes in DrawBatch must all stay in step.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public partial class SpriteBatchEnemy : Node
	{
		/// <summary>
		/// Index order is the contract with DrawBatch, which reads entries 0 to 18 directly, so
		/// inserting or removing a load shifts every later kind onto the wrong sheet.
		/// </summary>
		public List<SpriteTile> Sprites = new List<SpriteTile>();
		/// <summary>
		/// Each list gets one SpriteItem per Register call; nothing in this file removes entries.
		/// </summary>
		public List<SpriteItem> Ghosts = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> GhostReds = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Inosisis = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Amebas = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> AmebaSmalls = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> KillerTrees = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> KillerBees = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Karakuri00s = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Deaths = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Dangans = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Towers = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Spiders = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> SpiderReds = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Robots = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Aliens = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> Dragons = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> DragonReds = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> DragonRedEFs = new List<SpriteBatchEnemy.SpriteItem>();
		public List<SpriteItem> AlienRobots = new List<SpriteBatchEnemy.SpriteItem>();

		/// <summary>
		/// One queued instance: where to draw it, which tile cell of its sheet, and the flip flag
		/// passed through from Register.
		/// </summary>
		public struct SpriteItem
		{
			public Vector2  position;
			public Vector2i tile;
			public bool     flip_u;
		}

		public SpriteBatchEnemy()
		{
			//シェーダーを事前に作っておく
			PrecacheSprites();
			
			// Sprites is new at this point, so Clear leaves it empty either way; the Add order
			// below gives each sheet its index, Ghost00 at 0 through AlienRobot03 at 18.
			Sprites.Clear();
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Ghost00.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Ghost_Red00.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Inosisi06.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/ameba02.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/amebaS02.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/KillerTree00.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Bee00.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Karakuri03.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Death04.png", 8, 4));
			// The pair of numbers differs per sheet (8,1 here, 4,4 for Tower02 and AlienRobot03)
			// and must match the pair given to the precache call for the same path.
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Dangan02.png", 8, 1));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Tower02.png", 4, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/spider03.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/spiderRed00.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Robo01.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Alien05.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/Dragon04.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/DragonRed05.png", 8, 4));
			// The same sheet is loaded a second time so that DragonRedEFs gets its own entry at
			// index 17 while DragonReds uses index 16; DrawBatch passes 1f for one and 0.75f for
			// the other.
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/DragonRed05.png", 8, 4));
			Sprites.Add(Support.TiledSpriteFromFile("/Application/assets/AlienRobot03.png", 4, 4));

			// AdHocDraw is the GameEngine2D node hook run when the node draws, so the queued lists
			// are drawn only while this node is part of a drawn scene.
			AdHocDraw += new DDraw(DrawBatch);		//カスタム描画登録
		}

		/// <summary>
		/// Lists the same paths with the same number pairs in the same order as the constructor,
		/// and is called before any load there; a new sheet has to be added in both places.
		/// </summary>
		public void PrecacheSprites()
		{
			Support.PrecacheTiledSprite("/Application/assets/Ghost00.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Ghost_Red00.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Inosisi06.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/ameba02.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/amebaS02.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/KillerTree00.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Bee00.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Karakuri03.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Death04.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Dangan02.png", 8, 1);
			Support.PrecacheTiledSprite("/Application/assets/Tower02.png", 4, 4);
			Support.PrecacheTiledSprite("/Application/assets/spider03.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/spiderRed00.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Robo01.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Alien05.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/Dragon04.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/DragonRed05.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/DragonRed05.png", 8, 4);
			Support.PrecacheTiledSprite("/Application/assets/AlienRobot03.png", 4, 4);
		}

		/// <summary>
		/// Chooses the list for the given kind and appends one item; entries keep their call order.
		/// </summary>
		public void Register(SpriteBatchEnemyType type, Vector2 position, Vector2i tile, bool flip_u)
		{
			//引数で指定したPointerをリストの末尾に追加する
			List<SpriteItem> list = null;
			switch (type)
			{
				case SpriteBatchEnemyType.Ghost: list = Ghosts; break;
				case SpriteBatchEnemyType.GhostRed: list = GhostReds; break;
				case SpriteBatchEnemyType.Inosisi: list = Inosisis; break;
				case SpriteBatchEnemyType.Ameba: list = Amebas; break;
				case SpriteBatchEnemyType.AmebaSmall: list = AmebaSmalls; break;
				case SpriteBatchEnemyType.KillerTree: list = KillerTrees; break;
				case SpriteBatchEnemyType.KillerBee: list = KillerBees; break;
				case SpriteBatchEnemyType.Karakuri00: list = Karakuri00s; break;
				case SpriteBatchEnemyType.Death: list = Deaths; break;
				case SpriteBatchEnemyType.Dangan: list = Dangans; break;
				case SpriteBatchEnemyType.Tower: list = Towers; break;
				case SpriteBatchEnemyType.Spider: list = Spiders; break;
				case SpriteBatchEnemyType.SpiderRed: list = SpiderReds; break;
				case SpriteBatchEnemyType.Robot: list = Robots; break;
				case SpriteBatchEnemyType.Alien: list = Aliens; break;
				case SpriteBatchEnemyType.Dragon: list = Dragons; break;
				case SpriteBatchEnemyType.DragonRed: list = DragonReds; break;
				case SpriteBatchEnemyType.DragonRedEF: list = DragonRedEFs; break;
				case SpriteBatchEnemyType.AlienRobot: list = AlienRobots; break;
			}
			// A kind with no case above leaves list null, so Add throws a NullReferenceException
			// and nothing is queued.
			list.Add(new SpriteItem { position = position, tile = tile, flip_u = flip_u });
		}

		/// <summary>
		/// Each kind is paired with the Sprites index of its load and a per-kind number; for
		/// example Ghosts goes with Sprites[0] (Ghost00.png) and 0.75f, and AmebaSmalls with
		/// Sprites[4] and 0.65f.
		/// </summary>
		public void DrawBatch()
		{
			DrawList(Ghosts, Sprites[0], 0.75f);
			DrawList(GhostReds, Sprites[1], 0.75f);
			DrawList(Inosisis, Sprites[2], 1f);
			DrawList(Amebas, Sprites[3], 0.8f);
			DrawList(AmebaSmalls, Sprites[4], 0.65f);
			DrawList(KillerTrees, Sprites[5], 1f);
			DrawList(KillerBees, Sprites[6], 1f);
			DrawList(Karakuri00s, Sprites[7], 1f);
			DrawList(Deaths, Sprites[8], 0.75f);
			DrawList(Dangans, Sprites[9], 1f);
			DrawList(Towers, Sprites[10], 1f);
			DrawList(Spiders, Sprites[11], 1f);
			DrawList(SpiderReds, Sprites[12], 1f);
			DrawList(Robots, Sprites[13], 1f);
			DrawList(Aliens, Sprites[14], 1f);
			DrawList(Dragons, Sprites[15], 1f);
			DrawList(DragonReds, Sprites[16], 1f);
			DrawList(DragonRedEFs, Sprites[17], 0.75f);
			DrawList(AlienRobots, Sprites[18], 1f);
		}

		/// <summary>
		/// Disposes the texture of every loaded sheet; the tiles stay in Sprites, so DrawBatch must
		/// not run after this.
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
