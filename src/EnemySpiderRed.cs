/*
 * Holds one type of red spider enemy and a static list of every live spider. Each spider joins
 * that list and the game world as it is built, and it leaves the list when killed. Each frame,
 * Tick takes bomb and bullet damage first; a spider that was not hit by a bullet then runs the
 * current step of its EnemyAICore program to shoot, move or idle, and picks its next program when
 * the queue is empty. The static helpers scan the shared list to count spiders, to find the
 * nearest one and to test shots against them. EnemySpiderRedInit must run before any spider is
 * constructed, because construction adds the spider to the list.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using AnimationAction = Support.AnimationAction;

namespace TowerAndShooting2
{
	public class EnemySpiderRed : GameEntity
	{
		/// <summary>
		/// Starting hit points; a spider dies only when IntHP drops below zero, so with 3-point
		/// bullet hits it takes 11 hits (32 - 33 = -1).
		/// </summary>
		const int cintHPMax = 32;
		public int IntHP;
		/// <summary>
		/// Hit radius, and also the offset from Position (the top-left corner) to the spider's
		/// centre, used for every hit test and effect spawn.
		/// </summary>
		public float fltAtariR = 32;
		public Rectangle RecAtari = new Rectangle(4,-4,56,52);	//当り判定　四角（x、y、幅、横幅）
		//値を加えると内側の当り判定が無くなる x+ ... x,yからさらに何下がったところから四角形で当り判定を計算するか
		//値を減らすと計算範囲が広がる x- ... キャラの幅からさらに何広くして当り判定を計算するか
		public float PPlayerR;
		/// <summary>
		/// Action queue whose current step, SctEnemyAI[0], decides what Tick does to attack and
		/// move.
		/// </summary>
		public EnemyAICore enemyAI;
		/// <summary>
		/// Tag of the generator that spawned this spider; SpiderRedMax counts by it and it is
		/// passed to DropItem on death.
		/// </summary>
		public int IntGeneratorNo;

		/******************************************************
		 * static
		 ******************************************************/
		//敵情報の配列
		public static LinkedList<EnemySpiderRed> EnemySpiderReds { get; set; }
		/// <summary>
		/// Counts the list by walking it rather than reading Count; the list must not be null.
		/// </summary>
		public static int Max()
		{
			int intN = 0;
			
			foreach (EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
			{				
				intN++;
			}
			
			return intN;
		}
		
		/// <summary>
		/// Counts the spiders tagged with the given generator number, for example to cap how many
		/// one generator keeps alive.
		/// </summary>
		public static int SpiderRedMax(int aintGenerator)
		{
			int intN = 0;
			
			foreach (EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
			{
				if (aintGenerator == objEnemySpiderRed.IntGeneratorNo)
				{
					intN++;
				}
			}
			
			return intN;
		}
		
		/// <summary>
		/// Returns the Position of the spider nearest to vecPos, searching only those closer than
		/// 1000; if none qualifies or the list is null, the result is (0,0).
		/// </summary>
		public static Vector2 EnemySpiderRed1banTikai(Vector2 vecPos)
		{
			float fltKyori = 1000.0f;
			float fltKyoriWk = 0;
			
			Vector2 vecRetSet = new Vector2(0,0);
			
			if (null == EnemySpiderReds)
			{
				return vecRetSet;
			}
			
			foreach (EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
			{				
				fltKyoriWk = objEnemySpiderRed.EnemySpiderRedKyori(vecPos);
				
				if (fltKyoriWk < fltKyori)
				{
					fltKyori = fltKyoriWk;
					vecRetSet = objEnemySpiderRed.Position;
				}
			}
			
			return vecRetSet;
		}
		
		/// <summary>
		/// Same search with objSpiderRed excluded; distances run between Positions, so
		/// corner-to-corner equals centre-to-centre.
		/// </summary>
		public static Vector2 EnemySpiderRedJibunIgaide1banTikai(EnemySpiderRed objSpiderRed)
		{
			float fltKyori = 1000.0f;
			float fltKyoriWk = 0;
			
			Vector2 vecRetSet = new Vector2(0,0);
			
			foreach (EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
			{				
				fltKyoriWk = objEnemySpiderRed.EnemySpiderRedKyori(objSpiderRed.Position);
				
				if (fltKyoriWk < fltKyori && objEnemySpiderRed != objSpiderRed)
				{
					fltKyori = fltKyoriWk;
					vecRetSet = objEnemySpiderRed.Position;
				}
			}
			
			return vecRetSet;
		}
		
		/// <summary>
		/// Tests a shot of radius fltHantei at vecPosition against each spider's centre circle,
		/// spawns a size-7 explosion at the first spider hit and stops there, so one call reports
		/// at most one hit.
		/// </summary>
		public static bool EnemySpiderRedHantei(float fltHantei , Vector2 vecPosition)
		{
			foreach (EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
			{
				if (PlayerTama.TamaHantei(objEnemySpiderRed.fltAtariR, new Vector2(objEnemySpiderRed.Position.X + objEnemySpiderRed.fltAtariR , objEnemySpiderRed.Position.Y + objEnemySpiderRed.fltAtariR),fltHantei , vecPosition) == true)
				{
					new EffectBakuhatu(new Vector2(objEnemySpiderRed.Position.X + objEnemySpiderRed.fltAtariR , objEnemySpiderRed.Position.Y + objEnemySpiderRed.fltAtariR),7);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 使用前に必ず初期化しすべて削除する
		/// </summary>
		public static void EnemySpiderRedInit()
		{
			//Listがnullの場合初期化する
			if(null == EnemySpiderReds)
			{
				EnemySpiderReds = new LinkedList<EnemySpiderRed>();
	   		}
			else
			{
				// Calls Die on every old spider before the nodes are dropped, so none stays in the
				// world after the list is emptied.
				foreach(EnemySpiderRed objEnemySpiderRed in EnemySpiderReds)
				{
					objEnemySpiderRed.Die();
				}
				
				//Listがnullでない場合の処理 Listの初期化：全てのNode値をnullに設定
				for(int intN = EnemySpiderReds.Count, iCounter = 0; iCounter < intN; ++iCounter)
				{
					EnemySpiderReds.RemoveFirst();
				}
				EnemySpiderReds.Clear();
			}
		}
		/******************************************************
		 * static  End
		 ******************************************************/
		
	    public SpriteTile Sprite { get; set;}
	    public Dictionary<string, AnimationAction> AnimationTable { get; set;}
	    public string CurrentAnimation { get; set;}
	
	    /// <summary>
	    /// Euclidean distance from this spider's Position, its corner rather than its centre, to
	    /// the given point.
	    /// </summary>
	    public float EnemySpiderRedKyori(Vector2 vecEntity)
	    {
			Vector2 vecKyori = new Vector2(Position.X - vecEntity.X , Position.Y - vecEntity.Y);
			return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
	    }
		
		public void EnemySpiderRedAddChild()
		{
			// Sheet of 8 by 4 tiles; the table below uses tile blocks 0, 8, 16 and 24 for right,
			// left, down and up, and each non-looping action's last argument is the idle tile of
			// its block.
			Sprite= Support.TiledSpriteFromFile("/Application/assets/spiderRed00.png", 8, 4, 0);
			
			var table = new Dictionary<string, AnimationAction>();
			table.Add("UpIdle", new AnimationAction(Sprite, 24, 24, 0.5f ,1,false,24));
			table.Add("UpWalk", new AnimationAction(Sprite, 25, 27, 0.25f,0,true,0));
			table.Add("UpAttack", new AnimationAction(Sprite, 27, 30, 0.25f,1,false,24));
			table.Add("UpDamage", new AnimationAction(Sprite, 29, 32, 0.4f/3.0f,5,false,24));

			table.Add("DownIdle", new AnimationAction(Sprite, 16, 16, 0.5f ,1,false,16));
			table.Add("DownWalk", new AnimationAction(Sprite, 17, 19, 0.25f,0,true,0));
			table.Add("DownAttack", new AnimationAction(Sprite, 19, 22, 0.25f,1,false,16));
			table.Add("DownDamage", new AnimationAction(Sprite, 21, 24, 0.4f/3.0f,5,false,16));

			table.Add("LeftIdle", new AnimationAction(Sprite, 8, 8, 0.5f ,1,false,8));
			table.Add("LeftWalk", new AnimationAction(Sprite, 9, 11, 0.25f,0,true,0));
			table.Add("LeftAttack", new AnimationAction(Sprite, 11, 14, 0.25f,1,false,8));
			table.Add("LeftDamage", new AnimationAction(Sprite, 13, 16, 0.4f/3.0f,5,false,8));

			table.Add("RightIdle", new AnimationAction(Sprite, 0, 0, 0.5f ,1,false,0));
			table.Add("RightWalk", new AnimationAction(Sprite, 1, 3, 0.25f,0,true,0));
			table.Add("RightAttack", new AnimationAction(Sprite, 3, 6, 0.25f,1,false,0));
			table.Add("RightDamage", new AnimationAction(Sprite, 5, 8, 0.4f/3.0f,5,false,0));
			
            AnimationTable = table;
            SetAnimation("DownIdle");
			
			IntHP = cintHPMax;
			// Registers the spider in the shared list before adding it to the world, so the static
			// scans see it from its first Tick.
			EnemySpiderReds.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}
	    
	    public EnemySpiderRed(Vector2 aVecPos, int aIntGeneratorNo = 0)
	    {
			// Converts the given centre point into the corner Position, e.g. (100,100) becomes
			// (68,68), whose centre Position + fltAtariR is (100,100) again.
			Position = new Vector2(aVecPos.X - fltAtariR , aVecPos.Y - fltAtariR);
			IntGeneratorNo = aIntGeneratorNo;
			EnemySpiderRedAddChild();
		    
			enemyAI = new EnemyAICore(16);
			enemyAI.EnemyAINotMov();
		}
		
	   /// <summary>
	   /// Stops the old action before the new one runs; CurrentAnimation is null only on the first
	   /// call from EnemySpiderRedAddChild.
	   /// </summary>
	   public void SetAnimation(string animation)
	   {
		   if(null != CurrentAnimation)
		   {
		   		Sprite.StopAction(AnimationTable[CurrentAnimation]);
		   }
		   CurrentAnimation = animation;
		   Sprite.RunAction(AnimationTable[animation]);
		   AnimationTable[animation].Reset();
	   }
		
		public override void Tick (float dt)
		{
			// While paused, the spider is only queued for drawing and all damage, AI and movement
			// are skipped.
			if (Game.Instance.FlgPause == true)
			{
				if (Visible == true)
				{
					Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
					if (objCamera.Center.X - 600.0f < Position.X
						&& objCamera.Center.X + 500.0f > Position.X
						&& objCamera.Center.Y - 400.0f < Position.Y
						&& objCamera.Center.Y + 300.0f > Position.Y )
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.SpiderRed,Position, Sprite.TileIndex2D, Sprite.FlipU);
					}
				}
				return;
			}
			
			// The bomb deals 10 damage on every tick while its timer runs and the player is within
			// range, e.g. 32 - 10 * 4 = -8 kills on the fourth tick; a spider that survives still
			// goes on to the bullet check this tick.
			if (	Game.Instance.Player.PlayerItem.IntBomb00Time > 0
				 && Game.Instance.Player.PlayerKyori(Position) < Item.IntBomb00Kyori )
			{
					new EffectBakuhatu(new Vector2(Position.X + fltAtariR , Position.Y + fltAtariR),6);
					IntHP -= 10;
					if (IntHP < 0)
					{
						// DropShotItem is tried only when DropItem drops nothing.
						if (DropItem.DropItemHoming(Position,15,50,60,110 , IntGeneratorNo) == false)
						{
							DropShotItem.DropItemHoming(Position,50,90,110,130,148,166);
						}
						
						Game.Instance.Player.LngScore += 25;
						// Two passes of sizes 5, 3 and 1 give six explosions at the centre.
						for (int ix = 0; ix < 2; ix++)
						{
							for (int intN = 5; intN > 0; intN -= 2)
							{
								new EffectBakuhatu(Position + new Vector2(fltAtariR,fltAtariR),intN);
							}
						}
						
						Die();
						// Leaving the list and returning at once keeps the dead spider out of the
						// static scans and out of this tick's draw.
						EnemySpiderReds.Remove(this);
						return;
					}
				
				// Switches to the damage animation unless one is still playing, so repeated hits
				// do not restart it before it reaches its default state.
				if (Anime.ISDamage(CurrentAnimation) == false
					 || AnimationTable[CurrentAnimation].IsDefault())
				{
					SetAnimation(Anime.DamageAnime(CurrentAnimation));
				}
			}
			
			// When a bullet hits, damage replaces the AI for this tick: no shot, no move and no
			// queue advance.
			if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR , Position.Y + fltAtariR)) == true)
			{
				IntHP -= 3;
				if (IntHP <0 )
				{
					if (DropItem.DropItemHoming(Position,20,60,75,125 , IntGeneratorNo) == false)
					{
						DropShotItem.DropItemHoming(Position,60,100,130,150,170,190);
					}
					Game.Instance.Player.LngScore += 50;
					for (int ix = 0; ix < 2; ix++)
					{
						for (int intN = 5; intN > 0; intN -= 2)
						{
							new EffectBakuhatu(Position + new Vector2(fltAtariR,fltAtariR),intN);
						}
					}
					
					Die();
					EnemySpiderReds.Remove(this);
					return;
				}
				else
				{
					if (Anime.ISDamage(CurrentAnimation) == false
						 || AnimationTable[CurrentAnimation].IsDefault())
					{
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			}
			else
			{
				// AI actions run only when no damage animation is playing, so a hit stuns the
				// spider until that animation ends.
				if (Anime.ISDamage(CurrentAnimation) == false
					 || AnimationTable[CurrentAnimation].IsDefault())
				{
					// Headings throughout use Sin for X and Cos for Y of this angle.
					float fltPlayerKaku = Game.Instance.Player.PlayerAtan2(Position);
					
					if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
					{
						// Three shots at speed 2.8: one along the bearing to the player and two at
						// plus and minus PI/8, which is 22.5 degrees.
						EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR , Position.Y + fltAtariR) , new Vector2(2.8f * FMath.Sin(fltPlayerKaku), 2.8f * FMath.Cos(fltPlayerKaku)) ,EnemyTama00.EnemyTama00Category.ItoMoto ,113 , 0 , 0);
						EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR , Position.Y + fltAtariR) , new Vector2(2.8f * FMath.Sin(- 0.125f * FMath.PI + fltPlayerKaku), 2.8f * FMath.Cos(- 0.125f * FMath.PI + fltPlayerKaku)) ,EnemyTama00.EnemyTama00Category.ItoMoto ,96 , 0 , 0);
						EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR , Position.Y + fltAtariR) , new Vector2(2.8f * FMath.Sin(0.125f * FMath.PI + fltPlayerKaku), 2.8f * FMath.Cos(0.125f * FMath.PI + fltPlayerKaku)) ,EnemyTama00.EnemyTama00Category.ItoMoto ,96 , 0 , 0);
				   		SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
					
					if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
					{
							// Approaches at 2 units per tick; the branches below retreat, or
							// sidestep at right angles to the bearing.
							Vector2 vecMov = new Vector2(FMath.Sin(fltPlayerKaku) * 2.0f, FMath.Cos(fltPlayerKaku) * 2.0f);
							Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
							string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
							
							if (strAnime != CurrentAnimation)
							{
								SetAnimation(strAnime);
							}
				   	}
				   	else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
					{
							Vector2 vecMov = new Vector2(FMath.Sin(fltPlayerKaku) * -2.0f, FMath.Cos(fltPlayerKaku) * -2.0f);
							Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
							string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
							
							if (strAnime != CurrentAnimation)
							{
								SetAnimation(strAnime);
							}
				   	}
				   	else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
					{
							Vector2 vecMov = new Vector2(FMath.Sin(fltPlayerKaku + 0.5f * FMath.PI) * -2.0f, FMath.Cos(fltPlayerKaku + 0.5f * FMath.PI) * -2.0f);
							Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
							string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
							
							if (strAnime != CurrentAnimation)
							{
								SetAnimation(strAnime);
							}
				   	}
				   	else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
					{
							Vector2 vecMov = new Vector2(FMath.Sin(fltPlayerKaku - 0.5f * FMath.PI) * -2.0f, FMath.Cos(fltPlayerKaku - 0.5f * FMath.PI) * -2.0f);
							Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
							string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
							
							if (strAnime != CurrentAnimation)
							{
								SetAnimation(strAnime);
							}
				   	}
				   	else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
					{
						//プレーヤーの方角を保存
						PPlayerR = fltPlayerKaku;
					}
					else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
					{
						// Charges along the stored bearing at 5.2 units; each axis is tried from
						// its full integer step down to 1 and takes the first offset Map.MapChk
						// accepts, e.g. X = 4.7 tries 4, 3, 2 and 1, and a component under 1 in
						// size gives no move on that axis.
						Vector2 vecMov = new Vector2(FMath.Sin(PPlayerR) * 2.6f * 2.0f, FMath.Cos(PPlayerR) * 2.6f * 2.0f);
						
						//XYの移動量を出して毎クロック総当たりで当り判定をしながら移動可能かを求める
						float fltPixelX = vecMov.X;
						float fltPixelY = vecMov.Y;
						
						//X方向当たり判定
						if (fltPixelX > 0.0f)//右方向
						{
							for (int intN = (int)fltPixelX; intN > 0; intN--)
							{
								if (Map.MapChk(RecAtari, new Vector2(Position.X + intN, Position.Y)) == true)
								{
									Position += new Vector2(intN , 0.0f);
									break;
								}
							}
						}
						else if (fltPixelX < 0.0f)//左方向
						{
							for (int intN = (int)fltPixelX; intN < 0; intN++)
							{
								if (Map.MapChk(RecAtari, new Vector2(Position.X + intN, Position.Y)) == true)
								{
									Position += new Vector2(intN , 0.0f);
									break;
								}
							}
						}
						
						//Y方向当たり判定
						if (fltPixelY > 0)//下方向
						{
							for (int intN = (int)fltPixelY; intN > 0; intN--)
							{
								if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + intN)) == true)
								{
									Position += new Vector2(0.0f , intN);
									break;
								}
							}
						}
						else if (fltPixelY < 0)//上方向
						{
							for (int intN = (int)fltPixelY; intN < 0; intN++)
							{
								if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + intN)) == true)
								{
									Position += new Vector2(0.0f , intN);
									break;
								}
							}
						}
						
						// The facing is chosen from the intended step vecMov, not from the distance
						// actually moved, so a blocked charge still faces its heading.
						string strAnime = Anime.MovAnime(CurrentAnimation,vecMov.X,vecMov.Y);
						
						if (strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
				   	}
				   	else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
					{
						// Picks a side at even odds and stores a heading at right angles to the
						// player's current bearing, for a later Tyokusin step to use.
						int intRand = Game.Instance.Random.Next(0,1000);
						
						if (intRand < 500)
						{
							//己から見たプレーヤーの方角を-90度
							PPlayerR = Game.Instance.Player.PlayerAtan2(Position) - 0.5f * FMath.PI;
						}
						else
						{
							//己から見たプレーヤーの方角を+90度
							PPlayerR = Game.Instance.Player.PlayerAtan2(Position) + 0.5f * FMath.PI;
						}
				   	}
				   	else
				   	{
				   		string strAnime = Anime.IdleAnime(CurrentAnimation);
				   		
						if (strAnime != CurrentAnimation)
						{
							SetAnimation(strAnime);
						}
				   	}
				}
				
				// An empty queue picks a new program: spread out when another spider is within
				// fltAtariR (32), otherwise one program when the player is farther than 250 and
				// another when closer.
				if (enemyAI.IsClear() == true)
				{
					// If no other spider is closer than 1000, this returns (0,0), which is no
					// neighbour.
					Vector2 vecSpiderRed = EnemySpiderRedJibunIgaide1banTikai(this);
					if ((vecSpiderRed.X != 0 || vecSpiderRed.Y != 0) && EnemySpiderRedKyori(vecSpiderRed) < fltAtariR * 1.0f)
					{
						enemyAI.EnemyAISeiton00();
					}
					else
					{
						if (Game.Instance.Player.PlayerKyori(Position) > 250.0f)
						{
							enemyAI.EnemyAITokusin01();
						}
						else
						{
							enemyAI.EnemyAIRenda04();
						}
					}
				}
				else
				{
					// With steps still queued, advances to the next one so that SctEnemyAI[0]
					// changes on the next tick.
					enemyAI.EnemyAIShift();
				}
			}
			
			if (Visible == true)
			{
				Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
				// Draw culling window around the camera centre, uneven on purpose: X from -600 to
				// +500 and Y from -400 to +300, matching the paused branch above.
				if (objCamera.Center.X - 600.0f < Position.X
					&& objCamera.Center.X + 500.0f > Position.X
					&& objCamera.Center.Y - 400.0f < Position.Y
					&& objCamera.Center.Y + 300.0f > Position.Y )
				{
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.SpiderRed,Position, Sprite.TileIndex2D, Sprite.FlipU);
				}
			}
		}
	}
}
