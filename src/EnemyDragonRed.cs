/*
 * Runs a red dragon enemy made of a head sprite and six trailing segments, kept with every live
 * dragon in a shared static linked list. EnemyDragonRedInit must create that list before any
 * constructor runs, because the constructor adds the new dragon to it. Each unpaused Tick waits
 * out the spawn delay, applies bomb and shot damage, and fires and moves by the first entry of the
 * EnemyAICore queue. It replays each move through the segment chain, refills or advances the queue
 * and draws when near the camera. Static helpers count dragons, find the nearest one and test
 * circles against heads and segments.
 */
namespace TowerAndShooting2
{	using System;
	using System.Collections.Generic;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.HighLevel.GameEngine2D;
	using Sce.PlayStation.HighLevel.GameEngine2D.Base;

	public class EnemyDragonRed : GameEntity
	{
	//****************************************必須****************************************
		private const int cintHPMax = 160;	// ＨＰ　最大値

		/// <summary>
		/// This is the key into AnimationTable. It is null until the first SetAnimation call, which
		/// is why SetAnimation skips stopping an action on that first call.
		/// </summary>
		public string CurrentAnimation { get; set; }
		public SpriteTile Sprite { get; set; }
		/// <summary>
		/// EnemyDragonRedAddChild fills this with sixteen direction-and-state entries. Any name
		/// passed to SetAnimation must be one of its keys, or the dictionary lookup throws.
		/// </summary>
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }

		// 生成されたインスタンスは LinkedList に格納されます
		public static LinkedList<EnemyDragonRed> EnemyDragonReds { get; set; }

		/// <summary>
		/// Tick lowers this by 2 for each bomb tick or shot hit, and the dragon dies once the value
		/// drops below zero.
		/// </summary>
		public int IntHP;	// ＨＰ

		/// <summary>
		/// Tick reads only SctEnemyAI[0] for the current attack and move. It then refills the queue
		/// when IsClear is true, or shifts it otherwise.
		/// </summary>
		public EnemyAICore enemyAI;	// ＡＩ制御クラス変数

		/// <summary>
		/// A bomb hit sets this to 48 and a shot sets it to 24, and each unpaused tick counts it
		/// down. While it is above zero, DragonRedChildDraw drops the segment overlay tiles on four
		/// of every eight ticks.
		/// </summary>
		public int IntDamageTime;	// ダメージ状態維持時間

		/// <summary>
		/// This is the collision radius. Every hit test adds it to Position to get the circle
		/// centre, and the constructor subtracts it so that this centre lands on the requested
		/// spawn point.
		/// </summary>
		public float fltAtariR = 32;	// 半径
		public Rectangle RecAtari = new Rectangle(4, -4, 56, 52);

		/// <summary>
		/// The playerR move step saves the angle here and Tyokusin reuses it, so a charge keeps the
		/// direction the player had when the angle was saved.
		/// </summary>
		public float PPlayerR;		// プレイヤー方向

		/// <summary>
		/// DragonRedMax(int) counts dragons by this value, and it is passed to
		/// DropItem.DropItemHoming. The value 99 also drops a Key00 item on death.
		/// </summary>
		public int IntGeneratorNo;	// 発生源番号

		/// <summary>
		/// This is the number of ticks to wait before acting. Tick returns early while it is
		/// positive and spawns the appearance explosions on the tick it goes from 1 to 0.
		/// </summary>
		public int IntWaitTime;	// 動作待機時間

		// 子どもの情報
		public struct structEnemyDragonRedChild
		{
			/// <summary>
			/// This is the top-left position of one segment. Only DragonRedChildMov moves it, and
			/// it is hit-tested with the head's radius.
			/// </summary>
			public Vector2 vecPos;
		}

		// スプライトアクションリスト
		// 構造体リストゲッターメソッド
		public structEnemyDragonRedChild[] SctDragonRedChild  = new structEnemyDragonRedChild[6];

