/*
 * A red ghost enemy. Each instance adds itself to a shared static linked list and to the game
 * world when it is built. Every frame, Tick only queues the sprite for batch drawing while the
 * game is paused. Otherwise it counts down a spawn wait, or takes bomb and player-shot damage,
 * fires three-shot volleys and moves by a small AI queue refilled from its distance to the player.
 * The static helpers walk the shared list for counts, the nearest ghost and hit tests.
 * EnemyGhostRedInit must run before the first ghost is built, because the constructor adds to the
 * list.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// ゴーストレッドのクラス
	/// </summary>
	public class EnemyGhostRed : GameEntity
	{
		/// <summary>
		/// 最大体力
		/// </summary>
		const int cintHPMax = 46;
		/// <summary>
		/// 体力
		/// </summary>
		public int IntHP;
		/// <summary>
		/// Shared list of live ghosts. It stays null until EnemyGhostRedInit runs, and a ghost
		/// removes itself when it dies in Tick.
		/// </summary>
		public static LinkedList<EnemyGhostRed> EnemyGhostReds
		{
			get;
			set;
		}
		/// <summary>
		/// 敵のゴーストレッドの総数を返す
		/// </summary>
		/// <returns>敵のゴーストレッドの総数</returns>
		public static int GhostRedMax()
		{
			// Counts by walking the list, so the result equals the list's Count.
			int max = 0;
			foreach(EnemyGhostRed objGhostRed in EnemyGhostReds){
				max++;
			}
			return max;
		}
		/// <summary>
		/// 敵のゴーストレッドの総数を返す
		/// </summary>
		/// <returns>敵のゴーストレッドの総数</returns>
		public static int GhostRedMax(int aintGenerator)
		{
			int max = 0;
			foreach(EnemyGhostRed objGhostRed in EnemyGhostReds){
				// Only ghosts created with the same generator number are counted.
				if((aintGenerator == objGhostRed.IntGeneratorNo)){
					max++;
				}
			}
			return max;
		}
		/// <summary>
		/// 指定位置に一番近いゴーストレッドを探す
		/// </summary>
		/// <param name="vecPos">プレイヤーの位置</param>
		/// <returns>一番近いゴーストレッドの位置</returns>
		public static Vector2 EnemyGhostRed1banTikai(Vector2 vecPos)
		{
			// The start value of 1000 also acts as a search radius: ghosts 1000 or farther away
			// are never picked, and (0,0) is returned if none is nearer. For example, with ghosts
			// at distances 300 and 1200, the first one's Position is returned.
			float fltMin = 1000.0f;
			Vector2 enemyPos = new Vector2(0, 0);
			if (EnemyGhostReds == null)
			{
				return enemyPos;
			}
			foreach (EnemyGhostRed objGhostRed in EnemyGhostReds)
			{
				float fltKyori = objGhostRed.EnemyGhostRedKyori(vecPos);
				if (fltKyori < fltMin)
				{
					fltMin = fltKyori;
					// This returns Position, the offset corner, not the centre, which is Position
					// plus fltAtariR on each axis.
					enemyPos = objGhostRed.Position;
				}
			}
			return enemyPos;
		}
		/// <summary>
		/// Stops at the first ghost whose circle (radius fltAtariR, around its centre) meets the
		/// given circle according to PlayerTama.TamaHantei. It then spawns a size-7 explosion at
		/// that centre and returns true; the ghost itself takes no damage here.
		/// </summary>
		public static Boolean EnemyGhostRedHantei(float fltHantei, Vector2 vecPosition)
		{
			foreach (EnemyGhostRed objGhostRed in EnemyGhostReds)
			{
				if (PlayerTama.TamaHantei(objGhostRed.fltAtariR, new Vector2(objGhostRed.Position.X + objGhostRed.fltAtariR, objGhostRed.Position.Y + objGhostRed.fltAtariR), fltHantei, vecPosition))
				{
					new EffectBakuhatu(new Vector2(objGhostRed.Position.X + objGhostRed.fltAtariR, objGhostRed.Position.Y + objGhostRed.fltAtariR), 7);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// When set, a kill also spawns an EnemyDeath at the ghost's centre.
		/// </summary>
		public Boolean FlgDeathChange;
		public SpriteTile Sprite 
		{
			get;
			set;
		}
		public Dictionary<string, Support.AnimationAction> AnimationTable
		{
			get;
			set;
		}
		public string CurrentAnimation
		{
			get;
			set;
		}
	/// <summary>
	/// AI operation queue, built with 8 in the constructor. Tick reads only entry 0 and refills or
	/// shifts the queue every active frame.
	/// </summary>
	public EnemyAICore enemyAI;
	/// <summary>
	/// Passed to DropItem on death and matched by GhostRedMax(int).
	/// </summary>
	public int IntGeneratorNo;
	/// <summary>
	/// Frames to wait before acting. The frame it equals 30 also plays an explosion burst.
	/// </summary>
	public int IntWaitTime;
	/// <summary>
	/// Hit radius. Position is stored as the centre minus this value, so every effect and hit test
	/// adds it back.
	/// </summary>
	public float fltAtariR = 32.0f;
			/// <summary>
		/// 球との距離を返す
		/// </summary>
		/// <returns>球との距離</returns>
		public float EnemyGhostRedKyori(Vector2 vecEntity)
		{
			// Measured from Position, the corner, not from the centre.
			Vector2 vecKyori = new Vector2(Position.X-vecEntity.X, Position.Y-vecEntity.Y);
			return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
		}
		/// <summary>
		/// ゴーストレッドを初期化する
		/// </summary>
		public static void EnemyGhostRedInit()
		{
			// The first call creates the list. Later calls take every listed ghost out of the
			// scene with Die and then empty the list.
			if(EnemyGhostReds == null){
				EnemyGhostReds = new LinkedList<EnemyGhostRed>();
			}else{
				foreach(EnemyGhostRed objGhostRed in EnemyGhostReds){
					objGhostRed.Die();
				}
				{
					int intListMax, intCnt;
					intListMax = EnemyGhostReds.Count;
					for(intCnt = 0; intCnt < intListMax; intCnt++){
						EnemyGhostReds.RemoveFirst();
					}
					EnemyGhostReds.Clear();
				}
			}
		}
		public void EnemyGhostRedAddChild()
		{
			// An 8 by 4 tile sheet. Keys are a direction plus a state (Idle, Walk, Attack,
			// Damage), and the Anime helpers convert CurrentAnimation between these names.
			Sprite = Support.TiledSpriteFromFile
				("/Application/assets/Ghost_Red00.png", 8, 4);
			var dictAnimationTable = new Dictionary<string, Support.AnimationAction>();
 			dictAnimationTable.Add("UpIdle",   new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
			dictAnimationTable.Add("UpWalk",   new Support.AnimationAction(Sprite, 25, 27, 1.0f/3.0f, 0, true, 0));
			dictAnimationTable.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
			dictAnimationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 2.0f/15.0f, 5, false, 24));
			dictAnimationTable.Add("DownIdle",   new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
			dictAnimationTable.Add("DownWalk",   new Support.AnimationAction(Sprite, 17, 19, 1.0f/3.0f, 0, true, 0));
			dictAnimationTable.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
			dictAnimationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 2.0f/15.0f, 5, false, 16));
			dictAnimationTable.Add("LeftIdle",   new Support.AnimationAction(Sprite,  8,  8, 0.5f, 1, false, 8));
			dictAnimationTable.Add("LeftWalk",   new Support.AnimationAction(Sprite,  9, 11, 1.0f/3.0f, 0, true, 0));
			dictAnimationTable.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
			dictAnimationTable.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, 2.0f/15.0f, 5, false, 8));
			dictAnimationTable.Add("RightIdle",  new Support.AnimationAction(Sprite,  0,  0, 0.5f, 1, false, 0));
			dictAnimationTable.Add("RightWalk",  new Support.AnimationAction(Sprite,  1,  3, 1.0f/3.0f, 0, true, 0));
			dictAnimationTable.Add("RightAttack",new Support.AnimationAction(Sprite,  3,  6, 0.25f, 1, false, 0));
			dictAnimationTable.Add("RightDamage",new Support.AnimationAction(Sprite,  5,  8, 2.0f/15.0f, 5, false, 0));
			AnimationTable = dictAnimationTable;
			// AnimationTable must be set before this. CurrentAnimation is still null here, so
			// nothing is stopped.
			SetAnimation("DownIdle");
			IntHP = cintHPMax;
			// Throws if EnemyGhostRedInit has not created the list yet.
			EnemyGhostReds.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="aVecPos">
		/// 位置
		/// </param>
		/// <param name="aIntGeneratorNo">
		/// ジェネレーターの配列番号
		/// </param>
		public EnemyGhostRed(Vector2 aVecPos, int aIntGeneratorNo = 0, int aIntWaitTime = 0, Boolean aFlgDeathChange = false)
		{
			// Turns the given point into the centre. For example, (100,100) gives Position
			// (68,68).
			Position = new Vector2(aVecPos.X-fltAtariR, aVecPos.Y-fltAtariR);
			IntGeneratorNo = aIntGeneratorNo;
			IntWaitTime = aIntWaitTime;
			FlgDeathChange = aFlgDeathChange;
			EnemyGhostRedAddChild();
			enemyAI = new EnemyAICore(8);
		}
		public Rectangle RecAtari = new Rectangle( 4, -4,56, 52);
		public void SetAnimation(string animation)
		{
			// Stops the running action before starting the new one, then Reset restarts the new
			// one from its beginning.
			if (CurrentAnimation != null)
			{
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}

			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable[animation]);
			AnimationTable[animation].Reset();
		}

		public override void Tick(float dt)
		{
			// While paused, no logic runs. The sprite is only queued when Position lies inside an
			// uneven window around the camera centre: X from -600 to +500 and Y from -400 to +300.
			if(Game.Instance.FlgPause){
				if(Visible){
					Camera2D cameraCurrent = (Camera2D) Director.Instance.CurrentScene.Camera;
					if((cameraCurrent.Center.X-600.0f < Position.X) && 
						(cameraCurrent.Center.X+500.0f > Position.X) && 
						(cameraCurrent.Center.Y-400.0f < Position.Y) && 
						(cameraCurrent.Center.Y+300.0f > Position.Y))
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.GhostRed, Position, Sprite.TileIndex2D, Sprite.FlipU);
					}
				}
				return;
			}
			// Each pass of the outer loop spawns explosions of sizes 5, 3 and 1, so six explosions
			// in all. Waits above 30 pass through this burst on the way down; waits below 30 count
			// down silently.
			if(IntWaitTime == 30){
				IntWaitTime--;
				for(int intLoop = 0; intLoop < 2; intLoop++){
					for (int intExplosion = 5; intExplosion > 0; intExplosion-=2)
					{
						new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), intExplosion);
					}
				}
			}else if(IntWaitTime > 0){
				IntWaitTime--;
			}else{
				// While a bomb is active and the player is within Item.IntBomb00Kyori, the ghost
				// loses 6 HP every frame. Death needs HP below zero, so starting from 46 it takes
				// 8 frames: 46 - 42 = 4, then -2.
				if ((0 < Game.Instance.Player.PlayerItem.IntBomb00Time) && (Game.Instance.Player.PlayerKyori(Position) < Item.IntBomb00Kyori))
				{
					new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 6);
					IntHP -= 6;
					if (IntHP < 0)
					{
						Game.Instance.Player.LngScore += 50;
						// If DropItem reports that nothing dropped, a shot item drop is tried
						// instead.
						if(!DropItem.DropItemHoming(Position, 30, 120, 140, 240, IntGeneratorNo)){
							DropShotItem.DropItemHoming(Position, 100, 200, 240, 260, 270, 280);
						}
						for(int intLoop = 0; intLoop < 2; intLoop++){
							for (int intExplosion = 5; intExplosion > 0; intExplosion-=2)
							{
								new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), intExplosion);
							}
						}
						if(FlgDeathChange){
							new EnemyDeath(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 99);
						}
						// Returning right after removal skips the rest of the frame, including the
						// draw queue.
						Die();
						EnemyGhostReds.Remove(this);
						return;
					}
					else
					{
						// Switches to the damage animation unless one is already playing and has
						// not returned to its default state.
						if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()){
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}
				}
				// This check still runs after a bomb hit that did not kill. A shot takes 3 HP, so
				// a fresh ghost dies on the 16th hit (46 - 45 = 1, then -2) and gives 100 points,
				// against 50 for a bomb kill.
				if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR)))
				{
					IntHP -= 3;
					if (IntHP < 0)
					{
						Game.Instance.Player.LngScore += 100;
						if(!DropItem.DropItemHoming(Position, 25, 110, 135, 235, IntGeneratorNo))
						{
							DropShotItem.DropItemHoming(Position, 110, 220, 255, 285, 300, 315);
						}
						for(int intLoop = 0; intLoop < 2; intLoop++){
							for (int intExplosion = 5; intExplosion > 0; intExplosion-=2)
							{
								new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), intExplosion);
							}
						}
						if(FlgDeathChange){
							new EnemyDeath(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 99);
						}
						Die();
						EnemyGhostReds.Remove(this);
						return;
					}
					else
					{
						if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()){
							SetAnimation(Anime.DamageAnime(CurrentAnimation));
						}
					}
				}else{
					// Attacks and moves only on frames without a shot hit, and only while no
					// damage animation is still running.
					if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()){
						float fltPlayerAtan2 = Game.Instance.Player.PlayerAtan2(Position);
						if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00){
							// Three bullets at speed 6 toward the player: one from the centre and
							// two offset 40 units to either side, perpendicular to the aim.
							EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR + 40.0f * FMath.Sin(fltPlayerAtan2+(FMath.PI / 2)), Position.Y + fltAtariR + 40.0f * FMath.Cos(fltPlayerAtan2+(FMath.PI / 2))), new Vector2(6.0f * FMath.Sin(fltPlayerAtan2), 6.0f * FMath.Cos(fltPlayerAtan2)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f);
							EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR + -40.0f * FMath.Sin(fltPlayerAtan2+(FMath.PI / 2)), Position.Y + fltAtariR + -40.0f * FMath.Cos(fltPlayerAtan2+(FMath.PI / 2))), new Vector2(6.0f * FMath.Sin(fltPlayerAtan2), 6.0f * FMath.Cos(fltPlayerAtan2)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f);
							EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(6.0f * FMath.Sin(fltPlayerAtan2), 6.0f * FMath.Cos(fltPlayerAtan2)), EnemyTama00.EnemyTama00Category.Normal00, 720, 0.0f);
							SetAnimation(Anime.AttackAnime(CurrentAnimation));
						}
						if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku){
							// Moves 2.8 × 2 = 5.6 units per frame toward the player. The next
							// branches use the opposite direction, then the two perpendiculars, to
							// circle the player.
							Vector2 vecJyouge = new Vector2((FMath.Sin(fltPlayerAtan2)*2.8f * 2.0f), (FMath.Cos(fltPlayerAtan2)*2.8f * 2.0f));
							Position = new Vector2(Position.X + vecJyouge.X,Position.Y + vecJyouge.Y);
							string next = Anime.MovAnime(CurrentAnimation, vecJyouge.X, vecJyouge.Y);
							if(next != CurrentAnimation){
								SetAnimation(next);
							}
						}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku){
							Vector2 vecJyouge = new Vector2((FMath.Sin(fltPlayerAtan2)*-2.8f * 2.0f), (FMath.Cos(fltPlayerAtan2)*-2.8f * 2.0f));
							Position = new Vector2(Position.X + vecJyouge.X,Position.Y + vecJyouge.Y);
							string next = Anime.MovAnime(CurrentAnimation, vecJyouge.X, vecJyouge.Y);
							if(next != CurrentAnimation){
								SetAnimation(next);
							}
						}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight){
							Vector2 vecJyouge = new Vector2((FMath.Sin(fltPlayerAtan2+(FMath.PI / 2))*-2.8f * 2.0f), (FMath.Cos(fltPlayerAtan2+(FMath.PI / 2))*-2.8f * 2.0f));
							Position = new Vector2(Position.X + vecJyouge.X,Position.Y + vecJyouge.Y);
							string next = Anime.MovAnime(CurrentAnimation, vecJyouge.X, vecJyouge.Y);
							if(next != CurrentAnimation){
								SetAnimation(next);
							}
						}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft){
							Vector2 vecJyouge = new Vector2((FMath.Sin(fltPlayerAtan2-(FMath.PI / 2))*-2.8f * 2.0f), (FMath.Cos(fltPlayerAtan2-(FMath.PI / 2))*-2.8f * 2.0f));
							Position = new Vector2(Position.X + vecJyouge.X,Position.Y + vecJyouge.Y);
							string next = Anime.MovAnime(CurrentAnimation, vecJyouge.X, vecJyouge.Y);
							if(next != CurrentAnimation){
								SetAnimation(next);
							}
						}else{
							// With no move operation, the ghost falls back to the idle animation
							// for its current direction.
							string next = Anime.IdleAnime(CurrentAnimation);
							if(next != CurrentAnimation){
								SetAnimation(next);
							}
						}
					}
					// An empty queue is refilled by integer distance. Beyond 1050 it stays still,
					// from 286 to 1050 it approaches, and below 110 it retreats. From 110 to 285
					// it strafes: right if the distance divides by 3, otherwise left (201 goes
					// right, 200 goes left).
					if(enemyAI.IsClear()){
						int intKyori = (int)Game.Instance.Player.PlayerKyori(Position);
						if(1050 < intKyori){
							enemyAI.EnemyAINotMov();
						}else if(285 < intKyori){
							enemyAI.EnemyAITikaduku00();
						}else if(110 > intKyori){
							enemyAI.EnemyAITounoku();
						}else{
							if (intKyori % 3 == 0)
							{
								enemyAI.EnemyAIPlayerRight();
							}
							else
							{
								enemyAI.EnemyAIPlayerLeft();
							}
						}
					}else{
						enemyAI.EnemyAIShift();
					}
				}
				// Same window test as in the paused branch, done after this frame's move.
				if(Visible){
					Camera2D cameraCurrent = (Camera2D) Director.Instance.CurrentScene.Camera;
					if((cameraCurrent.Center.X-600.0f < Position.X) && 
						(cameraCurrent.Center.X+500.0f > Position.X) && 
						(cameraCurrent.Center.Y-400.0f < Position.Y) && 
						(cameraCurrent.Center.Y+300.0f > Position.Y))
					{
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.GhostRed, Position, Sprite.TileIndex2D, Sprite.FlipU);
					}
				}
			}
		}
	}
}
