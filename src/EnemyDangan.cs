/*
 * Defines an enemy that waits out a spawn delay and then, on each unpaused tick, takes bomb and
 * shot damage, fires bullets, moves according to its AI and registers itself for drawing. Every
 * live instance sits in the static EnemyDangans list. EnemyDanganInit must create that list before
 * the first constructor runs, because the constructor adds the new instance to it, and a death
 * removes the instance again. The static helpers scan the list to count instances, find the
 * nearest one or test a hit circle against each one. Tick reads the AI's current operation to
 * choose an attack and a movement, and MovChk moves the enemy one axis at a time against the map.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class EnemyDangan : GameEntity
	{
		/// <summary>
		/// Starting HP. Death needs HP below zero, so at 3 per shot it takes nine shots (25, 22, …,
		/// 1, then -2), or seven bomb ticks at 4 each.
		/// </summary>
		const int cintHPMax = 25;
		public int IntHP;
		/// <summary>
		/// Null until EnemyDanganInit first runs; AddFirst on creation and Remove on death keep it
		/// matching the living instances.
		/// </summary>
		public static LinkedList<EnemyDangan> EnemyDangans {get;set;}
		
		//=============EnemyDangans調査関数========
		public static int EnemyDanganMax()
		{
			// Walks the list, so the result equals its Count; a null list throws here.
			int intCount = 0;
		    foreach (EnemyDangan objDangan in EnemyDangans)
		    {
		        intCount ++;
		    }
			
			return intCount;
		}
		
		public static int EnemyDanganMax(int aintGenerator)
		{
			// Counts only instances built with this generator number, which is 0 when the
			// constructor got none.
			int intCount = 0;
		    foreach (EnemyDangan objDangan in EnemyDangans)
		    {
				if (aintGenerator==objDangan.IntGeneratorNo)
				{
		        	intCount ++;
				}
		    }
			
			return intCount;
		}
		
		public static Vector2 EnemyDangan1banTikai(Vector2 vecPos)
		{
			// Distance is taken from each Position, the top-left of the hit area, and only values
			// under 1000 count. With a null list, an empty list or nothing in range the result is
			// (0,0); instances 300 and 1200 away return the first one's Position.
			float fltMin = 1000.0f;
			Vector2 vecReturn = new Vector2(0,0);
			if (EnemyDangans == null) {return vecReturn;}
		    foreach (EnemyDangan objDangan in EnemyDangans)
		    {
				float fltKyori = objDangan.EnemyDanganKyori(vecPos);
		        if (fltKyori < fltMin)
				{
					fltMin = fltKyori;
					vecReturn = objDangan.Position;
				}
		    }
			
			return vecReturn;
		}
		
		/// <summary>
		/// Unlike EnemyDangan1banTikai this has no null check, so EnemyDanganInit must have run
		/// first.
		/// </summary>
		public static bool  EnemyDanganHantei(float fltHantei,Vector2 vecPosition)
		{
		    foreach (EnemyDangan objDangan in EnemyDangans)
		    {
				// The circle is centred 32 pixels right of and below Position with radius
				// fltAtariR. The first hit spawns one explosion and ends the scan, so at most one
				// instance reacts per call.
				if (PlayerTama.TamaHantei(objDangan.fltAtariR,new Vector2(objDangan.Position.X+32,objDangan.Position.Y+32),fltHantei,vecPosition))
				{
					new EffectBakuhatu(new Vector2(objDangan.Position.X+objDangan.fltAtariR,objDangan.Position.Y+objDangan.fltAtariR),07,false,false);
					return true;
				}
		    }
			
			return false;
		}
		
		public static void EnemyDanganInit()
		{
			// The first call creates the list; later calls make each listed instance Die and then
			// empty the list.
			if (EnemyDangans==null)
			{
				EnemyDangans = new LinkedList<EnemyDangan>();
			} else
		    {
		        foreach (EnemyDangan objDangan in EnemyDangans)
		        {
		            objDangan.Die();
		        }
		        int max = EnemyDangans.Count;
		        for (int i = 0; i < max; i++)
		        {
		            EnemyDangans.RemoveFirst();
		        }
		        EnemyDangans.Clear();
			}
		}
		
		//=============EnemyDangans調査関数終了========
		public SpriteTile Sprite {get;set;}
		public Dictionary<string,Support.AnimationAction> AnimationTable {get;set;}
		public string CurrentAnimation {get;set;}
		/// <summary>
		/// Radius of the shot hit circle, and the offset from Position to the centre used for hits,
		/// explosions and bullet spawns.
		/// </summary>
		public float fltAtariR = 28;
		/// <summary>
		/// Box relative to Position that Map.MapChk checks for each candidate step in MovChk.
		/// </summary>
		public Rectangle RecAtari = new Rectangle(4,-4,56,52);
		
		public float EnemyDanganKyori(Vector2 vecEntity)
		{
			Vector2 vecKyori = new Vector2(this.Position.X - vecEntity.X,this.Position.Y - vecEntity.Y);
			return FMath.Sqrt(vecKyori.X*vecKyori.X+vecKyori.Y*vecKyori.Y);
		}
		
		public void EnemyDanganAddChild()
		{
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Dangan02.png", 8, 1);
			Dictionary<string,Support.AnimationAction>	animationTable = new Dictionary<string,Support.AnimationAction>();
			
			//------(Sprite(コンストラクタで入れる),始点,終点,秒数,回数,勝手にリセット,ループかどうか)
			animationTable.Add("Idle", 			new Support.AnimationAction(Sprite, 0, 0, 		0.5f, 1, false,0));
			animationTable.Add("Attack00", 		new Support.AnimationAction(Sprite, 1, 3, 		0.25f, 1, false,0));
			animationTable.Add("Attack01", 		new Support.AnimationAction(Sprite, 3, 6, 		0.25f, 1, false,0));
			animationTable.Add("Damage", 		new Support.AnimationAction(Sprite, 5, 8, 		0.8f/6, 5, false,0));
			AnimationTable = animationTable;
			// On construction CurrentAnimation is still null, so this starts Idle without stopping
			// anything.
			SetAnimation("Idle");
			IntHP = cintHPMax;
			// Needs the list from EnemyDanganInit; adding to the world is what makes Tick run.
			EnemyDangans.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}
		
		//攻撃AI//
		public EnemyAICore enemyAI;
		
		//コンストラタ
			public EnemyDangan(Vector2 aVecPos,int aIntGeneratorNo = 0,int aIntWaitTime = 0) 
			{
				// aVecPos is the centre; subtracting fltAtariR makes Position the top-left, e.g.
				// (100,100) gives (72,72).
				this.Position = new Vector2(aVecPos.X-fltAtariR,aVecPos.Y-fltAtariR);//開始座標
				IntGeneratorNo = aIntGeneratorNo;
				IntWaitTime = aIntWaitTime;
				EnemyDanganAddChild();
				enemyAI = new EnemyAICore(11);
			}
		//プロパティ
			public int IntGeneratorNo;
		public int IntWaitTime;
		
		//PPlayerR
			public float PPlayerR;
			
		//関数
			//アニメーション完成形
			public void SetAnimation(string animation) 
			{
			  // Stopping the old action by its key leaves one animation action on the sprite. A
			  // name missing from AnimationTable throws, and passing the current name restarts it
			  // through Reset.
			  if (CurrentAnimation != null) {  // 変更中
			    // 古いアクションを停止
			    Sprite.StopAction(AnimationTable[CurrentAnimation]);
			  }
			  CurrentAnimation = animation;  // アニメーション種別を記憶
			  Sprite.RunAction(AnimationTable[animation]);  // アニメーション開始
				AnimationTable[animation].Reset();
			}
		//アップデート
		public override void Tick(float dt)
		{
			// While paused nothing moves or takes damage; the enemy is only registered for
			// drawing.
			if (Game.Instance.FlgPause)
			{
				if (Visible)
				{
					Camera2D cameraLocal = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The window around the camera centre is -600 to +500 on X and -400 to +300 on
					// Y, with strict bounds. Outside it nothing is registered with the batch.
					float w = cameraLocal.Center.X-600;
					float e = cameraLocal.Center.X+500;
					float n = cameraLocal.Center.Y-400;
					float s = cameraLocal.Center.Y+300;
					if (w<this.Position.X&&e>this.Position.X&&n<this.Position.Y&&s>this.Position.Y)
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dangan,this.Position,Sprite.TileIndex2D,Sprite.FlipU);
					}
				}
			}
			else
			{
				// A wait of exactly 30 spends one tick on six explosion effects (two passes with
				// arguments 5, 3 and 1), and any other positive wait just counts down. A start of
				// 40 counts to 30, fires the effects, then waits 29 more ticks; a start below 30
				// never fires them. Both returns skip the drawing at the end.
				if (this.IntWaitTime == 30)
				{
					this.IntWaitTime -= 1;
					for (int J = 0; J < 2; J++)
					{
				
						for (int i = 5; i > 0; i-=2)
						{
							new EffectBakuhatu(new Vector2(this.Position.X+fltAtariR,this.Position.Y+fltAtariR),i,false,false);
						}
					}
					return;
				} else if (this.IntWaitTime > 0)
				{
					this.IntWaitTime -= 1;
					return;
				} else 
				{
					
					//ダメージ判定(ボム)
					if (Game.Instance.Player.PlayerItem.IntBomb00Time > 0&&Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori)
					{
						// The bomb costs 4 HP on each tick its timer runs while the player is
						// within Item.IntBomb00Kyori. No return follows, so the shot test below
						// still runs this tick.
						new EffectBakuhatu(new Vector2(this.Position.X+fltAtariR,this.Position.Y+fltAtariR),06,false,false);
						this.IntHP -= 4;
						if (this.IntHP < 0)
						{
							// A bomb kill scores 30 and tries DropItem first, falling back to
							// DropShotItem only when that returns false.
							if (!DropItem.DropItemHoming(this.Position,15,40,50,100,this.IntGeneratorNo))
							{
								DropShotItem.DropItemHoming(this.Position,70,130,150,165,173,180);
							}
						
							Game.Instance.Player.LngScore += 30;
							for (int J = 0; J < 2; J++)
							{
				
								for (int i = 5; i > 0; i-=2)
								{
									new EffectBakuhatu(new Vector2(this.Position.X+fltAtariR,this.Position.Y+fltAtariR),i,false,false);
								}
							}

							// Die, Remove and return come together, so the dead enemy is neither
							// listed, tested again nor drawn this tick.
							this.Die();
							EnemyDangans.Remove(this);
							return;
						}
						// A damage animation starts only when none is running or the current one
						// is at its default, so repeated hits don't keep restarting it.
						if ((!Anime.ISDamage(CurrentAnimation)) || AnimationTable[CurrentAnimation].IsDefault())
						{
							//敵の動きをダメージの動きに変換
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					} 
					if (PlayerTama.PlayerTamaHantei(fltAtariR,new Vector2(this.Position.X+fltAtariR,this.Position.Y+fltAtariR)))
					{
						//HP処理
						this.IntHP -= 3;
						if (this.IntHP < 0)
						{
							// A shot kill scores 60, double a bomb kill, and passes larger drop
							// arguments; the cleanup order matches the bomb path.
							Game.Instance.Player.LngScore += 60;
							if (!DropItem.DropItemHoming(this.Position,20,50,60,120,this.IntGeneratorNo))
							{
								//プレイヤーアイテム判定のドロップアイテム取得
								DropShotItem.DropItemHoming(this.Position,80,150,175,195,205,215);
							}
							for (int J = 0; J < 2; J++)
							{
				
								for (int i = 5; i > 0; i-=2)
								{
									new EffectBakuhatu(new Vector2(this.Position.X+fltAtariR,this.Position.Y+fltAtariR),i,false,false);
								}
							}
							this.Die();
							EnemyDangans.Remove(this);
							return;
						} else if ((!Anime.ISDamage(CurrentAnimation)) || AnimationTable[CurrentAnimation].IsDefault())
						{
							//敵の動きをダメージの動きに変換
							SetAnimation("Damage");
						}					
					} else
					{
						//プレイヤーがいる方向を探るぅぅぅ!
						if ((!Anime.ISDamage(CurrentAnimation)) || AnimationTable[CurrentAnimation].IsDefault())
						{
							// Attacks and movement run only on ticks with no shot hit and outside
							// a running damage animation.
							float fltseekangle = Game.Instance.Player.PlayerAtan2(this.Position);
							
							
							//////////////////////////////////弾の角度と挙動//////////////////////////////////
							//通常2
							if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
							{
								// Four bullets at speed 6 along the axes, all spawned at Position
								// plus (32,36).
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(  6,   0),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(- 6,   0),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(  0,   6),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(  0, - 6),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								SetAnimation("Attack00");
							} 
							//通常3
							else if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack01)
							{
								// Vectors are (6 sin θ, 6 cos θ) for 40° and 120° plus their
								// negations, giving four directions 40°, 120°, 220° and 300° from
								// the Y axis.
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2( 6 * FMath.Sin((FMath.PI/9)*2)   ,   6 * FMath.Cos((FMath.PI/9)*2)  ),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2( 6 * FMath.Sin((FMath.PI/9)*6)   ,   6 * FMath.Cos((FMath.PI/9)*6)  ),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(-6 * FMath.Sin((FMath.PI/9)*2)   ,  -6 * FMath.Cos((FMath.PI/9)*2)  ),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X+fltAtariR+4, this.Position.Y +fltAtariR+8),new  Vector2(-6 * FMath.Sin((FMath.PI/9)*6)   ,  -6 * FMath.Cos((FMath.PI/9)*6)  ),EnemyTama00.EnemyTama00Category.Normal00,720,0,0);
								SetAnimation("Attack01");
							} 
							
							//////////////////////////////////プレイヤー方向と移動挙動//////////////////////////////////
							//プレイヤー追従
							if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
							{
								Vector2 vecMov;
								// Sine feeds X and cosine feeds Y, as in the attack vectors.
								// MovChk truncates each part, so a straight step of 2.4 moves 2
								// pixels and a part of 0.9 moves none.
								vecMov = new Vector2(FMath.Sin(fltseekangle) * 2.4f,FMath.Cos(fltseekangle) * 2.4f);
								MovChk(vecMov.X,vecMov.Y);
								// The animation is set only when its name changes, so a running
								// move animation isn't restarted every tick.
								string strAnime = (Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y));
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							} 
							//プレイヤ離脱
							else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
							{
								Vector2 vecMov;
								vecMov = new Vector2(FMath.Sin(fltseekangle) * -2.4f,FMath.Cos(fltseekangle) * -2.4f);
								MovChk(vecMov.X,vecMov.Y);
								string strAnime = (Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y));
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							}
							//プレイヤー右追従
							else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
							{
								Vector2 vecMov;
								// The angle is turned a quarter turn and negated, moving across
								// the player direction; the Left case turns the other way.
								vecMov = new Vector2(FMath.Sin(fltseekangle + FMath.PI/2) * -2.4f,FMath.Cos(fltseekangle + FMath.PI/2) * -2.4f);
								MovChk(vecMov.X,vecMov.Y);
								string strAnime = (Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y));
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							}
							//プレイヤー左追従
							else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
							{
								Vector2 vecMov;
								vecMov = new Vector2(FMath.Sin(fltseekangle - FMath.PI/2) * -2.4f,FMath.Cos(fltseekangle - FMath.PI/2) * -2.4f);
								MovChk(vecMov.X,vecMov.Y);
								string strAnime = (Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y));
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							}
							//プレイヤーの方向R記録
							else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
							{
								// Only stores the angle; nothing moves on this operation.
								PPlayerR = fltseekangle;
						
							} 
							
							//プレイヤーの方向直進移動
							else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
							{
								Vector2 vecMov;
								// At speed 1 the cast to int in MovChk would drop both parts of
								// a slanting step, so each part is rounded to a whole pixel first.
								vecMov = new Vector2(FMath.Sin(fltseekangle) * 1,FMath.Cos(fltseekangle) * 1);
								float fltMovX = (float)System.Math.Round(vecMov.X);
								float fltMovY = (float)System.Math.Round(vecMov.Y);
								MovChk(fltMovX,fltMovY);
								
								string strAnime;
								strAnime = (Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y));
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							} else
							{
								//動きがなかったら停止
								string strAnime;
								strAnime = Anime.IdleAnime(CurrentAnimation);
								if (strAnime != CurrentAnimation)
								{
									SetAnimation(strAnime);
								}
							}
						}
					
						// The AI advances only on ticks without a shot hit. When IsClear reports
						// true a new plan is picked by distance (under 700 picks EnemyAIDangan00);
						// otherwise EnemyAIShift runs.
						if (enemyAI.IsClear())
						{
							//AI決定ここから
							if (Game.Instance.Player.PlayerKyori(this.Position) < 700)
							{
								//700まで近づいたら
								enemyAI.EnemyAIDangan00();
							} else 
							{
								enemyAI.EnemyAIDangan01();
							}
							//ここまで
						} else
						{
							//AI移行先があったら
							enemyAI.EnemyAIShift();
						}
					}
				}
				
				// Reached only once the wait is over and the enemy survived this tick.
				if (Visible)
				{
					Camera2D cameraLocal = (Camera2D)Director.Instance.CurrentScene.Camera;
					float w = cameraLocal.Center.X-600;
					float e = cameraLocal.Center.X+500;
					float n = cameraLocal.Center.Y-400;
					float s = cameraLocal.Center.Y+300;
					if (w<this.Position.X&&e>this.Position.X&&n<this.Position.Y&&s>this.Position.Y)
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Dangan,this.Position,Sprite.TileIndex2D,Sprite.FlipU);
					}
				}
			}
			
		}
		
		/// <summary>
		/// For each axis, tries the truncated request first and then smaller whole steps down to 1,
		/// moving by the first one Map.MapChk accepts; if none is accepted that axis stays. X goes
		/// first, so the Y test uses the new X. For 2.4 right with 2 rejected and 1 accepted, the
		/// enemy moves 1 pixel.
		/// </summary>
		private void MovChk(float fltMovX,float fltMovY)
		{
			//X方向の移動チェック
			if (fltMovX > 0)
			{
				for (int i = (int)fltMovX;i > 0;i--)
				{
					if (Map.MapChk(RecAtari,new Vector2(this.Position.X + i,this.Position.Y)))
					{
						this.Position += new Vector2(i,0);
						break;
					}
				}
			}else if (fltMovX < 0)
			{
				for (int i = (int)fltMovX;i < 0;i++)
				{
					if (Map.MapChk(RecAtari,new Vector2(this.Position.X + i,this.Position.Y)))
					{
						this.Position += new Vector2(i,0);
						break;
					}
				}
			}
			//Y方向の移動チェック
			if (fltMovY > 0)
			{
				for (int i = (int)fltMovY;i > 0;i--)
				{
					if (Map.MapChk(RecAtari,new Vector2(this.Position.X,this.Position.Y + i)))
					{
						this.Position += new Vector2(0,i);
						break;
					}
				}
			}else if (fltMovY < 0)
			{
				for (int i = (int)fltMovY;i < 0;i++)
				{
					if (Map.MapChk(RecAtari,new Vector2(this.Position.X,this.Position.Y + i)))
					{
						this.Position += new Vector2(0,i);
						break;
					}
				}
			}
		}
	}
}