		// エネミークラスのリストゲッターメソッド
		public static int DragonRedMax()
		{
			// This walks the whole list, so the result equals EnemyDragonReds.Count; the list must
			// already exist or the foreach throws.
			int aintCount = 0;

			foreach( var objDragonRed in EnemyDragonReds )
			{
				aintCount++;
			}

			return aintCount;
		}

		public static int DragonRedMax( int aintGenerator )
		{
			// This counts only the dragons whose IntGeneratorNo matches the argument.
			int aintCount = 0;

			foreach( var objDragonRed in EnemyDragonReds )
			{
				if( aintGenerator == objDragonRed.IntGeneratorNo )
				{
					aintCount++;
				}
			}

			return aintCount;
		}

		/// <summary>
		/// This holds past per-move deltas of the head, newest at index 0. DragonRedChildInit sizes
		/// it at 16 per segment (96 slots), and DragonRedChildMov reads only slots 9, 19 and so on
		/// up to 59.
		/// </summary>
		public Vector2[] vecMovPosRireki;		// 移動軌跡情報

		public static Vector2 EnemyDragonRed1banTikai( Vector2 vecPos )
		{
			// The starting best distance of 1000 means a dragon 1000 or more away is never picked.
			// With none closer, or no list yet, the result stays (0,0). The value returned is the
			// winner's Position, its top-left corner, not its hit centre.
			float fltNew = 1000;
			float fltCheck;
			Vector2 vecNew = new Vector2( 0, 0 );

			if( null == EnemyDragonReds )
			{
				return vecNew;
			}

			foreach( var objDragonRed in EnemyDragonReds )
			{
				fltCheck = objDragonRed.EnemyDragonRedKyori( vecPos );
				if( fltCheck < fltNew )
				{
					fltNew = fltCheck;
					vecNew = objDragonRed.Position;
				}
			}

			return vecNew;
		}

		// 敵を削除するチェック
		public static bool EnemyDragonRedHantei( float fltHantei, Vector2 vecPosition )
		{
			// Each dragon's head circle is tested against the circle of radius fltHantei at
			// vecPosition, then its six segment circles, stopping at the first overlap. Any hit
			// spawns a size-7 explosion at the head centre, even for a segment hit, and returns
			// true. No HP is changed here.
			int intCount;

			// 球面X - X判定
			foreach( var objDragonRed in EnemyDragonReds )
			{
				// 本体の判定
				if( PlayerTama.TamaHantei(
					objDragonRed.fltAtariR
					,new Vector2( objDragonRed.Position.X +objDragonRed.fltAtariR ,objDragonRed.Position.Y +objDragonRed.fltAtariR )
					,fltHantei
					,vecPosition
					)
				)
				{
					new EffectBakuhatu( new Vector2( objDragonRed.Position.X +objDragonRed.fltAtariR ,objDragonRed.Position.Y +objDragonRed.fltAtariR ) ,7 );
					return true;
				}

				// 子ども達の判定
				for( intCount = 0; intCount < objDragonRed.SctDragonRedChild.Length; intCount++ )
				{
					// Segment circles reuse the head radius, with the centre at the segment
					// position plus that radius on both axes.
					if( PlayerTama.TamaHantei(
						objDragonRed.fltAtariR
						,new Vector2( objDragonRed.SctDragonRedChild[intCount].vecPos.X +objDragonRed.fltAtariR ,objDragonRed.SctDragonRedChild[intCount].vecPos.Y +objDragonRed.fltAtariR )
						,fltHantei
						,vecPosition
						)
					)
					{
						new EffectBakuhatu( new Vector2( objDragonRed.Position.X +objDragonRed.fltAtariR ,objDragonRed.Position.Y +objDragonRed.fltAtariR ) ,7 );
						return true;
					}
				}
			}

			return false;
		}

		// 距離計算関数
		public float EnemyDragonRedKyori( Vector2 vecEntity )
		{
			Vector2 vecKyori;

			// The distance is measured from Position, the top-left corner, which is offset by (32,
			// 32) from the hit centre.
			vecKyori = new Vector2(
				this.Position.X -vecEntity.X
				,this.Position.Y -vecEntity.Y
			);

			return FMath.Sqrt( ( vecKyori.X * vecKyori.X ) +( vecKyori.Y * vecKyori.Y ) );
		}

