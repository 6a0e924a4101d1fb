/*
 * Runs a dragon enemy made of a head and six trailing segments that retrace the head's path, plus
 * static helpers over one shared linked list of every living dragon. EnemyDragonInit must create
 * that list before any dragon is built, because construction loads the sprite, sets full HP and
 * adds the dragon to both the list and the game world. Each frame Tick counts down its timers and
 * applies bomb and shot damage. It then fires and moves as the current EnemyAICore step directs,
 * feeds each head move into a history that drives the segments, and registers head and segments
 * for drawing near the camera. On death it drops items, adds score and removes itself from the
 * list.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// ★新しい敵用の場合、★
	/// 新しい敵は、[ P_07_05_06_GameMain ]、[ EnemyAICore ]に、追記必要
	/// </summary>
	public class EnemyDragon : GameEntity
	{
		public float	fltAtariR = 32.0f;										// ★当たり判定(円)用★半径小さいと当たり判定で、すり抜けけが有るので、気を付ける
		public Rectangle RecAtari = new Rectangle( 4.0f, -4.0f, 56.0f, 52.0f);	// ★当たり判定(長方形)用★

		/* ★当たり判定(複数の円)用★ */
		/* 円の半径はすべて32.0fに固定になっているので、注意 */													// ★当たり判定(複数の座標位置)用★半径小さいと当たり判定で、すり抜けけが有るので、気を付ける
		public structEnemyDragonChild[] SctDragonChild = new structEnemyDragonChild[6];							// ★(複数の座標位置)当たり判定対象完成型★ 


		public EnemyDragon(Vector2 aVecPos, int aIntGeneratorNo = 0, int aIntWaitTime = 0)							// ★コンストラクタ★
		{
			// Shifts the given point up-left by the radius so it becomes the centre of the hit
			// circle; every hit test and effect below adds fltAtariR back to Position to recover
			// that centre. This must come before DragonChildInit, which starts all segments on
			// this adjusted position.
			base.Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);								// ★位置を補正の必要ある場合★半径fltAtariR分マイナス
			IntGeneratorNo = aIntGeneratorNo;																		// ★引数でジェネレータの番号を貰う時用★
			IntWaitTime = aIntWaitTime;																				// ★引数で待ち時間を貰う時用★
			// Throws if EnemyDragonInit has not yet created EnemyDragons, since this call adds the
			// new dragon to that list.
			EnemyDragonAddChild();
			DragonChildInit(base.Position);
			enemyAI = new EnemyAICore(16);																			// ★思考ルーチンに突入するまでの残りフレーム数を指定★
		}

		/// <summary>
		/// Starting HP. Death needs IntHP below zero and each hit takes 2, so a dragon at 80
		/// survives reaching 0 and dies on the 41st shot hit.
		/// </summary>
		private const int cintHPMax = 80;																			// ★最大どこまでのHPの設定が可能か決める★
		public int IntHP;																							// ★自分のHP★

		public EnemyAICore enemyAI;																					// ★思考用に必要★

		/// <summary>
		/// Frames left of the damage flash; DragonChildDraw swaps the segment tile while it is
		/// above zero.
		/// </summary>
		public int IntDamageTime;

		/// <summary>
		/// Direction angle saved by the playerR AI step and reused by Tyokusin, so the straight
		/// dash keeps the aim taken earlier instead of tracking the player.
		/// </summary>
		public float PPlayerR;																						

		public int IntGeneratorNo;																					

		public int IntWaitTime;																						

		/// <summary>
		/// Invulnerability frames after a shot hit; set to 4 and decremented at the top of Tick, so
		/// shot hits land at most once every 4 frames.
		/// </summary>
		public int IntMutekiTime;

		/// <summary>
		/// Head-move history, newest first, sized 8 entries per segment by DragonChildInit.
		/// </summary>
		public Vector2[] vecMovPosRireki;																			// ★足あと履歴作成用★

		// ★リンクリスト★
		public static LinkedList<EnemyDragon> EnemyDragons { get; set; }											// ★リンクリスト用★


		/// <summary>
		/// 最大サイズ取得関数。
		/// </summary>
		/// <returns>LinkedList有効数</returns>
		public static int DragonMax()
		{
			// Counts by walking the list, so the result equals EnemyDragons.Count; it throws if
			// the list has not been created.
			int aintMax = 0;																						// ★リンクリスト用★
			foreach (EnemyDragon objDragon in EnemyDragons)															// ★リンクリスト用★
			{
				aintMax++;
			}
			return aintMax;
		}


		/// <summary>
		/// 最大サイズ取得関数(指定した、ジェネレータの番号だけが対象)。
		/// </summary>
		/// <param name="aintGenerator"></param>
		/// <returns>LinkedList有効数</returns>
		public static int DragonMax(int aintGenerator)
		{
			int aintMax = 0;																						// ★リンクリスト用★
			foreach (EnemyDragon objDragon in EnemyDragons)															// ★リンクリスト用★
			{
				// Only dragons whose generator number matches are counted, e.g. those spawned with
				// aIntGeneratorNo 99.
				if (aintGenerator == objDragon.IntGeneratorNo)
				{
					aintMax++;
				}
			}
			return aintMax;
		}


		/// <summary>
		/// 引数のプレイヤー位置から、最短距離の敵ドラゴンの位置を返す
		/// </summary>
		/// <param name="vecPos"></param>
		/// <returns></returns>
		public static Vector2 EnemyDragon1banTikai(Vector2 vecPos)
		{
			// Starting best distance; dragons 1000 or more away are never chosen, and if none is
			// nearer the (0,0) default is returned.
			float fltBansyo = 1000.0f;;
			Vector2 vecPosiTion = new Vector2(0.0f, 0.0f); ;
			if (EnemyDragons == null)
			{
				return vecPosiTion;
			}

			float fltKyori;

			foreach (EnemyDragon objDragon in EnemyDragons)															// ★リンクリスト用★
			{
				// Distance is measured from the dragon's Position corner, not its circle centre,
				// and the returned point is that corner too.
				fltKyori = objDragon.EnemyDragonKyori(vecPos);
				if (fltKyori < fltBansyo) {
					fltBansyo = fltKyori;
					vecPosiTion = objDragon.Position;
				}
			}
			return vecPosiTion;
		}


		/// <summary>
		/// 引数のプレイヤー位置(円形判定)射線上の当たり判定用。
		/// </summary>
		/// <param name="fltHantei"></param>
		/// <param name="vecPosition"></param>
		/// <returns></returns>
		public static bool EnemyDragonHantei(float fltHantei, Vector2 vecPosition)
		{ 
			int i;
			foreach (EnemyDragon objDragon in EnemyDragons) {													// ★リンクリスト用★
				// Tests the head circle first, then each segment, all with the same radius; it
				// returns on the first hit, so at most one dragon is reported per call.
				if(PlayerTama.TamaHantei(objDragon.fltAtariR, new Vector2(objDragon.Position.X + objDragon.fltAtariR, objDragon.Position.Y + objDragon.fltAtariR), fltHantei, vecPosition))	// ★当たり判定専用★
				{
					new EffectBakuhatu(new Vector2(objDragon.Position.X+ objDragon.fltAtariR, objDragon.Position.Y+ objDragon.fltAtariR), 7, false, false);	// ★エフェクト呼び出し★★★
					return true;
				}
				for (i = 0; i < objDragon.SctDragonChild.Length;i++ )
				{
					if(PlayerTama.TamaHantei(objDragon.fltAtariR, new Vector2(objDragon.SctDragonChild[i].vecPos.X + objDragon.fltAtariR, objDragon.SctDragonChild[i].vecPos.Y + objDragon.fltAtariR), fltHantei, vecPosition))	// ★当たり判定専用★
					{
						// The explosion appears at the head's centre even when only a segment was
						// hit.
						new EffectBakuhatu(new Vector2(objDragon.Position.X + objDragon.fltAtariR, objDragon.Position.Y + objDragon.fltAtariR), 7, false, false);	// ★エフェクト呼び出し★★★
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// 敵ドラゴンとの距離を返す
		/// </summary>
		/// <param name="vecEntity"></param>
		/// <returns></returns>
		public float EnemyDragonKyori(Vector2 vecEntity)
		{
			Vector2 vecEntitySabun = new Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);

			return FMath.Sqrt(vecEntitySabun.X * vecEntitySabun.X + vecEntitySabun.Y * vecEntitySabun.Y);
		} 



		/// <summary>
		/// ★リンクリスト初期化処理関数(シーン変わる前に呼ばないとメモリリークするので注意)
		/// 
		/// </summary>
		/// <returns></returns>
		public static void EnemyDragonInit()
		{
			if (EnemyDragons == null)												// リンクリスト初存在確認
			{
				EnemyDragons = new LinkedList<EnemyDragon>();
			}
			else
			{																	// リンクリスト初存在してる場合
				foreach (EnemyDragon objDragon in EnemyDragons)
				{
					// Each dragon is told to Die before the list is emptied. Removing every entry
					// and then clearing leaves the same empty list object, so later constructors
					// can add to it.
					objDragon.Die();
				}
				int size = EnemyDragons.Count;
				for (int i = 0; i < size; i++ )
				{
					EnemyDragons.RemoveFirst();
				}
				EnemyDragons.Clear();
			}
		}

		/// <summary>
		/// 足(子ドラゴン)用位置初期化
		/// </summary>
		/// <param name="avecPos"></param>
		public void DragonChildInit(Vector2 avecPos)
		{
			for (int i = 0; i < SctDragonChild.Length; i++ )
			{
				// Stacks all six segments on the head's position; they separate only as later head
				// moves reach their slots in the history.
				SctDragonChild[i].vecPos = new Vector2(avecPos.X, avecPos.Y + 0.0f);
			}
			// 6 segments times 8 gives 48 entries; segment i later reads entry (i+1)*8-1, so the
			// last one reads index 47.
			vecMovPosRireki = new Vector2[SctDragonChild.Length * 8];
			for (int j = 0; j < vecMovPosRireki.Length; j++)
			{
				vecMovPosRireki[j] = new Vector2(0.0f,0.0f);
			}
		}

		/// <summary>
		/// 足(子ドラゴン)描画処理。
		/// </summary>
		public void DragonChildDraw()
		{
			// Flash pattern: IntDamageTime 24 gives 24 % 8 = 0, so it draws tile (1,1); 20 % 8 = 4
			// draws the normal tile (0,1). The tile swaps every 4 frames until the timer ends.
			if (IntDamageTime > 0 && IntDamageTime % 8 < 4)
			{
				// Segments are registered from last to first, and they reuse the head's horizontal
				// flip.
				for (int i = SctDragonChild.Length - 1; i >= 0 ; i-- )
				{
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dragon, SctDragonChild[i].vecPos, new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i(1, 1), Sprite.FlipU);
				}
			}
			else
			{
				for (int i = SctDragonChild.Length - 1; i >= 0; i--)
				{
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dragon, SctDragonChild[i].vecPos, new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i(0, 1), Sprite.FlipU);
				}
			}
		}
		
		/// <summary>
		/// 足(子ドラゴン)の動き処理。
		/// </summary>
		public void DragonChildMov(Vector2 avecMovPos)
		{
			// Shifts the history back by one, dropping the oldest entry at index 47, so that index
			// 0 can take this frame's head move.
			for (int i = vecMovPosRireki.Length - 2; i >= 0; i--)
			{
				vecMovPosRireki[i + 1] = vecMovPosRireki[i];
			}
			vecMovPosRireki[0] = avecMovPos;

			for (int i = 0; i < SctDragonChild.Length; i++)
			{
				// Each segment adds a past head move rather than copying a position: segment 0
				// repeats the move from 7 head moves earlier and segment 5 the one from 47. The
				// history starts as zeros, so segments stay still until the head has moved that
				// many times.
				SctDragonChild[i].vecPos = SctDragonChild[i].vecPos + vecMovPosRireki[((i+1)*8)-1];
			}
		}


		/// <summary>
		/// 足(子ドラゴン)の当たり判定処理　
		/// </summary>
		public void DragonChildAtari()
		{
			// The result of each segment test is discarded here, so no hit in this loop lowers
			// IntHP.
			for (int i = 0; i < SctDragonChild.Length; i++)
			{
				PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(SctDragonChild[i].vecPos.X + fltAtariR, SctDragonChild[i].vecPos.Y + fltAtariR));
			}
		}

		/// <summary>
		/// 足子ドラゴン作成処理。
		/// </summary>
		/// <returns></returns>
		public void EnemyDragonAddChild()
		{
			// ★画像読み込み★
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Dragon04.png", 8, 4, 0);
			var animations = new Dictionary<string, Support.AnimationAction>();
			// Down, Left and Right share the same frame ranges and differ only in the last
			// argument, while Up uses ranges 8 frames higher.
			animations.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.500f, 1, false, 24));
			animations.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 0.333f, 0, true, 00));
			animations.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.250f, 1, false, 24));
			animations.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 0.133f, 1, false, 24));
			animations.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.500f, 1, false, 16));
			animations.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 0.333f, 0, true, 00));
			animations.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.250f, 1, false, 16));
			animations.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 0.133f, 1, false, 16));
			animations.Add("LeftIdle", new Support.AnimationAction(Sprite, 16, 16, 0.500f, 1, false, 8));
			animations.Add("LeftWalk", new Support.AnimationAction(Sprite, 17, 19, 0.333f, 0, true, 00));
			animations.Add("LeftAttack", new Support.AnimationAction(Sprite, 19, 22, 0.250f, 1, false, 8));
			animations.Add("LeftDamage", new Support.AnimationAction(Sprite, 21, 24, 0.133f, 1, false, 8));
			animations.Add("RightIdle", new Support.AnimationAction(Sprite, 16, 16, 0.500f, 1, false, 0));
			animations.Add("RightWalk", new Support.AnimationAction(Sprite, 17, 19, 0.333f, 0, true, 00));
			animations.Add("RightAttack", new Support.AnimationAction(Sprite, 19, 22, 0.250f, 1, false, 0));
			animations.Add("RightDamage", new Support.AnimationAction(Sprite, 21, 24, 0.133f, 1, false, 0));

			this.AnimationTable = animations;
			// CurrentAnimation is still null here, so SetAnimation skips stopping a previous
			// action.
			SetAnimation("DownIdle");
			// HP is set here rather than in the constructor, so every dragon starts at full HP
			// when it is built.
			IntHP = cintHPMax;
			EnemyDragons.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}

		public struct structEnemyDragonChild
		{
			public Sce.PlayStation.Core.Vector2 vecPos;
		};



		// ★ ２D アニメ用 ： Support.AnimationAction 方式★
		public SpriteTile Sprite { get; set; }
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		public string CurrentAnimation { get; set; }

		public void SetAnimation(string animation) {
			// Stops the running action first so that two animation actions never run on the sprite
			// together. An unknown name throws from the Dictionary indexer.
			if(CurrentAnimation != null)
			{
				Sprite.StopAction( AnimationTable[CurrentAnimation] );
			}
			CurrentAnimation = animation;
			Sprite.RunAction( AnimationTable[animation] );
			AnimationTable[animation].Reset();
		}


		public override void Tick(float dt)
		{
			// While paused nothing moves or counts down, but the dragon is still drawn so it stays
			// on screen.
			if (Game.Instance.FlgPause == true)												// ポーズフラグがtrueを返したら、このUpdate内の処理はすぐ返る
			{
				if (this.Visible == true)													// ★Visibleは、Drawの表示可能範囲フラグ★
				{
					Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;			// シーン中に存在するカメラの取得
					// Culling box of ±850 by ±650 around the camera centre, tested against the
					// Position corner.
					if (cam.Center.X - 850.0f < this.Position.X && cam.Center.X + 850.0f > this.Position.X &&
						cam.Center.Y - 650.0f < this.Position.Y && cam.Center.Y + 650.0f > this.Position.Y)
					{
						this.DragonChildDraw();
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dragon, base.Position, Sprite.TileIndex2D, Sprite.FlipU);
					}
				}
				return;
			}

			if (this.IntMutekiTime > 0)
			{
				this.IntMutekiTime--;
			}

			// A spawn wait greater than 30 counts down silently, then at exactly 30 fires the two
			// rounds of explosions once. A wait below 30 never shows them. The dragon is not drawn
			// on any waiting frame, because every branch here returns before the drawing code.
			if (this.IntWaitTime == 30)
			{
				this.IntWaitTime--;
				for (int j = 0; j < 2; j++)
				{
					for (int i = 5; i > 0; i -= 2)
					{	// ★エフェクト呼び出し★
						new EffectBakuhatu(new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), i);
					}
				}
				return;
			}
			if (this.IntWaitTime > 0)
			{
				this.IntWaitTime--;
				return;
			}

			if (this.IntDamageTime > 0)
			{
				this.IntDamageTime--;
			}

			// Bomb damage ignores IntMutekiTime, so it takes 2 HP on every frame the bomb is
			// active and the dragon is in range.
			if (Game.Instance.Player.PlayerItem.IntBomb00Time > 0 && Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori)
			{
				this.IntDamageTime = 48;
				// ★エフェクト呼び出し★
				new EffectBakuhatu(new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), 6);
				this.IntHP = this.IntHP - 2;
				if (this.IntHP < 0)
				{
					// If DropItem.DropItemHoming returns false, a shot item drop is tried instead;
					// a dragon from generator 99 also always drops a key.
					if (DropItem.DropItemHoming(this.Position, 50, 200, 270, 400, this.IntGeneratorNo) == false)	// ★ドロップアイテムよ呼び出し★★★
					{
						DropShotItem.DropItemHoming(this.Position, 100, 200, 270, 300, 325, 350);
					}
					if (this.IntGeneratorNo == 99)
					{
						new DropItem(this.Position, Item.ItemCategory.Key00, true);
					}
					// A bomb kill scores 500, half of the 1000 given for a shot kill below.
					Game.Instance.Player.LngScore = Game.Instance.Player.LngScore + 500;							// ★プレイヤー情報★
					for (int j = 0; j < 2; j++)
					{
						for (int i = 5; i > 0; i -= 2)
						{	// ★エフェクト呼び出し★
							new EffectBakuhatu(new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), i);
						}
					}
					this.Die();
					EnemyDragons.Remove(this);
					return;
				}
				else
				{
					// The damage animation restarts only when not already in one, or when the
					// current one reports IsDefault, so repeated hits do not keep restarting it.
					if (Anime.ISDamage(CurrentAnimation) == false || AnimationTable[CurrentAnimation].IsDefault() == true)
					{
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			}

			// The shot test is evaluated before the invulnerability check, so it runs even during
			// invulnerable frames; only the damage is skipped.
			if (PlayerTama.PlayerTamaHantei(this.fltAtariR, new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR)) == true &&
				this.IntMutekiTime <= 0)
			{
				this.IntHP = this.IntHP - 2;
				this.IntDamageTime = 24;
				this.IntMutekiTime = 4;
				if (this.IntHP < 0)
				{
					if (DropItem.DropItemHoming(this.Position, 70, 230, 300, 410, this.IntGeneratorNo) == false)	// ★ドロップアイテムよ呼び出し★★★
					{
						DropShotItem.DropItemHoming(this.Position, 140, 270, 400, 440, 465, 490);
					}
					if (this.IntGeneratorNo == 99)
					{
						new DropItem(this.Position, Item.ItemCategory.Key00, true);
					}
					Game.Instance.Player.LngScore = Game.Instance.Player.LngScore + 1000;							// ★プレイヤー情報★
					for (int j = 0; j < 2; j++)
					{
						for (int i = 5; i > 0; i -= 2)
						{ // ★エフェクト呼び出し★
							new EffectBakuhatu(new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), i);
						}
					}
					// Unlike a bomb kill, a shot kill also spawns explosions on every segment.
					for (int i = 5; i > 0; i -= 2)
					{
						for (int j = 0; j < this.SctDragonChild.Length; j++)
						{ 	// ★エフェクト呼び出し★★
							new EffectBakuhatu(new Vector2(this.SctDragonChild[j].vecPos.X + this.fltAtariR, this.SctDragonChild[j].vecPos.Y + this.fltAtariR), i);
						}
					}
					this.Die();
					EnemyDragons.Remove(this);
					return;
				}
				else
				{
					if (Anime.ISDamage(CurrentAnimation) == false || AnimationTable[CurrentAnimation].IsDefault() == true)
					{
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			
			}

			DragonChildAtari();																// ★足(子ドラゴン)部分の当たり判定処理★

			// Only the first entry of SctEnemyAI is read each frame; EnemyAIShift further down
			// advances the routine.
			if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				// Aims from the circle centre at speed 6. Sin gives the X part and Cos the Y part
				// of the angle from PlayerAtan2, the same convention the movement code below uses.
				EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(6.0f * FMath.Sin(fltRad), 6.0f * FMath.Cos(fltRad)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f, 0);

				SetAnimation(Anime.AttackAnime(CurrentAnimation));
			}
			else if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack01)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(6.0f * FMath.Sin(fltRad), 6.0f * FMath.Cos(fltRad)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f, 0);
				// Attack01 fires a fan of three: the aimed shot plus one rotated 0.3926991 radians
				// to each side.
				EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(6.0f * FMath.Sin(-0.3926991f + fltRad), 6.0f * FMath.Cos(-0.3926991f + fltRad)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f, 0);
				EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(6.0f * FMath.Sin(0.3926991f + fltRad), 6.0f * FMath.Cos(0.3926991f + fltRad)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f, 0);

				SetAnimation(Anime.AttackAnime(CurrentAnimation));
			}

			


			// ★運動用★　　　　　　★FMath.Sin、Cosを使って簡単移動★
			if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				// Moves 6 units per frame toward the player. PlayerKaraTounoku uses -6 to move
				// directly away.
				Vector2 vecMov = new Vector2(FMath.Sin(fltRad) * 6.0f, FMath.Cos(fltRad) * 6.0f);
				this.Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);

				// Every move of the head calls DragonChildMov, so the trailing segments follow.
				DragonChildMov(vecMov);

				String NextAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}
			else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				Vector2 vecMov = new Vector2(FMath.Sin(fltRad) * -6.0f, FMath.Cos(fltRad) * -6.0f);
				this.Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);

				DragonChildMov(vecMov);

				String NextAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}
			else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				// Adding PI/2 to the angle turns the step sideways, so the dragon circles the
				// player; PlayerLeft subtracts PI/2 for the other side.
				Vector2 vecMov = new Vector2(FMath.Sin(fltRad + FMath.PI / 2) * -6.0f, FMath.Cos(fltRad + FMath.PI / 2) * -6.0f);
				this.Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);

				DragonChildMov(vecMov);

				String NextAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}
			else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
			{
				float fltRad = Game.Instance.Player.PlayerAtan2(this.Position);
				Vector2 vecMov = new Vector2(FMath.Sin(fltRad - FMath.PI / 2) * -6.0f, FMath.Cos(fltRad - FMath.PI / 2) * -6.0f);
				this.Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);

				DragonChildMov(vecMov);

				String NextAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}
			else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
			{
				// Takes the aim only and does not move, so the segments and their history stay
				// unchanged this frame.
				this.PPlayerR = Game.Instance.Player.PlayerAtan2(this.Position);
			}
			else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
			{
				// Dashes at 8 per frame along the angle stored by the last playerR step.
				Vector2 vecMov = new Vector2(FMath.Sin(this.PPlayerR) * 8.0f , FMath.Cos(this.PPlayerR) * 8.0f);
				this.Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);

				DragonChildMov(vecMov);

				String NextAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}
			else
			{
				// Frames with no movement step push nothing into the history, so the segments
				// freeze with the head.
				String NextAnime = Anime.IdleAnime(CurrentAnimation);
				if (NextAnime != CurrentAnimation)
				{
					SetAnimation(NextAnime);
				}
			}



			// ★経験値稼ぎ用★
			if (enemyAI.IsClear() == true)
			{
				// When the routine is used up, a new one is picked from the distance: beyond 450
				// it approaches. Otherwise the distance modulo 4 chooses, e.g. 301 gives 1 and
				// picks EnemyAITokusin02, and 300 gives 0 and picks EnemyAIPlayerRight02.
				int intKyori = (int)Game.Instance.Player.PlayerKyori(this.Position);
				if (intKyori > 450)
				{
					enemyAI.EnemyAITikaduku();
				}
				else if (intKyori % 4 == 1)
				{
					enemyAI.EnemyAITokusin02();
				}
				else if (intKyori % 4 == 2)
				{
					enemyAI.EnemyAITokusin03();
				}
				else if (intKyori % 4 == 3)
				{
					enemyAI.EnemyAIPlayerLeft02();
				}
				else
				{
					enemyAI.EnemyAIPlayerRight02();
				}

			}
			else
			{
				enemyAI.EnemyAIShift(); // ★思考ルーチンを実行する★
			}

			// 表示拡大縮小対応★
			if (this.Visible == true)															// ★Visibleは、Drawの表示可能範囲フラグ★
			{
				Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;					// シーン中に存在するカメラの取得
				if (cam.Center.X - 850.0f < this.Position.X && cam.Center.X + 850.0f > this.Position.X &&
					cam.Center.Y - 650.0f < this.Position.Y && cam.Center.Y + 650.0f > this.Position.Y )
				{
					// Segments are registered before the head.
					this.DragonChildDraw();
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dragon, base.Position, Sprite.TileIndex2D, Sprite.FlipU);
				}
			}

			return;
		}
	}

}
