/*
 * Runs a small amoeba enemy that moves by a queue of AI steps, fires at the player, takes damage
 * from player shots and bombs, drops items and score when killed, and merges with nearby amoebas
 * into a larger enemy. Every live instance is kept in the static EnemyAmebaSmalls list, which
 * EnemyAmebaSmallInit must create before any constructor runs, because construction adds the new
 * amoeba to it. Each frame Tick applies damage, then runs the current AI step, then picks or
 * advances the AI script, and finally registers the sprite for batched drawing when it is near the
 * camera. Static helpers search, count and hit-test the shared list.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// Position is the top-left of the hit area; the hit circle's center is Position plus fltAtariR
	/// on both axes.
	/// </summary>
	public class EnemyAmebaSmall : GameEntity
	{
		/// <summary>
		/// Death checks use IntHP &lt; 0, so from 12 a shot-only kill takes five hits of 3 (12, 9,
		/// 6, 3, 0, -3).
		/// </summary>
		private const int cintHPMax = 12;
		public int IntHP;
		/// <summary>
		/// Angle saved by the playerR and EnemyR steps and read later by the Tyokusin step, so a
		/// straight dash keeps the heading from when it was saved rather than tracking the player.
		/// </summary>
		public float PPlayerR;
		
		/// <summary>
		/// Chooses which EnemyAICore script the constructor queues first; None queues nothing.
		/// </summary>
		public enum AICategory
		{
			None,
			MovXp,
			MovXm,
			MovYp,
			MovYm,
		}
		
		public EnemyAICore enemyAI;
		public float fltAtariR = 16;
		/// <summary>
		/// Passed unchanged to Map.MapChk in PositionMove to test each trial position against the
		/// map.
		/// </summary>
		public Rectangle RecAtari = new Rectangle(10,6,10,10);
		/// <summary>
		/// Used to count amoebas per spawner in AmebaSmallMax(int) and passed to
		/// DropItem.DropItemHoming on death.
		/// </summary>
		public int IntGeneratorNo;
		public AICategory AITyp;
		
		public static LinkedList<EnemyAmebaSmall> EnemyAmebaSmalls {get; set;} // ふよふよ
		
		//* 合体判定
		public static bool AmebaGattai(Vector2 vec2Pos)
		{
			// First pass only counts amoebas within 128 units of vec2Pos; nothing changes unless
			// at least four are found.
			int intSyougakuti = 0;
			foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
			{
				float fltKyori = objAmeba.EnemyAmebaSmallKyori(vec2Pos);
				if(fltKyori < 128.0F)
				{
					intSyougakuti++;
				}
			}
			
			if(intSyougakuti < 4)
			{
				return false;
			}
			
			// Second pass calls Die on the first four in-range amoebas in list order; any beyond
			// four stay untouched.
			intSyougakuti = 0;
			foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
			{
				if(intSyougakuti <4)
				{
					float fltKyori = objAmeba.EnemyAmebaSmallKyori(vec2Pos);
					if(fltKyori < 128.0F)
					{
						objAmeba.Die();
						intSyougakuti++;
					}
					
				}
			}
			
			// Removes up to four list entries whose IsRunning is false, one per pass, breaking
			// after each removal so the foreach never continues over a list it has just changed.
			for(int i = 0; i < 4; i++)
			{
				foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
				{
					if(false == objAmeba.IsRunning)
					{
						EnemyAmebaSmalls.Remove(objAmeba);
						break;
					}
					
				}
			}
			
			// The four removed amoebas are replaced by one EnemyAmeba created at the same point.
			new EnemyAmeba(vec2Pos , 99);
			return true;
		}
		
		
		/// <summary>
		/// Counts by walking the whole list, giving the same number as EnemyAmebaSmalls.Count.
		/// </summary>
		public static int AmebaSmallMax()
		{
			int intKosuu = 0;
			foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
			{
				intKosuu++;
			}
			return intKosuu;
		}
		/// <summary>
		/// Counts only amoebas whose IntGeneratorNo equals aintGenerator.
		/// </summary>
		public static int AmebaSmallMax(int aintGenerator)
		{
			int intKosuu = 0;
			foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
			{
				if(aintGenerator == objAmeba.IntGeneratorNo)
				{
					intKosuu++;
				}
			}
			return intKosuu;
		}
		
		
		
		
		public static Vector2 EnemyAmebaSmall1banTikai( Vector2 vecPos )
		{
			// Only amoebas closer than 1000 units are considered; if none are, or the list is
			// null, the result stays (0,0).
			float fltMinKyori = 1000f;
			Vector2 vecRet = new Vector2(0,0);
			
			if( null == EnemyAmebaSmalls )
				return vecRet;
			
			foreach( EnemyAmebaSmall enemy in EnemyAmebaSmalls )
			{
				float fltKyori = enemy.EnemyAmebaSmallKyori( vecPos );
				if( fltKyori < fltMinKyori )
				{
					fltMinKyori = fltKyori;
					// Returns the nearest amoeba's Position, its top-left, not the center of its
					// hit circle.
					vecRet = enemy.Position;
				}
			}
			return vecRet;
		}
		/// <summary>
		/// Same search as above but skips objAmebaSmall itself; with no other amoeba within 1000
		/// units it returns (0,0).
		/// </summary>
		public static Vector2 EnemyAmebaSmallJibunIgaide1banTikai( EnemyAmebaSmall objAmebaSmall )
		{
			float fltMinKyori = 1000f;
			Vector2 vecRet = new Vector2(0,0);
			
			foreach( EnemyAmebaSmall enemy in EnemyAmebaSmalls )
			{
				float fltKyori = enemy.EnemyAmebaSmallKyori( objAmebaSmall.Position );
				if( fltKyori < fltMinKyori )
				{
					if( enemy != objAmebaSmall )
					{
						fltMinKyori = fltKyori;
						vecRet = enemy.Position;
					}
				}
			}
			return vecRet;
		}
		
		/// <summary>
		/// Tests a circle of radius fltHantei at vecPosition against each amoeba's hit circle,
		/// spawns an explosion at the first hit and returns true at once; the amoeba's HP is not
		/// changed here.
		/// </summary>
		public static bool EnemyAmebaSmallHantei( float fltHantei, Vector2 vecPosition)
		{
			foreach(EnemyAmebaSmall objAmeba in EnemyAmebaSmalls)
			{
				if(PlayerTama.TamaHantei(objAmeba.fltAtariR,new Vector2(objAmeba.Position.X + objAmeba.fltAtariR, objAmeba.Position.Y + objAmeba.fltAtariR),fltHantei,vecPosition))
				{
					new EffectBakuhatu(new Vector2(objAmeba.Position.X + objAmeba.fltAtariR,objAmeba.Position.Y + objAmeba.fltAtariR),7,false,false);
					return true;
				}
			}
			return false;
		}
		
		// クラスの初期化
		public static void EnemyAmebaSmallInit()
		{
			// First call creates the list; later calls call Die on every listed amoeba, then empty
			// the list so a new stage starts with no amoebas.
			if( null == EnemyAmebaSmalls )
			{
				EnemyAmebaSmalls = new LinkedList<EnemyAmebaSmall>();
			}
			else
			{
				foreach( EnemyAmebaSmall amebaSmall in EnemyAmebaSmalls )
				{
					amebaSmall.Die();
				}
				
				int intKosuu = EnemyAmebaSmalls.Count;
				
				for( int i = 0 ; i < intKosuu ; i++ )
				{
					EnemyAmebaSmalls.RemoveFirst();
				}
				EnemyAmebaSmalls.Clear();
			}
		}
		
		public SpriteTile Sprite { get; set; }
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		public string CurrentAnimation { get; set; }
		
		// エネミーとの距離」
		public float EnemyAmebaSmallKyori(Vector2 vecEntity)
		{
			// Plain Euclidean distance from this amoeba's Position to vecEntity; for example (3,4)
			// apart gives 5.
			Vector2 vecJibun = new Vector2(this.Position.X -vecEntity.X, this.Position.Y -vecEntity.Y);
			return FMath.Sqrt(vecJibun.X*vecJibun.X + vecJibun.Y*vecJibun.Y);	
		}
		
		// Sprite追加
		public void EnemyAmebaSmallAddChild()
		{
			// The sheet is cut into 8 by 4 tiles: right-facing frames use tiles 0-7, left 8-15,
			// down 16-23 and up 24-31, and each direction gets idle, walk, attack and damage clips
			// inside its own row.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/ameba02.png",8,4,0);
			
			var table = new Dictionary<string, Support.AnimationAction>();
			table.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
			table.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 0.25f, 0, true, 0));
			table.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
			table.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 0.2f*2.0f/3.0f, 5, false, 24));
			
			table.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
			table.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 0.25f, 0, true, 0));
			table.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
			table.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 0.2f*2.0f/3.0f, 5, false, 16));
			
			table.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));
			table.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, 0.25f, 0, true, 0));
			table.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
			table.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, 0.2f*2.0f/3.0f, 5, false, 8));
			
			table.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false, 0));
			table.Add("RightWalk", new Support.AnimationAction(Sprite, 1, 3, 0.25f, 0, true, 0));
			table.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1, false, 0));
			table.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8, 0.2f*2.0f/3.0f, 5, false, 0));
			
			// The table must be set before SetAnimation, which looks up clips by name.
			AnimationTable = table;
			SetAnimation("DownIdle");
			
			IntHP = cintHPMax;
			
			// Requires EnemyAmebaSmallInit to have created the list first.
			EnemyAmebaSmalls.AddFirst(this);
			
			Game.Instance.World.AddChild(this);
		}

		public EnemyAmebaSmall (Vector2 aVecPos, int aIntGeneratorNo = 0, AICategory aAITyp = AICategory.None)
		{
			
			// Shifts the given point by fltAtariR so aVecPos becomes the hit circle's center; for
			// example (100,50) gives Position (84,34).
			this.Position = new Vector2( aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR );
			
			IntGeneratorNo = aIntGeneratorNo;
			// Runs before enemyAI is created, so the sprite, HP and list entry exist first and the
			// AI script is queued afterwards.
			EnemyAmebaSmallAddChild();
			
			// 動作関連
			enemyAI = new EnemyAICore(8);
			AITyp = aAITyp;
			
			// Each category queues one matching movement routine on the new EnemyAICore.
			if(AITyp == AICategory.None)
			{
			}
			else if(AITyp == AICategory.MovXm)
			{
				enemyAI.EnemyAIMovXm00();
			}
			else if(AITyp == AICategory.MovXp)
			{
				enemyAI.EnemyAIMovXp00();
			}
			else if(AITyp == AICategory.MovYm)
			{
				enemyAI.EnemyAIMovYm00();
			}
			else if(AITyp == AICategory.MovYp)
			{
				enemyAI.EnemyAIMovYp00();
			}
			
		}
		
		public void SetAnimation(string animation)
		{
			// On the first call CurrentAnimation is null, so there is nothing to stop.
			if(CurrentAnimation != null)
			{
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}
			CurrentAnimation = animation;
			
			Sprite.RunAction(AnimationTable[animation]);
			// Reset makes a reused clip start from its first frame instead of where it last
			// stopped.
			AnimationTable[animation].Reset(); // アニメを最初から再生
		}
		public override void Tick (float dt)
		{
			// While paused the amoeba does no logic and is only registered for drawing.
			if(Game.Instance.FlgPause)
			{
				// 表示の時だけ登録
				if(Visible)
				{
					Camera2D camera = ((Camera2D)Director.Instance.CurrentScene.Camera);
					// The culling box is not centered on the camera: X must lie between 600 left
					// and 500 right of center, Y between 400 below and 300 above.
					if( (camera.Center.X -600 < Position.X)&&
					    (camera.Center.X +500 > Position.X)&&
					    (camera.Center.Y -400 < Position.Y)&&
					    (camera.Center.Y +300 > Position.Y))
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.AmebaSmall, Position, Sprite.TileIndex2D, Sprite.FlipU );
					}
				}
				return;
			}
			
			// 爆弾
			if( Game.Instance.Player.PlayerItem.IntBomb00Time > 0)
			{
				// While a bomb timer runs, every amoeba within Item.IntBomb00Kyori of the player
				// loses 10 HP on each frame it stays in range.
				if( Game.Instance.Player.PlayerKyori( Position ) < Item.IntBomb00Kyori )
				{
					new EffectBakuhatu(new Vector2(Position.X + fltAtariR,Position.Y + fltAtariR),6,false,false);
					//* 爆弾はHP-10
					IntHP -= 10; //* 2008/07/31変更
					
					if(IntHP < 0)
					{
						// A second drop is tried only when DropItem.DropItemHoming returns false.
						if(!DropItem.DropItemHoming(this.Position , 10,40,30,80,IntGeneratorNo))
						{
							DropShotItem.DropItemHoming(this.Position ,50,85,100,120,135,150);
						}
						
						// スコア加算
						Game.Instance.Player.LngScore += 25;

						// Two passes of sizes 5, 3 and 1 create six explosion effects at the hit
						// center.
						for(int j = 0; j < 2 ; j++)
						{
							for(int i = 5; i >0 ; i-= 2)
							{
								new EffectBakuhatu(new Vector2(Position.X + fltAtariR,Position.Y + fltAtariR),i,false,false);
							}
						}
						
						Die();
						// Die is followed by removal from the shared list, so later searches and
						// counts no longer see this amoeba.
						EnemyAmebaSmalls.Remove(this);
						return;
					}
				
					// ダメージアニメーション
					if(Anime.ISDamage(CurrentAnimation))
					{
						// An ongoing damage clip is restarted only when IsDefault() is true;
						// otherwise it keeps playing.
						if(AnimationTable[CurrentAnimation].IsDefault())
						{
							// 再セット
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}
					else
					{
						// ダメージアニメーションセット
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
						
					}
				}
			}
			
			
			//* 弾にあたる
			if(PlayerTama.PlayerTamaHantei(fltAtariR,new Vector2(Position.X + fltAtariR,Position.Y + fltAtariR)))
			{
				
				// A player shot costs 3 HP and scores 50 on a kill, against 10 HP and 25 for a
				// bomb kill.
				IntHP -= 3;  //* 2008/07/31 変更
				
				if(IntHP < 0)
				{
					if(!DropItem.DropItemHoming(this.Position , 15,50,65,85,IntGeneratorNo))
					{
						DropShotItem.DropItemHoming(this.Position ,60,90,115,123,138,157);
					}
					
					Game.Instance.Player.LngScore += 50;
					for(int j = 0; j < 2 ; j++)
					{
						for(int i = 5; i >0 ; i-= 2)
						{
							new EffectBakuhatu(new Vector2(Position.X + fltAtariR,Position.Y + fltAtariR),i,false,false);
						}
					}
					
					Die();
					EnemyAmebaSmalls.Remove(this);
					return;
				}else{
					
					if(Anime.ISDamage(CurrentAnimation))
					{
						if(AnimationTable[CurrentAnimation].IsDefault())
						{
							// 再セット
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}
					else
					{
						// ダメージアニメーションセット
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			}else{
				// ダメージアニメ中でないか、ダメージアニメが終わっている場合に動作する
				if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
				{
					// fltPlayerR is used as Sin for X and Cos for Y, so a step of Sin*2 and Cos*2
					// has length 2 toward the player.
					float fltPlayerR = Game.Instance.Player.PlayerAtan2(this.Position);
					
					// Only the first queued step, SctEnemyAI[0], is acted on each frame.
					if((enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00))
					{
						// The shot starts at the hit center and moves 3 units per frame along the
						// player angle.
						EnemyTama00.EnemyTama00s . funcEnable( new Vector2( Position.X + fltAtariR, Position.Y + fltAtariR ), new Vector2( 3*FMath.Sin( fltPlayerR ) , 3*FMath.Cos( fltPlayerR ) ) , EnemyTama00.EnemyTama00Category.Normal00 ,720,0 );
						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Xp)
					{
						Vector2 vec2Mov = new Vector2(2,0);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y);
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Xm)
					{
						Vector2 vec2Mov = new Vector2(-2,0);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y);
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Yp)
					{
						Vector2 vec2Mov = new Vector2(0,2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y);
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Ym)
					{
						Vector2 vec2Mov = new Vector2(0,-2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y);
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					
					// This chain is a separate if, so its final else, which sets an idle clip,
					// also runs on frames that took the attack or axis-move branches above.
					if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
					{
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR )*2,FMath.Cos( fltPlayerR )*2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
					{
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR )*-2,FMath.Cos( fltPlayerR )*-2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
					{
						// Adding PI / 2 and scaling by -2 turns the motion sideways to the player
						// direction rather than toward it.
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR + FMath.PI / 2  )*-2 ,FMath.Cos( fltPlayerR + FMath.PI / 2 )*-2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight45)
					{
						// The 45-degree steps use 3/4 PI offsets and a speed of 4, twice the speed
						// of most other steps.
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR + FMath.PI /4 *3 )*-4 ,FMath.Cos( fltPlayerR + FMath.PI /4 *3 )*-4);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
					{
						// At speed 1.2 each component is below 2, and PositionMove truncates it to
						// an integer, so components under 1 produce no movement on that axis.
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR - FMath.PI / 2  )*-1.2f ,FMath.Cos( fltPlayerR - FMath.PI / 2 )*-1.2f);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft45)
					{
						Vector2 vec2Mov = new Vector2(FMath.Sin( fltPlayerR - FMath.PI /4 *3 )*-4 ,FMath.Cos( fltPlayerR - FMath.PI /4 *3 )*-4);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
					{
						PPlayerR = fltPlayerR;
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
					{
						// Moves 4.4 units per frame along the saved PPlayerR angle.
						Vector2 vec2Mov = new Vector2(FMath.Sin( PPlayerR ) * 2.2f * 2,FMath.Cos( PPlayerR ) * 2.2f * 2);
						PositionMove(vec2Mov.X ,vec2Mov.Y );
						string strAnimation = Anime.MovAnime(CurrentAnimation,vec2Mov.X ,vec2Mov.Y );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
					else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
					{
						// どっち回りで襲うか
						int intRand = Game.Instance.Random.Next( 0,1000 );
						
						// A 50/50 chance between -PI / 2 and +PI / 2 picks which side the amoeba circles
						// around the player.
						if(intRand < 500)
							PPlayerR = fltPlayerR - FMath.PI / 2;
						else
							PPlayerR = fltPlayerR + FMath.PI / 2;
					}
					else
					{
						string strAnimation = Anime.IdleAnime(CurrentAnimation );
						
						if(strAnimation != CurrentAnimation)
						{
							// 再セット
							SetAnimation(strAnimation);
						}
					}
				}
				
				
				// 敵との当たり判定
				if(enemyAI.IsClear())
				{
					// With no other amoeba present this returns (0,0), which is no neighbour.
					Vector2 vec2Tikai = EnemyAmebaSmallJibunIgaide1banTikai(this);
					float fltTikai = EnemyAmebaSmallKyori(vec2Tikai);
					
					// 近い場合逃げる
					if((vec2Tikai.X != 0 || vec2Tikai.Y != 0) && fltTikai < fltAtariR*1)
					{
						enemyAI.EnemyAISeiton01();
					}
					else if(Game.Instance.Player.PlayerKyori( Position ) > 400)
					{
						enemyAI.EnemyAITokusin01();
					}
					// 何にも出来ない時不規則に右、左のどちらかを回る
					else
					{
						enemyAI.EnemyAIRightLeft45_00();
					}
				}
				else
				{
					// While steps remain, the queue is advanced instead of refilled.
					enemyAI.EnemyAIShift( );
				}

			}
			// This drawing registration runs after the death checks, so an amoeba killed this
			// frame has already returned and is not drawn.
			if(Visible)
			{
				Camera2D camera = ((Camera2D)Director.Instance.CurrentScene.Camera);
				if( (camera.Center.X -600 < Position.X)&&
				    (camera.Center.X +500 > Position.X)&&
				    (camera.Center.Y -400 < Position.Y)&&
				    (camera.Center.Y +300 > Position.Y))
				{
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.AmebaSmall, Position, Sprite.TileIndex2D, Sprite.FlipU );
				}
			}
		}
		
		
		
		
		
		
#region shortenya

		// 移動、いちおう当たり判定
		private void PositionMove(float fltMovX, float fltMovY)
		{
			// Each axis is handled separately, so blocked X movement can still allow Y movement
			// and the amoeba slides along walls.
			if(fltMovX > 0)// 右移動
			{
				// Tries the full integer step first and shrinks it by 1 until MapChk accepts a
				// position; for example a step of 2 tries +2, then +1, and stays put if both fail.
				for(int i = (int)fltMovX; i > 0 ; i--)
				{
					if(Map.MapChk( RecAtari , new Vector2(Position.X + i , Position.Y ) ))
					{
						Position += new Vector2( (float)i , 0 );
						break;
					}
				}
			}
			else if(fltMovX < 0)// 左移動
			{
				// The cast truncates toward zero, so -1.7 becomes -1 and only -1 is tried.
				for(int i = (int)fltMovX; i < 0 ; i++)
				{
					if(Map.MapChk( RecAtari , new Vector2(Position.X + i , Position.Y ) ))
					{
						Position += new Vector2( (float)i , 0 );
						break;
					}
				}
			}
			
			if( fltMovY > 0 )// 下移動
			{
				for(int i = (int)fltMovY; i > 0 ; i--)
				{
					if(Map.MapChk( RecAtari , new Vector2(Position.X , Position.Y + i ) ))
					{
						Position += new Vector2( 0 , (float)i );
						break;
					}
				}			
			}
			else if( fltMovY < 0 )// 上移動
			{
				for(int i = (int)fltMovY; i < 0 ; i++)
				{
					if(Map.MapChk( RecAtari , new Vector2(Position.X , Position.Y + i ) ))
					{
						Position += new Vector2( 0 , (float)i );
						break;
					}
				}			
			}
		}
#endregion
	}
}