		public static void EnemyDragonRedInit()
		{
			// The first call only creates the list. Later calls run Die on every dragon and leave
			// the list empty.
			if( EnemyDragonReds == null )
			{
				// LinkedListのインスタンスを生成します
				EnemyDragonReds = new LinkedList<EnemyDragonRed>();
				return;
			}

			// Die runs on all dragons before any removal, because changing a LinkedList inside its
			// own foreach throws.
			foreach( var objDragonRed in EnemyDragonReds )
			{
				objDragonRed.Die();
			}

			{
				int intEnemyDragonRedMax = EnemyDragonReds.Count;
				int intCount;
				for( intCount = 0; intCount < intEnemyDragonRedMax; intCount++ )
				{
					EnemyDragonReds.RemoveFirst();
				}
			}

			// LinkedListのインスタンスをクリアします
			EnemyDragonReds.Clear();
		}

		public void DragonRedChildInit( Vector2 avecPos )
		{
			// All six segments start stacked on the given point, the head's top-left corner. They
			// then unfold one at a time as delayed moves reach them.
			for( int intCount = 0; intCount < SctDragonRedChild.Length; intCount++ )
			{
				SctDragonRedChild[intCount].vecPos = new Vector2(
					avecPos.X
					,avecPos.Y +0f
				);
			}

			// The history starts zero-filled, so each segment stays still until the head's first
			// move reaches that segment's delay slot.
			vecMovPosRireki = new Vector2[ SctDragonRedChild.Length * 16 ];
			for( int intCount = 0; intCount < vecMovPosRireki.Length; intCount++ )
			{
				vecMovPosRireki[ intCount ] = new Vector2( 0, 0 );
			}
		}

