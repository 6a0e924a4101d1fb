/*
 * Enemy ghosts that wait, chase or circle the player and fire at them, lose hit points to player
 * shots and bombs, and drop items when destroyed. A static linked list holds every live ghost:
 * EnemyGhostInit must create it before any ghost is built, because the constructor adds each new
 * ghost to it, and Tick removes a ghost from it when it dies. Each frame Tick counts down the
 * spawn wait, applies damage, runs the AI step and registers the sprite for batch drawing when it
 * is near the camera.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;

using System.Collections.Generic;

namespace TowerAndShooting2
{
	public class EnemyGhost : GameEntity
	{
		/// <summary>
		/// Starting hit points: two player shots (5-3=2, then 2-3=-1) or one bomb frame (5-10=-5)
		/// take a ghost below zero.
		/// </summary>
		private const int cintHPMax = 5;
		//体力
		public int IntHP;
		
		//アニメション
		public SpriteTile Sprite {get; set;}
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		public string CurrentAnimation { get; set; }
		
		//当たり判定
		public float fltAtariR = 32.0f;
		public Rectangle RecAtari = new Rectangle(4.0f,-4.0f,56.0f,52.0f);
		
		//エネミーのＡＩ
		public enum AICategory {
			None,
			MovR,
			MovL,
		}
			
		public EnemyAICore enemyAI;
		/// <summary>
		/// Tag shared with GhostMax(int) and passed to DropItem.DropItemHoming when the ghost dies.
		/// </summary>
		public int IntGeneratorNo = 0;
		/// <summary>
		/// Spawn delay in frames: the value 30 triggers the spawn explosion, and any positive value
		/// freezes the ghost.
		/// </summary>
		public int IntWaitTime = 0;
		/// <summary>
		/// When set, a destroyed ghost spawns an EnemyGhostRed at its centre.
		/// </summary>
		public bool FlgRedChange = false;
		public AICategory AITyp = AICategory.None;
		//リストのsetget
		public static LinkedList<EnemyGhost> EnemyGhosts {get;set;}
		//現在の総数
		public static int GhostMax (){
			// Counts by walking the whole linked list.
			int intCnt = 0;
			foreach(var objGhost in EnemyGhosts){
				intCnt++;
			}
			return intCnt;
		}
		
		public static int GhostMax (int aintGenerator){
			// Counts only ghosts created with the given generator number.
			int intCnt = 0;
			foreach(var objGhost in EnemyGhosts){
				if(aintGenerator == objGhost.IntGeneratorNo){
					intCnt++;
				}
			}
			return intCnt;
		}
		
		public static Vector2 EnemyGhost1banTikai(Vector2 vecPos) {
			// Search starts at 1000, so a ghost 1000 or more units away is never chosen; with no
			// ghost closer than that, (0,0) is returned.
			float fltTikai = 1000.0f;
			Vector2 vecTikai = new Vector2(0.0f, 0.0f);
			float fltKyori;
			if (EnemyGhosts == null) {
				return vecTikai;
			}
			foreach (var enemy in EnemyGhosts) {
				fltKyori = enemy.EnemyGhostKyori(vecPos);
				if (fltKyori < fltTikai) {
					fltTikai = fltKyori;
					// Returns the top-left Position, not the centre used for hit tests.
					vecTikai =enemy.Position;
				}
			}
			return vecTikai;
		}
		
		public static bool EnemyGhostHantei(float fltHantei, Vector2 vecPosition) {
			foreach (var enemy in EnemyGhosts) {
				// Circle test against each ghost's centre; the first ghost hit gets an explosion
				// and stops the search, so at most one hit is reported per call.
				if (PlayerTama.TamaHantei(enemy.fltAtariR, new Vector2(enemy.Position.X + enemy.fltAtariR, enemy.Position.Y + enemy.fltAtariR), fltHantei, vecPosition)) {
					new EffectBakuhatu(
						new Vector2(enemy.Position.X + enemy.fltAtariR, enemy.Position.Y + enemy.fltAtariR), 
						7, 
						false,
						false
					);
					return true;
				}
			}
			return false;
		}
		
		public float EnemyGhostKyori(Vector2 vecEntity) {
			Vector2 vecKyori = new Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);
			return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
		}
		
		public static void EnemyGhostInit() {
			// First call only creates the list; later calls kill every listed ghost and empty the
			// list.
			if (EnemyGhosts == null) {
				EnemyGhosts = new LinkedList<EnemyGhost>();
				return;
			}
			foreach (var enemy in EnemyGhosts){
				enemy.Die();
			}
			// Removes exactly the count taken at loop start, so the list is empty before Clear
			// runs.
			for(int i = 0, n = EnemyGhosts.Count; i < n; i++) {
				EnemyGhosts.RemoveFirst();
			}
			EnemyGhosts.Clear();
		}
		
		public EnemyGhost(Vector2 aVecPos, int aIntGeneratorNo = 0, int aIntWaitTime = 0, bool aFlgRedChange = false, AICategory aAITyp = AICategory.None) {
			// Shifts the given point so it becomes the ghost's centre rather than its corner, for
			// example (100,100) gives Position (68,68).
			Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);//32
			IntGeneratorNo = aIntGeneratorNo;
			IntWaitTime = aIntWaitTime;
			FlgRedChange = aFlgRedChange;
			// Builds the sprite, sets hit points and adds the ghost to EnemyGhosts and the world,
			// so EnemyGhostInit must already have created the list.
			EnemyGhostAddChild();
			AITyp = aAITyp;
			enemyAI = new EnemyAICore(8);
			enemyAI.EnemyAINotMov();
		}
		
		public void EnemyGhostAddChild() {
			// The sheet is 8 by 4 tiles, with one row of eight per facing: right 0-7, left 8-15,
			// down 16-23, up 24-31.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Ghost00.png", 8, 4, 0);
			var animationTable = new Dictionary<string, Support.AnimationAction>();
			animationTable.Add("UpIdle",      new Support.AnimationAction(Sprite, 24, 24, 0.5f,     1, false, 24));
			animationTable.Add("UpWalk",      new Support.AnimationAction(Sprite, 25, 27, 1.0f/3.0f, 0, true,  0));
			animationTable.Add("UpAttack",    new Support.AnimationAction(Sprite, 27, 30, 0.25f,    1, false, 24));
			animationTable.Add("UpDamage",    new Support.AnimationAction(Sprite, 29, 32, 1.0f/7.5f, 5, false, 24));
			animationTable.Add("DownIdle",    new Support.AnimationAction(Sprite, 16, 16, 0.5f,     1, false, 16));
			animationTable.Add("DownWalk",    new Support.AnimationAction(Sprite, 17, 19, 1.0f/3.0f, 0, true,  0));
			animationTable.Add("DownAttack",  new Support.AnimationAction(Sprite, 19, 22, 0.25f,    1, false, 16));
			animationTable.Add("DownDamage",  new Support.AnimationAction(Sprite, 21, 24, 1.0f/7.5f, 5, false, 16));
			animationTable.Add("LeftIdle",    new Support.AnimationAction(Sprite, 8, 8,   0.5f,     1, false, 8));
			animationTable.Add("LeftWalk",    new Support.AnimationAction(Sprite, 9, 11,  1.0f/3.0f, 0, true,  0));
			animationTable.Add("LeftAttack",  new Support.AnimationAction(Sprite, 11, 14, 0.25f,    1, false, 8));
			animationTable.Add("LeftDamage",  new Support.AnimationAction(Sprite, 13, 16, 1.0f/7.5f, 5, false, 8));
			animationTable.Add("RightIdle",   new Support.AnimationAction(Sprite, 0, 0,   0.5f,     1, false, 0));
			animationTable.Add("RightWalk",   new Support.AnimationAction(Sprite, 1, 3,   1.0f/3.0f, 0, true,  0));
			animationTable.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6,   0.25f,    1, false, 0));
			animationTable.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8,   1.0f/7.5f, 5, false, 0));
			AnimationTable = animationTable;
			SetAnimation("DownIdle");
			IntHP=cintHPMax;
			// Added at the front, so list order runs from newest to oldest.
			EnemyGhosts.AddFirst(this);
			//　ワールドに追加
			Game.Instance.World.AddChild(this);
		}
		
		public void SetAnimation(string animation) {
	        // アニメーション切り替え
	        if (CurrentAnimation != null)
	            Sprite.StopAction(AnimationTable[CurrentAnimation]);
	        CurrentAnimation = animation;
	        Sprite.RunAction(AnimationTable[animation]);
	        // Reset restarts the action even when the same animation is set again.
	        AnimationTable[animation].Reset();
	    }
		
		public override void Tick(float dt) {
			// While paused the ghost does not move or take damage, but it still registers for
			// drawing so it stays on screen.
			if(Game.Instance.FlgPause){
				if(Visible == true){
					Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The draw window around the camera centre is uneven: 600 left, 500 right, 400
					// below and 300 above, measured to the top-left corner.
					if(cam.Center.X - 600 < Position.X && cam.Center.X + 500 > Position.X
						&& cam.Center.Y - 400 < Position.Y && cam.Center.Y + 300 > Position.Y){
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Ghost,Position,Sprite.TileIndex2D,Sprite.FlipU);
					}
				}
				return;
			}
			// A ghost spawned with IntWaitTime 30 shows three explosions (sizes 5, 3, 1) on its
			// first frame, then idles for 29 more; a larger start value counts down to 30 first.
			if(IntWaitTime == 30){
				IntWaitTime--;
				for(int k = 0; k < 1;k++){
					for(int i = 5; i > 0;i-=2){
						new EffectBakuhatu(
							new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 
							i, 
							false,
							false
						);
					}
				}
				return;
			}else if(IntWaitTime > 0){
				IntWaitTime--;
				return;
			}
			//プレーヤーのショット爆弾関係
			if(Game.Instance.Player.PlayerItem.IntBomb00Time > 0){
				if(Game.Instance.Player.PlayerKyori(Position) < Item.IntBomb00Kyori){
					new EffectBakuhatu(
						new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 
						6, 
						false,
						false
					);
					IntHP-=10;
					if(IntHP < 0){
						// Tries a DropItem first, and a shot item only if that returns false.
						if(DropItem.DropItemHoming(Position,10,40,45,100,IntGeneratorNo)){
						}else if(DropShotItem.DropItemHoming(Position,50,90,100,108,112,116)){
						}
						Game.Instance.Player.LngScore += 25;
						// Two passes of sizes 5, 3 and 1 give six explosion effects.
						for(int k = 0; k < 2;k++){
							for(int i = 5; i > 0;i-=2){
								new EffectBakuhatu(
									new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 
									i, 
									false,
									false
								);
							}
						}
						if(FlgRedChange){
							new EnemyGhostRed(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 99);
						}
						Die();
						// Removing the ghost from the list after Die keeps GhostMax and the
						// nearest-ghost search from counting it.
						EnemyGhosts.Remove(this);
						return;
					}
					// A damage animation restarts only when none is playing or the current one
					// reports IsDefault.
					if(Anime.ISDamage(CurrentAnimation) == false || AnimationTable[CurrentAnimation].IsDefault()){
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			}
			//プレーヤーのショットとの当たり判定
			if(PlayerTama.PlayerTamaHantei(fltAtariR,new Vector2(Position.X + fltAtariR,Position.Y + fltAtariR))){
				IntHP-=3;
				if(IntHP < 0){
					if(DropItem.DropItemHoming(Position,10,50,58,120,IntGeneratorNo)){
					}else if(DropShotItem.DropItemHoming(Position,60,100,115,125,131,137)){
					}
					Game.Instance.Player.LngScore += 50;
					for(int k = 0; k < 2;k++){
						for(int i = 5; i > 0;i-=2){
							new EffectBakuhatu(
								new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 
								i, 
								false,
								false
							);
						}
					}
					if(FlgRedChange){
						new EnemyGhostRed(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 99);
					}
					Die();
					EnemyGhosts.Remove(this);
					return;
				}else{
					if(Anime.ISDamage(CurrentAnimation) == false || AnimationTable[CurrentAnimation].IsDefault()){
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			}else{
				// Movement, attack and AI updates run only on frames when no shot hit, and only
				// once any damage animation has finished.
				if(Anime.ISDamage(CurrentAnimation) == false || AnimationTable[CurrentAnimation].IsDefault()){
					
					// Offsets are built as (Sin, Cos) of this angle, so the bullet moves at speed
					// 6 and the ghost at 4 (2×2) along that heading.
					float fltRadian = Game.Instance.Player.PlayerAtan2(Position);
					
					//攻撃
					if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00){
						EnemyTama00.EnemyTama00s.funcEnable(
							new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR) , 
							new Vector2(6.0f * FMath.Sin(fltRadian), 6.0f * FMath.Cos(fltRadian)),
							EnemyTama00.EnemyTama00Category.Normal00
						);
						SetAnimation(Anime.AttackAnime(CurrentAnimation));
					}
					//移動
					if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku){
						Vector2 vecMov = new Vector2(FMath.Sin(fltRadian) * 2.0f * 2.0f, FMath.Cos(fltRadian) * 2.0f * 2.0f);
						Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if (strAnime != CurrentAnimation) { SetAnimation(strAnime); } 
					}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku){
						Vector2 vecMov = new Vector2(FMath.Sin(fltRadian) * -2.0f * 2.0f, FMath.Cos(fltRadian) * -2.0f * 2.0f);
						Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if (strAnime != CurrentAnimation) { SetAnimation(strAnime); } 
					}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight){
						// Both strafes use the angle plus or minus 90 degrees, negated, so the
						// ghost moves sideways around the player.
						Vector2 vecMov = new Vector2(FMath.Sin(fltRadian + FMath.PI/2.0f) * -2.0f * 2.0f, FMath.Cos(fltRadian + FMath.PI/2.0f) * -2.0f * 2.0f);
							Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
							string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnime != CurrentAnimation) { SetAnimation(strAnime); } 
					}else if(enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft){
						Vector2 vecMov = new Vector2(FMath.Sin(fltRadian - FMath.PI/2.0f) * -2.0f * 2.0f, FMath.Cos(fltRadian - FMath.PI/2.0f) * -2.0f * 2.0f);
						Position = new Vector2(Position.X + vecMov.X,Position.Y + vecMov.Y);
						string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
						if (strAnime != CurrentAnimation) { SetAnimation(strAnime); } 
					}else{
						string strAnime = Anime.IdleAnime(CurrentAnimation);
						if (strAnime != CurrentAnimation) { SetAnimation(strAnime); } 
					}
				}
				//敵の動き用ＡＩ
				if(enemyAI.IsClear()){
					int intKyori = (int)Game.Instance.Player.PlayerKyori(Position);
					// Worked example for a distance of 300: a None ghost approaches (300 > 285),
					// while MovR or MovL ghosts strafe (60 ≤ 300 ≤ 340).
					if(intKyori > 800){
						enemyAI.EnemyAINotMov();
					}else if(intKyori > 285 && AITyp == AICategory.None 
						|| intKyori > 340 && AITyp == AICategory.MovL
						|| intKyori > 340 && AITyp == AICategory.MovR){
						if(AITyp == AICategory.None){
							enemyAI.EnemyAITikaduku();
						}else if(AITyp == AICategory.MovR || AITyp == AICategory.MovL){
							enemyAI.EnemyAITikaduku01();
						}
					}else if(intKyori < 110 && AITyp == AICategory.None
						|| intKyori < 60 && AITyp == AICategory.MovL
						|| intKyori < 60 && AITyp == AICategory.MovR){
						enemyAI.EnemyAITounoku();
					}else{
						if(AITyp == AICategory.None){
							// Strafe side for None ghosts depends on the truncated distance: 300
							// gives right (300 % 3 == 0), 301 gives left.
							if(intKyori % 3 == 0){
								enemyAI.EnemyAIPlayerRight();
							}else{
								enemyAI.EnemyAIPlayerLeft();
							}
						}else if(AITyp == AICategory.MovR){
							enemyAI.EnemyAIPlayerRight();
						}else if(AITyp == AICategory.MovL){
							enemyAI.EnemyAIPlayerLeft();
						}
					}
				}else{
					enemyAI.EnemyAIShift();
				}
			}
			
			// Registers for drawing with the same camera window as the paused path, after the
			// frame's movement.
			if(Visible == true){
				Camera2D cam = (Camera2D)Director.Instance.CurrentScene.Camera;
				if(cam.Center.X - 600 < Position.X && cam.Center.X + 500 > Position.X
					&& cam.Center.Y - 400 < Position.Y && cam.Center.Y + 300 > Position.Y){
					Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Ghost,Position,Sprite.TileIndex2D,Sprite.FlipU);
				}
			}
		}
		
	}
}
