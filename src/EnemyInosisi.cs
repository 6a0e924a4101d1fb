/*
 * Runs one kind of enemy. Each instance loads its sprite and per-direction animations, joins a
 * shared static list and the game world, and on every Tick either takes damage, dies with drops
 * and score, or carries out the current step of its EnemyAICore. The static list EnemyInosisis is
 * the shared state: EnemyInosisiInit must create it before any constructor runs, the constructor
 * adds to it, and a killed enemy removes itself. The static queries walk that list to count
 * enemies, find the nearest one or test a hit against each. Drawing is queued on
 * Game.Instance.SpriteBatchEnemy at the end of Tick, paused or not, when the enemy is visible and
 * near the camera.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using static Support;


namespace TowerAndShooting2
{
	/// <summary>
	/// Position is the corner of a square of side 2 × fltAtariR, so every hit test and effect uses
	/// Position + fltAtariR as the centre.
	/// </summary>
	public class EnemyInosisi : GameEntity
	{
		/// <summary>
		/// Starting HP. A bullet removes 3 and death needs HP below zero, so it takes five hits:
		/// 13, 10, 7, 4, 1, then -2.
		/// </summary>
		private const int cintHPMax = 13;

		public Sce.PlayStation.HighLevel.GameEngine2D.SpriteTile	Sprite			{ get; set; }
		public Dictionary<String, AnimationAction> AnimationTable	{ get; set; }
		public string CurrentAnimation{ get; set; }
		public int IntHP;

		/// <summary>
		/// Heading in radians written by the playerR and EnemyR AI steps and read by the Tyokusin
		/// step, so it persists between ticks.
		/// </summary>
		public float PPlayerR;

		public EnemyAICore enemyAI;

		//個座標との判定大きさ
		public float fltAtariR = 32.0f;
		//マップとの判定大きさ
		public Rectangle RecAtari = new Rectangle(4.0f, -4.0f, 56.0f, 52.0f);

		/// <summary>
		/// Tag passed in by the creator; InosisiMax(int) counts by it and DropItem.DropItemHoming
		/// receives it on death.
		/// </summary>
		public int IntGeneratorNo;

		/// <summary>
		/// Every live instance; the constructor adds to the front and a death in Tick removes the
		/// entry.
		/// </summary>
		public static System.Collections.Generic.LinkedList<EnemyInosisi> EnemyInosisis
		{
	        get;
	        set;
	    }

		/// <summary>
		/// Counts the list by walking it, so the result equals EnemyInosisis.Count.
		/// </summary>
		public static int InosisiMax()
		{
			int intMax = 0;

			foreach(EnemyInosisi objEnemyInosisi in EnemyInosisis)
			{
				intMax++;
			}

			return intMax;
		}

		/// <summary>
		/// Counts only the enemies whose IntGeneratorNo equals the argument; 0 matches those built
		/// with the constructor's default.
		/// </summary>
		public static int InosisiMax(int aintGenerator)
		{
			int intMax = 0;

			foreach(EnemyInosisi objEnemyInosisi in EnemyInosisis)
			{
				if(aintGenerator == objEnemyInosisi.IntGeneratorNo)
				{
					intMax++;
				}
			}

			return intMax;
		}

		/// <summary>
		/// Returns the Position of the enemy closest to vecPos, or (0,0) when the list is null or
		/// no enemy is strictly nearer than 1000.
		/// </summary>
		public static Vector2 EnemyInosisi1banTikai(Vector2 vecPos)
		{
			float fltKyori1ban = 1000.0f;
			Vector2 vecPos1ban = new Vector2(0.0f, 0.0f);

			if(EnemyInosisis == null)
			{
				return vecPos1ban;
			}

			foreach(EnemyInosisi objEnemyInosisi in EnemyInosisis)
			{
				float fltKyoriS = objEnemyInosisi.EnemyInosisiKyori(vecPos);

				if(fltKyoriS < fltKyori1ban)
				{
					fltKyori1ban = fltKyoriS;
					vecPos1ban = objEnemyInosisi.Position;
				}
			}

			return vecPos1ban;
		}

		/// <summary>
		/// Like EnemyInosisi1banTikai but skips objInosisi itself, so the caller gets a neighbour
		/// or (0,0) when none lies within 1000.
		/// </summary>
		public static Vector2 EnemyInosisiJibunIgaide1banTikai(EnemyInosisi objInosisi)
		{
			float fltKyori1ban = 1000.0f;
			Vector2 vecPos1ban = new Vector2(0.0f, 0.0f);

			foreach(EnemyInosisi objEnemyInosisi in EnemyInosisis)
			{
				float fltKyoriS = objEnemyInosisi.EnemyInosisiKyori(objInosisi.Position);

				if(fltKyoriS < fltKyori1ban)
				{
					if(objEnemyInosisi != objInosisi)
					{
						fltKyori1ban = fltKyoriS;
						vecPos1ban = objEnemyInosisi.Position;
					}
				}
			}

			return vecPos1ban;
		}

		/// <summary>
		/// Tests a circle of radius fltHantei at vecPosition against each enemy's circle. The first
		/// overlap spawns a rank-7 explosion at that enemy's centre and returns true without
		/// changing its HP, so later enemies are not tested.
		/// </summary>
		public static bool EnemyInosisiHantei(float fltHantei, Vector2 vecPosition)
		{
			foreach(EnemyInosisi objInosisi in EnemyInosisis)
			{
				if(PlayerTama.TamaHantei(
					objInosisi.fltAtariR, 
					new Vector2(objInosisi.Position.X + objInosisi.fltAtariR, objInosisi.Position.Y + objInosisi.fltAtariR), 
					fltHantei, 
					vecPosition))
				{
					new EffectBakuhatu(
						new Vector2(objInosisi.Position.X + objInosisi.fltAtariR, objInosisi.Position.Y + objInosisi.fltAtariR), 
						7, 
						false);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// On the first call this only creates the list. Later calls call Die on each enemy and
		/// then empty the list for a new round.
		/// </summary>
		public static void EnemyInosisiInit()
		{
			if(EnemyInosisis == null)
			{
				EnemyInosisis = new System.Collections.Generic.LinkedList<EnemyInosisi>();

				return;
			}

			foreach(EnemyInosisi objEnemyInosisi in EnemyInosisis)
			{
				objEnemyInosisi.Die();
			}

			int intSum = EnemyInosisis.Count;

			for(int intSLoop = 0;intSLoop < intSum;intSLoop++)
			{
				EnemyInosisis.RemoveFirst();
			}

			EnemyInosisis.Clear();
		}

		/// <summary>
		/// Straight-line distance from this enemy's corner Position to the given point.
		/// </summary>
		public float EnemyInosisiKyori(Vector2 vecEntity)
		{
			Vector2 vecKyori = new Vector2(
				this.Position.X - vecEntity.X, 
				this.Position.Y - vecEntity.Y);

			return FMath.Sqrt((vecKyori.X * vecKyori.X) + (vecKyori.Y * vecKyori.Y));
		}

		/// <summary>
		/// The order matters: Sprite must exist before the table, and the table before
		/// SetAnimation. EnemyInosisis must already exist, or AddFirst fails.
		/// </summary>
		public void EnemyInosisiAddChild()
		{
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Inosisi06.png", 8, 4);

			Dictionary<String, AnimationAction> animationTable = 
				new Dictionary<String, AnimationAction>();

			// The sheet is 8 by 4 tiles. Each direction's first two numbers equal the Right row's
			// numbers plus 8 (Left), 16 (Down) or 24 (Up).
			animationTable.Add("UpIdle",		new AnimationAction(Sprite, 24, 24, 0.5f,	1, false, 24));
			animationTable.Add("UpWalk",		new AnimationAction(Sprite, 25, 27, 0.25f,	0, true,    0));
			animationTable.Add("UpAttack",		new AnimationAction(Sprite, 27, 30, 0.25f,	1, false, 24));
			animationTable.Add("UpDamage",		new AnimationAction(Sprite, 29, 32, 0.13333334f,	5, false, 24));

			animationTable.Add("DownIdle",		new AnimationAction(Sprite,  16, 16, 0.5f,	1, false, 16));
			animationTable.Add("DownWalk",		new AnimationAction(Sprite,  17, 19, 0.25f,	0, true,    0));
			animationTable.Add("DownAttack",	new AnimationAction(Sprite,  19, 22, 0.25f,	1, false, 16));
			animationTable.Add("DownDamage",	new AnimationAction(Sprite,  21, 24, 0.13333334f,	5, false, 16));

			animationTable.Add("LeftIdle",		new AnimationAction(Sprite,   8,  8, 0.5f,	1, false,  8));
			animationTable.Add("LeftWalk",		new AnimationAction(Sprite,   9, 11, 0.25f,	0, true,    0));
			animationTable.Add("LeftAttack",	new AnimationAction(Sprite,  11, 14, 0.25f,	1, false,  8));
			animationTable.Add("LeftDamage",	new AnimationAction(Sprite,  13, 16, 0.13333334f,	5, false,  8));

			animationTable.Add("RightIdle",		new AnimationAction(Sprite,   0,  0, 0.5f,	1, false,  0));
			animationTable.Add("RightWalk",		new AnimationAction(Sprite,   1,  3, 0.25f,	0, true,    0));
			animationTable.Add("RightAttack",	new AnimationAction(Sprite,   3,  6, 0.25f,	1, false,  0));
			animationTable.Add("RightDamage",	new AnimationAction(Sprite,   5,  8, 0.13333334f,	5, false,  0));

			AnimationTable = animationTable;
			SetAnimation("DownIdle");
			IntHP = cintHPMax;

			EnemyInosisis.AddFirst(this);

			Game.Instance.World.AddChild(this);
		}

		/// <summary>
		/// aVecPos is treated as the centre: (100,200) gives Position (68,168), whose centre is
		/// (100,200) again.
		/// </summary>
		public EnemyInosisi(Vector2 aVecPos, int aIntGeneratorNo = 0)
		{
			//自分の座標を決める。
			this.Position = new Vector2(aVecPos.X - this.fltAtariR, aVecPos.Y - this.fltAtariR);

			this.IntGeneratorNo = aIntGeneratorNo;

			this.EnemyInosisiAddChild();

			// The AI is created after EnemyInosisiAddChild, so the enemy is already listed and in
			// the world before enemyAI is set.
			this.enemyAI = new EnemyAICore(8);
			this.enemyAI.EnemyAINotMov();
		}

		/// <summary>
		/// Stops the previous action, then starts and resets the new one. Any name missing from
		/// AnimationTable throws KeyNotFoundException.
		/// </summary>
		public void SetAnimation(string animation)
		{
			if (CurrentAnimation != null)
			{
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}
		
			CurrentAnimation = animation;

			Sprite.RunAction(AnimationTable[animation]);

			AnimationTable[animation].Reset();
		}

		/// <summary>
		/// One frame: optional bomb damage, then either bullet damage or an AI step, then drawing.
		/// The first damage source that drops HP below zero ends the tick early.
		/// </summary>
		public override void Tick(float dt)
		{
			// While paused the enemy only keeps being drawn, so it stays visible without moving,
			// shooting or being hit.
			if(Game.Instance.FlgPause == true)
			{
				if(this.Visible == true)
				{
					Camera2D CurrentCamera = (Camera2D)Director.Instance.CurrentScene.Camera;

					// The window is uneven around the camera centre, from -600 to +500 on X and
					// -400 to +300 on Y, and is tested against the corner Position.
					if(CurrentCamera.Center.X - 600f < this.Position.X		&&
						CurrentCamera.Center.X + 500f > this.Position.X		&&
						CurrentCamera.Center.Y - 400f < this.Position.Y		&& 
						CurrentCamera.Center.Y + 300f > this.Position.Y)
					{
						Game.Instance.SpriteBatchEnemy.Register(
							SpriteBatchEnemyType.Inosisi,
							this.Position, 
							this.Sprite.TileIndex2D, 
							this.Sprite.FlipU);
					}
				}

				return;
			}

			// This runs on every tick that the bomb timer is positive and the enemy is in range,
			// so full HP is gone in two such ticks: 13, 3, -7.
			if(Game.Instance.Player.PlayerItem.IntBomb00Time > 0 &&
				Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori)
			{
				new EffectBakuhatu(
					new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), 
					6, 
					false);

				IntHP -= 10;

				// Below zero, not at zero, so an enemy left with exactly 0 HP survives.
				if(IntHP < 0)
				{
					if(!DropItem.DropItemHoming(this.Position, 15, 50, 60, 110, this.IntGeneratorNo))
					{
						DropShotItem.DropItemHoming(this.Position, 50, 90, 110, 130, 137, 144);
					}

					Game.Instance.Player.LngScore += 25;

					// Two passes over ranks 5, 3 and 1 spawn six explosions at the centre.
					for(int intLoop = 0;intLoop < 2;intLoop++)
					{
						for(int intRank = 5;intRank > 0;intRank -= 2)
						{
							new EffectBakuhatu(
								new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), 
								intRank, 
								false);
						}
					}

					// Die, removal and return must all happen here so that the dead enemy never
					// reaches the AI or drawing steps below.
					this.Die();
					EnemyInosisis.Remove(this);
					return;
				}

				// A new damage animation starts only when the current one is not a damage
				// animation, or when the damage animation has returned to its default state, so
				// hits in a row don't restart it.
				if(Anime.ISDamage(CurrentAnimation) == false				||
					AnimationTable[CurrentAnimation].IsDefault() == true)
				{
					SetAnimation(Anime.DamageAnime(CurrentAnimation));
				}
			}

			// A bomb hit that does not kill falls through to here, so one tick can take both 10
			// and 3 damage.
			if(PlayerTama.PlayerTamaHantei(
					this.fltAtariR, 
					new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR)) == true)
			{
				// A bullet kill gives 50 score and different drop arguments from the bomb kill's
				// 25.
				IntHP -= 3;
				
				if(IntHP < 0)
				{
					if(!DropItem.DropItemHoming(this.Position, 20, 60, 75, 125, this.IntGeneratorNo))
					{
						DropShotItem.DropItemHoming(this.Position, 60, 100, 130, 150, 160, 170);
					}

					Game.Instance.Player.LngScore += 50;

					for(int intLoop = 0;intLoop < 2;intLoop++)
					{
						for(int intRank = 5;intRank > 0;intRank -= 2)
						{
							new EffectBakuhatu(
								new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR), 
								intRank, 
								false);
						}
					}

					this.Die();
					EnemyInosisis.Remove(this);
					return;
				}

				if(Anime.ISDamage(CurrentAnimation) == false				||
					AnimationTable[CurrentAnimation].IsDefault() == true)
				{
					SetAnimation(Anime.DamageAnime(CurrentAnimation));
				}
			}
			else
			{
				// The AI acts only when no damage animation is running. The AI queue below still
				// advances on every tick without a bullet hit.
				if(Anime.ISDamage(CurrentAnimation) == false				||
					AnimationTable[CurrentAnimation].IsDefault() == true)
				{
					// Every move below uses Sin for X and Cos for Y of this same angle.
					float fltAtan2 = Game.Instance.Player.PlayerAtan2(this.Position);

					// Attack00 fires one EnemyTama00 from the centre at speed 3 along fltAtan2.
					// The move check after it still runs on the same tick.
					if(this.enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
					{
						EnemyTama00.EnemyTama00s.funcEnable(
							new Vector2(this.Position.X + this.fltAtariR, this.Position.Y + this.fltAtariR),
							new Vector2(3.0f * FMath.Sin(fltAtan2), 3.0f * FMath.Cos(fltAtan2)),
							EnemyTama00.EnemyTama00Category.Normal00,
							720,
							0.0f);

						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}

					// This step and the next three each move 2 units per tick with no map check:
					// toward the angle, against it, or along it turned by +π/2 or −π/2 and
					// negated.
					if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
					{
						Vector2 vecMov = new Vector2(
							FMath.Sin(fltAtan2) * 2.0f, 
							FMath.Cos(fltAtan2) * 2.0f);

						this.Position = new Vector2(
							this.Position.X + vecMov.X,
							this.Position.Y + vecMov.Y);

						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
					{
						Vector2 vecMov = new Vector2(
							FMath.Sin(fltAtan2) * -2.0f, 
							FMath.Cos(fltAtan2) * -2.0f);

						this.Position = new Vector2(
							this.Position.X + vecMov.X,
							this.Position.Y + vecMov.Y);

						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
					{
						Vector2 vecMov = new Vector2(
							FMath.Sin(fltAtan2 + FMath.PI / 2.0f) * -2.0f, 
							FMath.Cos(fltAtan2 + FMath.PI / 2.0f) * -2.0f);

						this.Position = new Vector2(
							this.Position.X + vecMov.X,
							this.Position.Y + vecMov.Y);

						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
					{
						Vector2 vecMov = new Vector2(
							FMath.Sin(fltAtan2 - FMath.PI / 2.0f) * -2.0f, 
							FMath.Cos(fltAtan2 - FMath.PI / 2.0f) * -2.0f);

						this.Position = new Vector2(
							this.Position.X + vecMov.X,
							this.Position.Y + vecMov.Y);

						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
					{
						// playerR only stores the angle; a later Tyokusin step uses it.
						PPlayerR = fltAtan2;
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
					{
						// Speed is 3.5 × 2 = 7. Each axis then tries the whole-number part of its
						// move first and shrinks by 1 until Map.MapChk allows it, so 4.9 tries 4,
						// 3, 2, 1. A move smaller than 1 in size leaves that axis unchanged.
						Vector2 vecMov = new Vector2(
							FMath.Sin(PPlayerR) * 3.50f * 2.0f, 
							FMath.Cos(PPlayerR) * 3.50f * 2.0f);

						float fltMovX = vecMov.X;
						float fltMovY = vecMov.Y;

						// X is resolved and applied before Y, so the Y check already uses the new
						// X.
						if(fltMovX > 0)
						{
							for(int intX = (int)fltMovX;intX > 0;intX--)
							{
								if(Map.MapChk(RecAtari, new Vector2(this.Position.X + intX, this.Position.Y)) == true)
								{
									this.Position += new Vector2(intX, 0.0f);
									break;
								}
							}
						}
						else if(fltMovX < 0)
						{
							for(int intX = (int)fltMovX;intX < 0;intX++)
							{
								if(Map.MapChk(RecAtari, new Vector2(this.Position.X + intX, this.Position.Y)) == true)
								{
									this.Position += new Vector2(intX, 0.0f);
									break;
								}
							}
						}

						if(fltMovY > 0)
						{
							for(int intY = (int)fltMovY;intY > 0;intY--)
							{
								if(Map.MapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y + intY)) == true)
								{
									this.Position += new Vector2(0.0f, intY);
									break;
								}
							}
						}
						else if(fltMovY < 0)
						{
							for(int intY = (int)fltMovY;intY < 0;intY++)
							{
								if(Map.MapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y + intY)) == true)
								{
									this.Position += new Vector2(0.0f, intY);
									break;
								}
							}
						}

						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
					else if(this.enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
					{
						// Next(0,1000) gives 0 to 999, so each side has 500 of 1000 chances. The
						// heading is perpendicular to the direction to the player.
						int intRadom = Game.Instance.Random.Next(0, 1000);

						if(intRadom < 500)
						{
							PPlayerR = Game.Instance.Player.PlayerAtan2(this.Position) - FMath.PI / 2.0f;
						}
						else
						{
							PPlayerR = Game.Instance.Player.PlayerAtan2(this.Position) + FMath.PI / 2.0f;
						}
					}
					else
					{
						string strAnime = Anime.IdleAnime(CurrentAnimation);
						if(strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
					}
				}

				// Once the AI queue is empty a new pattern is chosen; otherwise the queue moves on
				// by one step.
				if(this.enemyAI.IsClear() == true)
				{
					// If no other enemy lies within 1000, this returns (0,0), which is no
					// neighbour.
					Vector2 vecPos1ban = EnemyInosisiJibunIgaide1banTikai(this);

					// Within fltAtariR (32) of another enemy, EnemyAISeiton00 is chosen first; the
					// distance to the player only matters when no neighbour is that close.
					if((vecPos1ban.X != 0 || vecPos1ban.Y != 0) && EnemyInosisiKyori(vecPos1ban) < this.fltAtariR * 1.0f)
					{
						this.enemyAI.EnemyAISeiton00();
					}
					else
					{
						// More than 180 from the player selects EnemyAITokusin01; 180 or less
						// selects EnemyAITokusin00.
						if(Game.Instance.Player.PlayerKyori(this.Position) > 180.0f)
						{
							this.enemyAI.EnemyAITokusin01();
						}
						else
						{
							this.enemyAI.EnemyAITokusin00();
						}
					}
				}
				else
				{
					this.enemyAI.EnemyAIShift();
				}
			}

			// Same camera window as the paused branch, so an enemy is drawn the same way whether
			// or not the game is paused.
			if(this.Visible == true)
			{
				Camera2D CurrentCamera = (Camera2D)Director.Instance.CurrentScene.Camera;

				if(CurrentCamera.Center.X - 600f < this.Position.X		&&
					CurrentCamera.Center.X + 500f > this.Position.X		&&
					CurrentCamera.Center.Y - 400f < this.Position.Y		&& 
					CurrentCamera.Center.Y + 300f > this.Position.Y)
				{
					Game.Instance.SpriteBatchEnemy.Register(
						SpriteBatchEnemyType.Inosisi,
						this.Position, 
						this.Sprite.TileIndex2D, 
						this.Sprite.FlipU);
				}
			}
		}

		/// <summary>
		/// Same axis-by-axis stepping as the Tyokusin branch: each axis moves by the largest whole
		/// step from its integer part down to 1 that Map.MapChk accepts, and stays put if none is
		/// accepted.
		/// </summary>
		private void PositionMove(float fltMovX, float fltMovY)
		{
			if(fltMovX > 0)
			{
				for(int intX = (int)fltMovX;intX > 0;intX--)
				{
					if(Map.MapChk(RecAtari, new Vector2(this.Position.X + intX, this.Position.Y)) == true)
					{
						this.Position += new Vector2(intX, 0.0f);
						break;
					}
				}
			}
			else if(fltMovX < 0)
			{
				for(int intX = (int)fltMovX;intX < 0;intX++)
				{
					if(Map.MapChk(RecAtari, new Vector2(this.Position.X + intX, this.Position.Y)) == true)
					{
						this.Position += new Vector2(intX, 0.0f);
						break;
					}
				}
			}

			if(fltMovY > 0)
			{
				for(int intY = (int)fltMovY;intY > 0;intY--)
				{
					if(Map.MapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y + intY)) == true)
					{
						this.Position += new Vector2(0.0f, intY);
						break;
					}
				}
			}
			else if(fltMovY < 0)
			{
				for(int intY = (int)fltMovY;intY < 0;intY++)
				{
					if(Map.MapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y + intY)) == true)
					{
						this.Position += new Vector2(0.0f, intY);
						break;
					}
				}
			}
		}
	}
}