		public void DragonRedChildDraw()
		{
			// For each segment, last one first, this registers the base tile (0,1) and then an
			// overlay tile chosen by IntFireTime.
			int intCount;

			// ダメージ状態表示
			if( 0 < IntDamageTime )
			{
				// While damaged, ticks where IntDamageTime % 8 is 0 to 3 draw only the base tiles
				// and return before the overlay, so the overlay blinks. IntFireTime also stops
				// counting on those ticks.
				if( 4 > ( IntDamageTime %8 ) )
				{
					for( intCount = SctDragonRedChild.Length -1; 0 <= intCount; intCount-- )
					{
						Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 0, 1 ), Sprite.FlipU );
					}
					return;
				}
			}

			for( intCount = SctDragonRedChild.Length -1; 0 <= intCount; intCount-- )
			{
				Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 0, 1 ), Sprite.FlipU );

				// IntFireTime is updated inside the per-segment loop, so it falls by 6 per
				// unpaused call and each segment sees a slightly different value. Once it goes
				// below zero it restarts at 210.
				if( IntFireTime < 0 )
				{
					IntFireTime = 210;
				}
			else
			{
				if( false == Game.Instance.FlgPause )
				{
					IntFireTime--;
				}
			}

				// The overlay bands are 35 counts wide: above 175 gives tile (2,1), above 140
				// gives (3,1), above 105 gives (4,1), above 70 gives (5,1), above 35 gives (4,1)
				// again, and 35 or below gives none. At 6 counts per call a band lasts about 6
				// ticks and the whole 211-count cycle about 35.
				if( IntFireTime > 175 )
				{
					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 2, 1 ), Sprite.FlipU );
				}
				else if( IntFireTime > 140 )
				{
					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 3, 1 ), Sprite.FlipU );
				}
				else if( IntFireTime > 105 )
				{
					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 4, 1 ), Sprite.FlipU );
				}
				else if( IntFireTime > 70 )
				{
					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 5, 1 ), Sprite.FlipU );
				}
				else if( IntFireTime > 35 )
				{
					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRedEF, SctDragonRedChild[intCount].vecPos ,new Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i( 4, 1 ), Sprite.FlipU );
				}
			}
		}

		public void DragonRedChildMov( Vector2 avecMovPos )
		{
			// Every delta moves one slot older and the oldest is dropped, which frees slot 0 for
			// the newest.
			for( int intCount = vecMovPosRireki.Length -2; intCount >= 0; intCount-- )
			{
				vecMovPosRireki[intCount +1] = vecMovPosRireki[intCount];
			}

			vecMovPosRireki[0] = avecMovPos;

			// Segment i adds the delta from (i+1)*10-1 moves ago: segment 0 uses slot 9 and
			// segment 5 uses slot 59. Each segment therefore retraces the head's path 10 moves
			// behind the one before it. The history shifts only when the head moves, so the delay
			// counts moves, not ticks.
			for( int intCount = 0; intCount < SctDragonRedChild.Length; intCount++ )
			{
				SctDragonRedChild[intCount].vecPos += vecMovPosRireki[( intCount +1 ) * 10 -1];
			}
		}

		public void DragonRedChildAtari()
		{
			// Each segment is tested against player shots, but the result is not used here, so
			// this method does not change IntHP.
			for( int intCount = 0; intCount < SctDragonRedChild.Length; intCount++ )
			{
				PlayerTama.PlayerTamaHantei( fltAtariR, new Vector2( SctDragonRedChild[intCount].vecPos.X +fltAtariR ,SctDragonRedChild[intCount].vecPos.Y +fltAtariR ) );
			}
		}

		public void EnemyDragonRedAddChild()
		{
			#region 画像追加

			// 画像設定
			Sprite = Support.TiledSpriteFromFile("/Application/assets/DragonRed05.png", 8, 4 );
			// アクションテーブルを作成、追加する。
			Dictionary<string, Support.AnimationAction> animationTable =
				new Dictionary<string, Support.AnimationAction>();

			// 絵柄の値をそのまま格納する。
			animationTable.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
			animationTable.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 0.33333334f, 0, true, 0));
			animationTable.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
			animationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 0.13333334f, 1, false, 24));
			// The Down, Left and Right entries use the same frame ranges and differ only in the
			// final argument. The Up entries use their own frames starting at 24.
			animationTable.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
			animationTable.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 0.33333334f, 0, true, 0));
			animationTable.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
			animationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 0.13333334f, 1, false, 16));
			animationTable.Add("LeftIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 8));
			animationTable.Add("LeftWalk", new Support.AnimationAction(Sprite, 17, 19, 0.33333334f, 0, true, 0));
			animationTable.Add("LeftAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 8));
			animationTable.Add("LeftDamage", new Support.AnimationAction(Sprite, 21, 24, 0.13333334f, 1, false, 8));
			animationTable.Add("RightIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 0));
			animationTable.Add("RightWalk", new Support.AnimationAction(Sprite, 17, 19, 0.33333334f, 0, true, 0));
			animationTable.Add("RightAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 0));
			animationTable.Add("RightDamage", new Support.AnimationAction(Sprite, 21, 24, 0.13333334f, 1, false, 0));
			// The table must be assigned before SetAnimation, which looks names up in it.
			AnimationTable = animationTable;

			SetAnimation("DownIdle");

			#endregion 画像追加

			// ＨＰ設定
			IntHP = cintHPMax;

			//***** リストへ //***** 追加
			EnemyDragonReds.AddFirst( this );

			// This registers the dragon with the game world. The AddFirst above puts it in the
			// static list used by the helpers and Init, and that list must already exist.
			Game.Instance.World.AddChild( this );
		}

		/// <summary>
		/// The spawn point is taken as the hit centre. The optional wait delays all damage,
		/// movement and attacks.
		/// </summary>
		public EnemyDragonRed( Vector2 aVecPos, int aIntGeneratorNo = 0 , int aIntWaitTime = 0 )
		{
			// 座標設定
			this.Position = new Vector2( aVecPos.X -fltAtariR, aVecPos.Y -fltAtariR );

			IntGeneratorNo = aIntGeneratorNo;	// 発生源番号

			IntWaitTime = aIntWaitTime;		// 動作待機時間

			// Sprite, animations and HP are set up first. DragonRedChildInit then uses the
			// Position already shifted by the radius.
			EnemyDragonRedAddChild();

			DragonRedChildInit( this.Position );

			enemyAI = new EnemyAICore( 16 );
		}

		public void SetAnimation(string animation)
		{
			if (CurrentAnimation != null)
			{
				//stop current anim
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}

			CurrentAnimation = animation;

			Sprite.RunAction(AnimationTable[animation]);

			AnimationTable[animation].Reset();
		}

		/// <summary>
		/// This is the cycling counter for the segment overlay tiles and starts at 0. Only
		/// DragonRedChildDraw reads or changes it.
		/// </summary>
		private int IntFireTime;

		public override void Tick ( float dt )
		{
			// While paused nothing moves, takes damage or counts down. The dragon is only drawn,
			// with the same camera culling used at the end of Tick.
			if( Game.Instance.FlgPause )
			{
				// 画面上部一定範囲外に出たらタイルスプライトを消滅させる
				if( Visible )
				{
					Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The dragon is drawn only when Position is within 850 horizontally and 650
					// vertically of the camera centre. Segments are not tested on their own, so
					// they disappear together with the head.
					if( ( ( camera.Center.X -850 ) < this.Position.X ) && ( this.Position.X < ( camera.Center.X +850 ) )
					&&	( ( camera.Center.Y -650 ) < this.Position.Y ) && ( this.Position.Y < ( camera.Center.Y +650 ) )
					)
					{
						DragonRedChildDraw();
						Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRed ,this.Position ,Sprite.TileIndex2D ,Sprite.FlipU );
					}
				}

				return;
			}

			// 動作待機
			if( IntWaitTime == 1 )
			{
				// On the last waiting tick, two rounds of sizes 5, 3 and 1 give six explosions at
				// the centre, and the dragon acts from the next tick. While waiting it is not
				// drawn unless the game is paused.
				IntWaitTime--;

				for( int intBakuhatuWait = 0; intBakuhatuWait < 2; intBakuhatuWait++ )
				{
					for( int intBa = 5; intBa > 0; intBa += -2 )
					{
						// 破裂エフェクト
						new EffectBakuhatu( new Vector2( Position.X +fltAtariR, Position.Y +fltAtariR ), intBa );
					}
				}
				return;
			}
			else if( IntWaitTime > 0 )
			{
				IntWaitTime--;
				return;
			}

			//***** ダメージ処理先頭 *****

			if( IntDamageTime > 0 )
			{
				IntDamageTime--;
			}

			float fltDis;
			int intBakuhatu;

			// Bomb damage applies on every tick the player stays within range, 2 HP each time. It
			// can stack with a shot hit in the same tick for 4 HP.
			if( 0 < Game.Instance.Player.PlayerItem.IntBomb00Time )		// ボム使用中
			{
				fltDis = Game.Instance.Player.PlayerKyori( Position );	// 当たり判定
				if( fltDis < Item.IntBomb00Kyori )
				{
					IntDamageTime = 48;

					//破裂エフェクト
					new EffectBakuhatu( new Vector2( Position.X +fltAtariR, Position.Y +fltAtariR ), 6 );

					// ダメージ処理
					IntHP -= 2;	// ＨＰ減らす。
					// On death this drops a homing item, or a shot item if that drop returns
					// false, and adds 500 to the score. It then removes the dragon from the list
					// and returns, skipping the rest of this tick.
					if( IntHP < 0 )
					{
						if( false == DropItem.DropItemHoming( this.Position, 50 ,200 ,270 ,400, IntGeneratorNo ) )
						{
							DropShotItem.DropItemHoming( this.Position , 100, 200 ,270 ,300 ,330 ,360 );
						}

						if( 99 == IntGeneratorNo )
						{
							new DropItem( this.Position, Item.ItemCategory.Key00 ,true );
						}

						Game.Instance.Player.LngScore += 500;

						for( intBakuhatu = 0; intBakuhatu < 2; intBakuhatu++ )
						{
							for( int intBa = 5; intBa > 0; intBa += -2 )
							{
								// 破裂エフェクト
								new EffectBakuhatu( new Vector2( Position.X +fltAtariR, Position.Y +fltAtariR ), intBa );
							}
						}

						Die();	//***** 消滅 //*****

						// リストから削除
						EnemyDragonReds.Remove(this);
						return;
					}

					// ダメージアニメーションチェック
					if( Anime.ISDamage( CurrentAnimation ) == false || AnimationTable[CurrentAnimation].IsDefault() == true )
					{
						// This switches to the damage version of the current animation only when
						// not already in one, or when the current action reports IsDefault.
						// Repeated hits therefore do not restart it every tick.
						SetAnimation( Anime.DamageAnime( CurrentAnimation ) );
					}
				}
			}

			// プレイヤーのショットの当たり判定
			if( PlayerTama.PlayerTamaHantei(
					fltAtariR
					,new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR )
				)
			)
			{
				// ダメージ
				IntHP -= 2;
				// A shot overwrites the damage time rather than adding to it, so a shot during a
				// bomb blink cuts the remaining time to 24.
				IntDamageTime = 24;

				if( IntHP < 0 )	// ＨＰ０
				{
					// アイテムドロップ
					if( false == DropItem.DropItemHoming( this.Position ,70 ,230 ,300 ,410, IntGeneratorNo ) )
					{
						DropShotItem.DropItemHoming( this.Position ,140 ,270 ,400 ,440 ,480 ,520 );
					}

					if( 99 == IntGeneratorNo )
					{
						new DropItem( this.Position, Item.ItemCategory.Key00 ,true );
					}

					// A shot kill scores 1000, twice a bomb kill.
					Game.Instance.Player.LngScore += 1000;

					//破裂エフェクト
					for( intBakuhatu = 0; intBakuhatu < 2; intBakuhatu++ )
					{
						for( int intBa = 5; intBa > 0; intBa += -2 )
						{
							// 破裂エフェクト
							new EffectBakuhatu( new Vector2( Position.X +fltAtariR, Position.Y +fltAtariR ), intBa );
						}
					}
					// A shot kill also bursts every segment: 3 sizes × 6 segments gives 18
					// explosions on top of the six at the centre.
					for( int intBa = 5; intBa > 0; intBa += -2 )
					{
						for( int intCount = 0; intCount < SctDragonRedChild.Length; intCount++ )
						{
							new EffectBakuhatu( new Vector2( SctDragonRedChild[intCount].vecPos.X + fltAtariR ,SctDragonRedChild[intCount].vecPos.Y + fltAtariR ) ,intBa );
						}
					}

					Die();	//***** 消滅 //*****

					// リストから削除
					EnemyDragonReds.Remove(this);

					return;
				}
				else	// 消滅しない時
				{
					// ダメージアニメーションチェック
					if( Anime.ISDamage( CurrentAnimation ) == false || AnimationTable[ CurrentAnimation].IsDefault() == true )
					{
						SetAnimation( Anime.DamageAnime( CurrentAnimation ) );
					}
				}
			}

			// Segment collision runs on every unpaused tick after the head's own checks, even when
			// the head was hit this tick.
			DragonRedChildAtari();

			//***** ダメージ処理終了 *****

			float fltRad = Game.Instance.Player.PlayerAtan2( Position );		// プレイヤーまでの角度
			Vector2 vecAi;

			// 移動範囲(１マス分)でキャラを回転させないのでどうしても上下左右の動きで遅くなる。
			string strAction;

			// ＡＩ情報取得

			if( enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00 )
			{
				// Attack00 fires one bullet at speed 6 from the head centre along the angle. The
				// trailing arguments are the same in every pattern.
				vecAi = new Vector2( 6 * FMath.Sin( fltRad ) ,6 * FMath.Cos( fltRad ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				// アタックアニメーション登録
				SetAnimation( Anime.AttackAnime( CurrentAnimation ) );
			}
			else if( enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack01 )
			{
				vecAi = new Vector2( 6 * FMath.Sin( fltRad ) ,6 * FMath.Cos( fltRad ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				// Attack01 adds bullets at ±π/8 (±22.5°) around the centre shot, giving a
				// three-way spread.
				vecAi = new Vector2( 6 * FMath.Sin( fltRad -( FMath.PI /8 ) ) ,6 * FMath.Cos( fltRad -( FMath.PI /8 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				vecAi = new Vector2( 6 * FMath.Sin( fltRad +( FMath.PI /8 ) ) ,6 * FMath.Cos( fltRad +( FMath.PI /8 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				// アタックアニメーション登録
				SetAnimation( Anime.AttackAnime( CurrentAnimation ) );
			}
			else if( enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack02 )
			{
				// Attack02 fires four bullets at ±π/16 and ±3π/16 (±11.25° and ±33.75°), leaving
				// the centre line open.
				vecAi = new Vector2( 6 * FMath.Sin( fltRad -( FMath.PI /16 ) ) ,6 * FMath.Cos( fltRad -( FMath.PI /16 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				vecAi = new Vector2( 6 * FMath.Sin( fltRad +( FMath.PI /16 ) ) ,6 * FMath.Cos( fltRad +( FMath.PI /16 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				vecAi = new Vector2( 6 * FMath.Sin( fltRad -( FMath.PI *3 /16 ) ) ,6 * FMath.Cos( fltRad -( FMath.PI *3 /16 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				vecAi = new Vector2( 6 * FMath.Sin( fltRad +( FMath.PI *3 /16 ) ) ,6 * FMath.Cos( fltRad +( FMath.PI *3 /16 ) ) );
				EnemyTama00.EnemyTama00s.funcEnable(
					new Vector2( Position.X +fltAtariR ,Position.Y +fltAtariR ) ,vecAi
					,EnemyTama00.EnemyTama00Category.Normal00 ,720 ,0 ,0
				);

				// アタックアニメーション登録
				SetAnimation( Anime.AttackAnime( CurrentAnimation ) );
			}

			// Only SctEnemyAI[0].OpeMov decides movement. Every moving branch passes the same
			// delta to DragonRedChildMov so the segments follow.
			if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku )
			{
				// 移動範囲(１マス分)でキャラを回転させないのでどうしても上下左右の動きで遅くなる。
				vecAi = new Vector2( FMath.Sin( fltRad ) * 6 ,FMath.Cos( fltRad ) * 6 );
				Position = new Vector2( Position.X +vecAi.X ,Position.Y +vecAi.Y );		// 移動先の計算

				DragonRedChildMov( vecAi );

				strAction = Anime.MovAnime( CurrentAnimation, vecAi.X, vecAi.Y );
				// 移動アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation( strAction );
				}
			}
			else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku )
			{
				// 移動範囲(１マス分)でキャラを回転させないのでどうしても上下左右の動きで遅くなる。
				vecAi = new Vector2( FMath.Sin( fltRad ) * -6 ,FMath.Cos( fltRad ) * -6 );
				// The negative speed moves the dragon straight away from the player at 6 per tick.
				Position = new Vector2( Position.X +vecAi.X ,Position.Y +vecAi.Y );		// 移動先の計算

				DragonRedChildMov( vecAi );

				strAction = Anime.MovAnime( CurrentAnimation, vecAi.X, vecAi.Y );
				// 移動アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation( strAction );
				}
			}
			else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight )
			{
				// 移動範囲(１マス分)でキャラを回転させないのでどうしても上下左右の動きで遅くなる。
				vecAi = new Vector2( FMath.Sin( fltRad +( FMath.PI /2 ) ) * -5.5f ,FMath.Cos( fltRad +( FMath.PI /2 ) ) * -5.5f );
				// Rotating the angle by +π/2 and negating it gives a sidestep perpendicular to the
				// line to the player, at 5.5 per tick. The Left branch rotates by −π/2 for the
				// opposite side.
				Position = new Vector2( Position.X +vecAi.X ,Position.Y +vecAi.Y );		// 移動先の計算

				DragonRedChildMov( vecAi );

				strAction = Anime.MovAnime( CurrentAnimation, vecAi.X, vecAi.Y );
				// 移動アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation( strAction );
				}
			}
			else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft )
			{
				// 移動範囲(１マス分)でキャラを回転させないのでどうしても上下左右の動きで遅くなる。
				vecAi = new Vector2( FMath.Sin( fltRad -( FMath.PI /2 ) ) * -5.5f ,FMath.Cos( fltRad -( FMath.PI /2 ) ) * -5.5f );
				Position = new Vector2( Position.X +vecAi.X ,Position.Y +vecAi.Y );		// 移動先の計算

				DragonRedChildMov( vecAi );

				strAction = Anime.MovAnime( CurrentAnimation, vecAi.X, vecAi.Y );
				// 移動アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation(strAction);
				}
			}
			else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR )
			{
				// This step only aims: it stores the current angle without moving, so the segment
				// history does not shift this tick.
				PPlayerR = fltRad;
			}
			else if( enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin )
			{
				// The dragon charges at 7 per tick along the angle saved by playerR, not the
				// current one. Before any playerR step, PPlayerR is 0.
				vecAi = new Vector2( FMath.Sin( PPlayerR ) * 7f ,FMath.Cos( PPlayerR ) * 7f );
				Position = new Vector2( Position.X +vecAi.X ,Position.Y +vecAi.Y );		// 移動先の計算

				DragonRedChildMov( vecAi );

				strAction = Anime.MovAnime( CurrentAnimation, vecAi.X, vecAi.Y );
				// 移動アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation( strAction );
				}
			}
			else
			{
				// Any other move type leaves the dragon and its segments in place and switches to
				// the idle version of the animation.
				strAction = Anime.IdleAnime( CurrentAnimation );
				// 待機アニメーション登録
				if( strAction != CurrentAnimation )
				{
					SetAnimation( strAction );
				}
			}

			// 一覧の最後のＡＩ情報を選択
			if( enemyAI.IsClear() )
			{
				// The distance is truncated to int before choosing. For example, 301.7 becomes
				// 301, and 301 % 4 = 1 selects EnemyAITokusin02. Beyond 450 the dragon always gets
				// the approach pattern.
				int intKyori = (int)Game.Instance.Player.PlayerKyori( Position );

				if( intKyori > 450 )
				{
					enemyAI.EnemyAITikaduku();
				}
				else
				{
					if( 1 == ( intKyori %4 ) )
					{
						enemyAI.EnemyAITokusin02();
					}
					else if( 2 == ( intKyori %4 ) )
					{
						enemyAI.EnemyAITokusin03();
					}
					else if( 3 == ( intKyori %4 ) )
					{
						enemyAI.EnemyAIPlayerLeft03();
					}
					else
					{
						enemyAI.EnemyAIPlayerRight02();
					}
				}
			}
			// ＡＩ情報を進める
			else
			{
				// EnemyAIShift is called only when the queue is not clear, so a refill and a shift
				// never happen in the same tick.
				enemyAI.EnemyAIShift();
			}

			// スプライトにキャラパターンフレームを登録

			// 画面上部一定範囲外に出たらタイルスプライトを消滅させる
			if( Visible )
			{
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if( ( ( camera.Center.X -850 ) < this.Position.X ) && ( this.Position.X < ( camera.Center.X +850 ) )
				&&	( ( camera.Center.Y -650 ) < this.Position.Y ) && ( this.Position.Y < ( camera.Center.Y +650 ) )
				)
				{
					// The segments are registered before the head, so the batch receives the head
					// last.
					DragonRedChildDraw();

					Game.Instance.SpriteBatchEnemy.Register( SpriteBatchEnemyType.DragonRed ,this.Position ,Sprite.TileIndex2D ,Sprite.FlipU );
				}
			}
		}
	}
}
