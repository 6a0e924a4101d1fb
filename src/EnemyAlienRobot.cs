/*
 * An enemy robot whose live instances are kept in the shared static list EnemyAlienRobots, which
 * EnemyAlienRobotInit must create before any robot is constructed, since the constructor adds each
 * new robot to it. The static helpers walk that list to count robots, find the nearest one and
 * test hits against them. Each unpaused Tick runs in this order: spawn delay, bomb damage,
 * player-shot damage, death handling, volleys chosen by the AI's current attack operation,
 * movement chosen by its movement operation, picking the next AI operation by distance to the
 * player, and finally registering the sprite for batched drawing.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace TowerAndShooting2
{
	public class EnemyAlienRobot : GameEntity
	{
		/// <summary>
		/// Null until EnemyAlienRobotInit first runs. Robots are added by EnemyAlienRobotAddChild
		/// and removed in Tick when they die. EnemyAlienRobot1banTikai is the only helper here that
		/// checks for null, so the others need Init to have run first.
		/// </summary>
		public static LinkedList<EnemyAlienRobot> EnemyAlienRobots {get;set;}
		/// <summary>
		/// Death happens only when HP drops below zero. From 112, a robot survives 37 shot hits of
		/// 3 (HP 1) and dies on the 38th (HP -2).
		/// </summary>
		private const int cintHPMax = 112;
		public int IntHP;
		public int IntGeneratorNo;
		/// <summary>
		/// Spawn delay in ticks. A robot skips all behaviour and drawing while this is positive.
		/// The entry burst plays only when the value is exactly 30, so a robot created with 10
		/// counts down silently.
		/// </summary>
		public int IntWaitTime;
		/// <summary>
		/// Invulnerability ticks after a shot hit, which sets this to 4. It is decremented before
		/// the wait check, so a robot hit on one tick can be hit again four ticks later. Bomb
		/// damage ignores it.
		/// </summary>
		public int IntMutekiTime;
		public bool FlgRedChange = false;
		/// <summary>
		/// Starts at 0 and only goes below zero after one decrement, so the first volley fires on
		/// the second active tick. After that the reset to 6 gives one volley every 8 ticks.
		/// </summary>
		private int IntAttackCount ;
	 	/// <summary>
	 	/// SctEnemyAI[0] holds the current attack and movement operations that Tick reads. Tick
	 	/// refills it when IsClear is true and advances it with EnemyAIShift otherwise.
	 	/// </summary>
	 	public EnemyAICore enemyAI;	

		/// <summary>
		/// Counts every robot in the list by enumerating it.
		/// </summary>
		public static int AilenRobotMax()
		{
			int intEnemyMax=0;

			foreach( EnemyAlienRobot objAlienRobot in EnemyAlienRobots ){
				intEnemyMax++;
			}
			return intEnemyMax;
		}
		
		/// <summary>
		/// Counts only the robots whose IntGeneratorNo equals aintGenerator.
		/// </summary>
		public static int AilenRobotMax(int aintGenerator)
		{
			int intMax=0;

			foreach( EnemyAlienRobot objAlienRobot in EnemyAlienRobots ){
				if(aintGenerator==objAlienRobot.IntGeneratorNo){
					intMax++;
				}
			}
			return intMax;
		}


		/// <summary>
		/// Returns the centre (Position + radius on both axes) of the robot nearest vecPos. Only
		/// robots closer than 1000 are considered, so (0,0) comes back when none qualify or the
		/// list is null.
		/// </summary>
		public static Vector2 EnemyAlienRobot1banTikai(Vector2 vecPos)
		{
			float fltRetKyori=1000;
			Vector2 vecRet = new Vector2(0.0f,0.0f);
			
			if(EnemyAlienRobots==null) return vecRet;

			foreach( EnemyAlienRobot objAlienRobot in EnemyAlienRobots ){
				float fltKyori = objAlienRobot.EnemyAlienRobotKyori(vecPos);
				if(fltKyori < fltRetKyori)
				{
					fltRetKyori = fltKyori;
					vecRet = objAlienRobot.Position + new Vector2(objAlienRobot.fltAtariR,objAlienRobot.fltAtariR);
				}
			}
			return vecRet;
		}

		/// <summary>
		/// Stops at the first robot whose circle overlaps the given circle, spawns a size-7
		/// explosion at that robot's centre and returns true. No damage is applied here.
		/// </summary>
		public static bool EnemyAlienRobotHantei(float fltHantei,Vector2 vecPosition)
		{
			foreach( EnemyAlienRobot objAlienRobot in EnemyAlienRobots ){
				if(PlayerTama.TamaHantei(objAlienRobot.fltAtariR,
				                         new Vector2(objAlienRobot.Position.X+objAlienRobot.fltAtariR,
		            	                             objAlienRobot.Position.Y+objAlienRobot.fltAtariR),
				                         fltHantei,vecPosition
				                        )
		            )
				{
      				new EffectBakuhatu(new Vector2(objAlienRobot.Position.X+objAlienRobot.fltAtariR,
		            	                             objAlienRobot.Position.Y+objAlienRobot.fltAtariR),
									   7,false,false);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Collision radius. Position is the sprite's top-left, so the centre used throughout is
		/// Position + (64,64).
		/// </summary>
		public float fltAtariR = 64;
		public Sce.PlayStation.Core.Rectangle RecAtari = new Sce.PlayStation.Core.Rectangle(4,-4,56,52);
		public Sce.PlayStation.HighLevel.GameEngine2D.SpriteTile Sprite{ get; set; }
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		public string CurrentAnimation { get; set; }
		
		/// <summary>
		/// Distance from vecEntity to this robot's centre, since Position + fltAtariR is the centre
		/// on each axis.
		/// </summary>
		public float EnemyAlienRobotKyori(Vector2 vecEntity)
		{
			Vector2 vecKyori = new Vector2(base.Position.X-vecEntity.X+fltAtariR,base.Position.Y-vecEntity.Y+fltAtariR);
			return FMath.Sqrt( (vecKyori.X*vecKyori.X)+(vecKyori.Y*vecKyori.Y) );
		}

		/// <summary>
		/// Prepares the shared list for a new round: creates it on first use, otherwise calls Die
		/// on every robot and then empties the list.
		/// </summary>
		public static void EnemyAlienRobotInit()
		{
			if(EnemyAlienRobots==null)
			{
				EnemyAlienRobots = new LinkedList<EnemyAlienRobot>();
			}
			else
			{
				foreach( EnemyAlienRobot objAlienRobot in EnemyAlienRobots ){
					objAlienRobot.Die();
				}

				int intEnemyMax=EnemyAlienRobots.Count;
				for(int intEnemyInit=0;intEnemyInit<intEnemyMax;intEnemyInit++)
				{
					EnemyAlienRobots.RemoveFirst();
				}
				EnemyAlienRobots.Clear();
	
			}
		}
		
		/// <summary>
		/// Loads a 4x4 tiled sheet and builds sixteen animations in which all four directions share
		/// the same frame ranges. It then sets full HP and registers the robot both in the shared
		/// list (at the front) and in the world.
		/// </summary>
		public void EnemyAlienRobotAddChild()
		{
			Sprite = Support.TiledSpriteFromFile("/Application/assets/AlienRobot03.png", 4, 4);
			AnimationTable = new Dictionary<string, Support.AnimationAction>();
			AnimationTable.Add("UpIdle",new Support.AnimationAction(Sprite,8,8,1/2.0f,1,false,8));
			AnimationTable.Add("UpWalk",new Support.AnimationAction(Sprite,8,8,1/3.0f,1,false,8));
			AnimationTable.Add("UpAttack",new Support.AnimationAction(Sprite,13,14,1/3.0f,5,false,8));
			AnimationTable.Add("UpDamage",new Support.AnimationAction(Sprite,9,10,1/7.5f,5,false,8));
			
			AnimationTable.Add("DownIdle",new Support.AnimationAction(Sprite,8,8,1/2.0f,1,false,8));
			AnimationTable.Add("DownWalk",new Support.AnimationAction(Sprite,8,8,1/3.0f,1,false,8));
			AnimationTable.Add("DownAttack",new Support.AnimationAction(Sprite,13,14,1/3.0f,5,false,8));
			AnimationTable.Add("DownDamage",new Support.AnimationAction(Sprite,9,10,1/7.5f,5,false,8));

			AnimationTable.Add("LeftIdle",new Support.AnimationAction(Sprite,8,8,1/2.0f,1,false,8));
			AnimationTable.Add("LeftWalk",new Support.AnimationAction(Sprite,8,8,1/3.0f,1,false,8));
			AnimationTable.Add("LeftAttack",new Support.AnimationAction(Sprite,13,14,1/3.0f,5,false,8));
			AnimationTable.Add("LeftDamage",new Support.AnimationAction(Sprite,9,10,1/7.5f,5,false,8));

			AnimationTable.Add("RightIdle",new Support.AnimationAction(Sprite,8,8,1/2.0f,1,false,8));
			AnimationTable.Add("RightWalk",new Support.AnimationAction(Sprite,8,8,1/3.0f,1,false,8));
			AnimationTable.Add("RightAttack",new Support.AnimationAction(Sprite,13,14,1/3.0f,5,false,8));
			AnimationTable.Add("RightDamage",new Support.AnimationAction(Sprite,9,10,1/7.5f,5,false,8));

			// CurrentAnimation is still null here, so SetAnimation has nothing to stop.
			SetAnimation("DownIdle");
			IntHP = cintHPMax;
			EnemyAlienRobots.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}

		/// <summary>
		/// aVecPos is taken as the robot's centre, e.g. (500,300) gives Position (436,236). enemyAI
		/// is only created after EnemyAlienRobotAddChild, and EnemyAINotMov gives it its starting
		/// operation.
		/// </summary>
		public EnemyAlienRobot(Vector2 aVecPos,int aIntGeneratorNo = 0,int aIntWaitTime = 0)
		{
			base.Position = new Vector2(aVecPos.X-fltAtariR,aVecPos.Y-fltAtariR);
			IntGeneratorNo = aIntGeneratorNo;
			IntWaitTime = aIntWaitTime;
			EnemyAlienRobotAddChild();
			enemyAI = new EnemyAICore(16);
			enemyAI.EnemyAINotMov();
		}
		
		/// <summary>
		/// Stops the running action and starts the named one. The Reset makes it begin from its
		/// first frame. The name must be a key of AnimationTable, or the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public void SetAnimation(string animation)
		{
			if (CurrentAnimation != null) {
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}

			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable[animation]);
			AnimationTable[animation].Reset();
		}
		
		public override void Tick(float dt)
		{
			// While paused no state changes; the robot is only registered for drawing if it is
			// inside the camera window.
			if(Game.Instance.FlgPause)
			{
				//Pauseの処理
				if(this.Visible)
				{
					Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The bounds are exclusive and tested against the top-left Position, e.g. with
					// the camera centre at (1000,800), X must lie in (400,1500) and Y in
					// (400,1100).
					if( (camera.Center.X-600 < Position.X && camera.Center.X+500 > Position.X) &&
					    (camera.Center.Y-400 < Position.Y && camera.Center.Y+300 > Position.Y))
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.AlienRobot,
																Position,
			                                                   	Sprite.TileIndex2D,
			                                                   	Sprite.FlipU);
					}
				}
				return;
			}
			
			if(IntMutekiTime>0)	IntMutekiTime--;
			// Exactly 30 triggers the one-off entry burst. The return means the robot is not
			// registered for drawing on this tick.
			if(IntWaitTime == 30)
			{
				IntWaitTime--;
				
				// The outer loop runs once and i takes 5, 3 and 1, giving three explosions of
				// decreasing size.
				for(int j=0;j<1;j++)
				{
					for(int i=5;i>0;i-=2)
					{
						new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               	Position.Y+fltAtariR),i,false,false);
					}
				}
				return;
			}
			else if(IntWaitTime > 0)
			{
				IntWaitTime--;
				// Returning here also skips drawing, so the robot stays unseen for its whole
				// delay.
				return;
			}
			else
			{
				//Bomb更新処理
				if(Game.Instance.Player.PlayerItem.IntBomb00Time >0 &&
				    Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori)
				{
  					// Bomb damage of 5 applies on every tick the robot is within
  					// Item.IntBomb00Kyori of the player while the bomb timer runs.
  					new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               Position.Y+fltAtariR),6,false,false);
					IntHP -= 5;
					// HP exactly 0 survives; only a negative value kills the robot.
					if(IntHP<0)
					{
						//敵を倒した処理
						//アイテムを確率で
						if(!DropItem.DropItemHoming(Position,
						                            10,40,45,100,
			                            			this.IntGeneratorNo))
						{
							DropShotItem.DropItemHoming(Position,
						                            50,90,100,108,113,118);
				    	}
				    	// A robot from generator 99 also drops a Key00 item, whatever the earlier
				    	// drop did.
				    	if(this.IntGeneratorNo == 99)
				    	{
				    		new DropItem(Position,Item.ItemCategory.Key00);
				    	}
					     
	    				// A bomb kill scores 250, while a shot kill scores 500.
	    				Game.Instance.Player.LngScore +=250;

						// Together with the next loop this spawns 12 explosions (2 + 2 passes,
						// each of sizes 5, 3 and 1).
						for(int j=0;j<2;j++)
						{
							for(int i=5;i>0;i-=2)
							{
						    	new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                    	                           	Position.Y+fltAtariR),i,false,false);
							}
						}
						for(int j=0;j<2;j++)
						{
							for(int i=5;i>0;i-=2)
							{
		  						new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                		               	Position.Y+fltAtariR),i,false,false);
							}
						}
 						// Dies and leaves the shared list, then returns so no further update or
 						// drawing happens for it.
 						Die();
						EnemyAlienRobots.Remove(this);
						return;
					}
					else
					{
						// Switches to the damage variant of the current direction unless a damage
						// animation is already playing and IsDefault reports false for it.
						if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
						{
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}

				}

				//PlayerTamaHantei
				//敵の当たり判定　PlayerTama.TamaHantei(半径、左上の座標、当てたいもの、半径、中心座標)
				if(PlayerTama.PlayerTamaHantei(fltAtariR,new Vector2(Position.X+fltAtariR,
				                               Position.Y+fltAtariR))
		               && IntMutekiTime <= 0
		            )
				{
					
					// Setting IntMutekiTime to 4 blocks further shot damage on the next three
					// ticks.
					IntHP -= 3;
					IntMutekiTime = 4;
					if(IntHP<0)
					{
						//敵を倒した処理
						//アイテムを確率で
						if(!DropItem.DropItemHoming(Position,
						                            10,50,58,120,
			                            			this.IntGeneratorNo))
						{
							DropShotItem.DropItemHoming(Position,
						                            60,100,130,140,170,200);
				    	}
				    	if(this.IntGeneratorNo == 99)
				    	{
				    		new DropItem(Position,Item.ItemCategory.Key00);
				    	}
			    	     
	    				Game.Instance.Player.LngScore +=500;

						for(int j=0;j<2;j++)
						{
							for(int i=5;i>0;i-=2)
							{
						    	new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                    	                           	Position.Y+fltAtariR),i,false,false);
							}
						}
						for(int j=0;j<2;j++)
						{
							for(int i=5;i>0;i-=2)
							{
		  						new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                		               	Position.Y+fltAtariR),i,false,false);
							}
						}
 						Die();
						EnemyAlienRobots.Remove(this);
						return;
					}
					else
					{
						if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
						{
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}
				}

				float fltAtan;

			
				// The angle toward the player is measured from Position + (32,32), not from the
				// centre at Position + (64,64).
				fltAtan = Game.Instance.Player.PlayerAtan2(Position+(new Vector2(fltAtariR/2,fltAtariR/2)));
				
 
				
				// A volley fires only when the counter has gone below zero; otherwise the counter
				// is decremented.
				if(IntAttackCount < 0)
				{
					IntAttackCount = 6;
				
					// Fires three zero-velocity lasers in a fan at -fltAtan and at 60 degrees
					// either side. Attack01 uses the same fan with different parameters.
					if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
					{
						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           8,-fltAtan,3);

						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           8,-FMath.PI/3 - fltAtan,3);
						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           8,+FMath.PI/3 - fltAtan,3);
						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
					else if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack01)
					{
						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           10,-fltAtan,10);
	
						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           10,-FMath.PI/3 - fltAtan,7);
						EnemyTama00.EnemyTama00s.
						funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
						           new Vector2(0,0),
						           EnemyTama00.EnemyTama00Category.Laser00,
						           10,+FMath.PI/3 - fltAtan,7);
						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
				}
				else
				{
					IntAttackCount--;
				}
	
				// This check sits outside the attack counter, so three moving lasers are fired on
				// every tick while Attack03 is the current operation. Their velocity is 6 along
				// the sine and cosine of each angle.
				if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack03)
				{

					EnemyTama00.EnemyTama00s.
					funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
					           new Vector2(6 * FMath.Sin(fltAtan),6 * FMath.Cos(fltAtan)),
					           EnemyTama00.EnemyTama00Category.Laser00,
					           210,-fltAtan,10);

					EnemyTama00.EnemyTama00s.
					funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
					           new Vector2(6 * FMath.Sin(fltAtan + FMath.PI/3),6 * FMath.Cos(fltAtan + FMath.PI/3)),
					           EnemyTama00.EnemyTama00Category.Laser00,
					           210,-FMath.PI/3 - fltAtan,5);
					EnemyTama00.EnemyTama00s.
					funcEnable(new Vector2(Position.X + fltAtariR/1 + 0, Position.Y + fltAtariR/1 + 0),
					           new Vector2(6 * FMath.Sin(fltAtan - FMath.PI/3),6 * FMath.Cos(fltAtan - FMath.PI/3)),
					           EnemyTama00.EnemyTama00Category.Laser00,
					           210,+FMath.PI/3 - fltAtan,5);
					SetAnimation(Anime.AttackAnime(CurrentAnimation));
				}
				
				if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
				{
					// Step length 10 toward the player, e.g. fltAtan = 0 gives (0,10). The next
					// branch negates it to retreat.
					Vector2 vecMov = new Vector2(FMath.Sin(fltAtan) * 2 * 5,
					                             FMath.Cos(fltAtan) * 2 * 5);
					Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
					// Trail explosion whenever the truncated X or Y is a multiple of 38, e.g. X
					// 380.4 becomes 380 and 380 % 38 is 0.
					if((int)Position.X%38 == 0 || (int)Position.Y%38==0)
					{
	    				new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               	Position.Y+fltAtariR),5,false,false);
					}
							
					string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
					if(strAnime != CurrentAnimation)
					{
						SetAnimation(strAnime);
					}
				}
				else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
				{
					Vector2 vecMov = new Vector2(FMath.Sin(fltAtan) * -2 * 5,
					                             FMath.Cos(fltAtan) * -2 * 5);
					Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
					if((int)Position.X%38 == 0 || (int)Position.Y%38==0)
					{
	    				new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               	Position.Y+fltAtariR),5,false,false);
					}
					string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
					if(strAnime != CurrentAnimation)
					{
						SetAnimation(strAnime);
					}
				}
				else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
				{
					// Moves perpendicular to the player direction with X scaled by 6 and Y by 4,
					// so the strafe is not a true circle. The left case uses -PI/2 instead.
					Vector2 vecMov = new Vector2(FMath.Sin(fltAtan + FMath.PI/2)*-2*3,
					                             FMath.Cos(fltAtan + FMath.PI/2)*-2*2);
					Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
					if((int)Position.X%38 == 0 || (int)Position.Y%38==0)
					{
	    				new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               	Position.Y+fltAtariR),5,false,false);
					}
					string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
					if(strAnime != CurrentAnimation)
					{
						SetAnimation(strAnime);
					}
				}
				else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
				{
					Vector2 vecMov = new Vector2(FMath.Sin(fltAtan - FMath.PI/2) * -2*3,
					                             FMath.Cos(fltAtan - FMath.PI/2) * -2*2);
					Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
					if((int)Position.X%38 == 0 || (int)Position.Y%38==0)
					{
	    				new EffectBakuhatu(new Vector2(Position.X+fltAtariR,
		                               	Position.Y+fltAtariR),5,false,false);
					}
					string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
					if(strAnime != CurrentAnimation)
					{
						SetAnimation(strAnime);
					}
				}
				else
				{
					// Any other movement operation returns to the idle animation for the current
					// direction.
					string strAnime = Anime.IdleAnime(CurrentAnimation);
					if(strAnime != CurrentAnimation)
					{
						SetAnimation(strAnime);
					}
				}
				
				// With nothing queued, the next operation is picked from the truncated distance.
				// Above 2500 the robot stands still. From 1801 to 2500 it waits when the distance
				// is divisible by 3 and stands still otherwise. From 386 to 1800 it approaches,
				// below 174 it retreats, and between 174 and 385 it strafes right if the distance
				// is divisible by 3, e.g. 300 goes right and 301 goes left.
				if(enemyAI.IsClear())
				{
					//Player location 
					int IntKyori = (int)Game.Instance.Player.PlayerKyori(Position);


					if(IntKyori > 2500)//画面外
						enemyAI.EnemyAINotMov();
					else if(IntKyori > 1800)
					{
						if(IntKyori%3==0)
							enemyAI.EnemyAIAlienRobotWait();
						else
							enemyAI.EnemyAINotMov();
					}
					else if(IntKyori > 385)
						enemyAI.EnemyAIAlienRobotTikaduku();
					else if(IntKyori < 174)
						enemyAI.EnemyAITounoku();
					else if(IntKyori%3==0)
						enemyAI.EnemyAIAlienRobotPlayerRight();
					else
						enemyAI.EnemyAIAlienRobotPlayerLeft();
				}
				else	enemyAI.EnemyAIShift();		
				
			}
			// Drawing is registered only after a full update, since dying and waiting robots have
			// already returned.
			if(this.Visible)
			{
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if( 
					(camera.Center.X-600 < Position.X && camera.Center.X+500 > Position.X) &&
					    (camera.Center.Y-400 < Position.Y && camera.Center.Y+300 > Position.Y))
				{
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.AlienRobot,
			                                                   	Position,
			                                                   	Sprite.TileIndex2D,
			                                                   	Sprite.FlipU);
				}
			}

		}

	}
}
