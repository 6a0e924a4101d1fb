/*
 * Keeps every live tree enemy in one static linked list, which EnemyKillerTreeInit must create
 * before any enemy is constructed, because the constructor adds itself to it and the static
 * helpers walk it for counts, nearest-target lookups and hit tests. While Game.Instance.FlgPause
 * is set, Tick only registers the sprite with the shared enemy sprite batch. Otherwise it applies
 * bomb damage, then player-bullet damage, then AI-driven attack, movement and animation, and
 * registers the sprite last. A kill drops an item, spawns explosions, calls Die and unlinks the
 * enemy from the list. Movement goes through MovChk, which asks Map.MapChk about each whole-pixel
 * step.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

using Sce.PlayStation.HighLevel.GameEngine2D.Base;		// Camera2D

namespace TowerAndShooting2 {
	public class EnemyKillerTree: GameEntity {
		
		/// <summary>
		/// A kill needs IntHP below zero. Bullets at 3 go 24, 21 … 0, -3, so the ninth hit kills;
		/// the bomb's 10 per tick goes 24, 14, 4, -6, killing on the third tick.
		/// </summary>
		const int cintHPMax = 24;			// HP
		// Attribute
		public int  IntHP;							// 残り　体力
		
		// 関数
		#region 静的変数関数
		public static LinkedList<EnemyKillerTree> EnemyKillerTrees {get; set; }		// LinkedListリスト <EnemyKillerTree>リストの名前
		/// <summary>
		/// Counts by walking the list, so the result matches EnemyKillerTrees.Count. A foreach over
		/// a null list throws, so EnemyKillerTreeInit must have run first.
		/// </summary>
		public static int KillerTreeMax(){		// アイテムの数を出力
			int intI = 0;
			foreach(EnemyKillerTree enemykillertree in EnemyKillerTrees){
				intI += 1;
			}
			return intI;
		}
		// アイテムの数を出力
		public static int KillerTreeMax(int aintGenerator){
			int intI = 0;
			foreach(EnemyKillerTree enemykillertree in EnemyKillerTrees){
				if(aintGenerator== enemykillertree.IntGeneratorNo){
					intI += 1;
				}
			}
			return intI;
		}
		// *** 一番近い敵の関数
		public static Vector2 EnemyKillerTree1banTikai(Vector2 vecPos){
			// 変数 最初の戦車の座標
			float fltKyori = 1000;
			// The result stays (0,0) when the list is null or no tree is nearer than 1000.
			// Distances are measured from Position, the sprite's corner, not from its centre.
			Vector2 vecTarget = new Vector2(0f, 0f);
			// もし生きている間は
			if(EnemyKillerTrees ==null){
				return vecTarget;
			} else {
				foreach (EnemyKillerTree target in EnemyKillerTrees){
					float fltKyori2 = target.EnemyKillerTreeKyori(vecPos);
					// Strict less-than keeps the first of equally near trees; since the
					// constructor uses AddFirst, that is the most recently created one.
					if(fltKyori2 < fltKyori){
						fltKyori = fltKyori2;
						vecTarget = target.Position;
					}
				}
				return vecTarget;
			}
		}
		// 当たり判定の関数
		public static bool EnemyKillerTreeHantei(float fltHantei, Vector2 vecPosition){
			// Tests each tree's centre (Position plus fltAtariR) and radius against the given
			// radius and point via PlayerTama.TamaHantei. The first hit spawns a size-7 explosion
			// and returns at once, so later trees aren't tested and no HP is taken.
			foreach (EnemyKillerTree enemykillertree in EnemyKillerTrees){
				if (PlayerTama.TamaHantei (enemykillertree.fltAtariR, 
				                           new Vector2(enemykillertree.Position.X + enemykillertree.fltAtariR,
				            enemykillertree.Position.Y + enemykillertree.fltAtariR), fltHantei, vecPosition)) {
					new EffectBakuhatu(new Vector2(enemykillertree.Position.X + enemykillertree.fltAtariR,
					                               enemykillertree.Position.Y + enemykillertree.fltAtariR), 7, false, false);//エフェクトの生成
					return true;
				}
			}
			return false;
		}
		
		public static void EnemyKillerTreeInit(){
			if(EnemyKillerTrees == null){
				EnemyKillerTrees = new LinkedList<EnemyKillerTree>();
			} else {
				// Die runs for every tree during the enumeration, and removal comes only after the
				// loop, because changing a LinkedList during foreach throws
				// InvalidOperationException.
				foreach(EnemyKillerTree killertree in EnemyKillerTrees){
					killertree.Die( null, 0f );
				}
				int intCount = EnemyKillerTrees.Count;
				for(int intI = 0; intI < intCount; intI++){
					EnemyKillerTrees.RemoveFirst();
				}
				EnemyKillerTrees.Clear();
			}
		}
		#endregion
		// *** 機能プロパティ
		public SpriteTile Sprite {get; set; }
		public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
		// Sprite用
		public string CurrentAnimation { get; set; }
		// Sprite用
		public float fltAtariR = 32f;
		/// <summary>
		/// (64-56)/2 is 4, so the collision box spans x 4 to 60 and y -4 to 48 relative to
		/// Position; MovChk hands it to Map.MapChk for each trial step.
		/// </summary>
		public Rectangle RecAtari = new Rectangle((64-56)/2 ,-4, 56, 52);

		/// <summary>
		/// Plain Euclidean distance from the corner Position: a tree at (3,4) and a point at (0,0)
		/// give 5.
		/// </summary>
		public float EnemyKillerTreeKyori(Vector2 vecEntity){
			Vector2 vecKyori = new Vector2(this.Position.X - vecEntity.X, this.Position.Y - vecEntity.Y);
			return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
		}
		
		//コンストラクター
		public EnemyKillerTree(Vector2 aVecPos, int aIntGeneratorNo = 0) {
			// fltAtariR's field initializer has already run, so it is 32 here. Shifting by it
			// makes aVecPos the centre that the hit tests rebuild as Position plus fltAtariR; for
			// example, (100,100) gives Position (68,68).
			this.Position = new Vector2(aVecPos.X - fltAtariR , aVecPos.Y - fltAtariR);
			IntGeneratorNo = aIntGeneratorNo;
			// Registers the enemy in the static list and in the world, so EnemyKillerTrees must
			// already exist.
			this.EnemyKillerTreeAddChild();
			this.enemyAI = new EnemyAICore(8);
		}
		#region 敵の行動開始
		public EnemyAICore enemyAI;
		public int IntGeneratorNo;
		#endregion
		#region Spriteの描画
		/// <summary>
		/// Each facing uses its own block of eight tile indices: right from 0, left from 8, down
		/// from 16 and up from 24. Idle, walk, attack and damage use the same offsets inside each
		/// block, and damage runs at (1/15)*2, about 0.133.
		/// </summary>
		public void EnemyKillerTreeAddChild() {
			//クラス
			// アニメーション向けの瞬き
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Inosisi06.png", 8, 4);
			// まばたきアニメーション
			var animationTable = new Dictionary<string, Support.AnimationAction>();
			// 上行動アニメ
			animationTable.Add ("UpIdle",   new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false,24));		// 上:指定しない
			animationTable.Add ("UpWalk",   new Support.AnimationAction(Sprite, 25, 27, 0.25f, 0, true, 0));		// 上:動き
			animationTable.Add ("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f,1, false,24));		// 上：攻撃
			animationTable.Add ("UpDamage", new Support.AnimationAction(Sprite, 29, 32, (1/15.0f)*2, 5, false,24));		// 上：ダメージ
			// 下行動アニメ
			animationTable.Add ("DownIdle",   new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false,16));		// 下:指定しない
			animationTable.Add ("DownWalk",   new Support.AnimationAction(Sprite, 17, 19, 0.25f, 0, true, 0));		// 下:動き
			animationTable.Add ("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f,1, false,16));		// 下：攻撃
			animationTable.Add ("DownDamage", new Support.AnimationAction(Sprite, 21, 24, (1/15.0f)*2, 5, false,16));		// 下：ダメージ
			// 左行動アニメ
			animationTable.Add ("LeftIdle",   new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));		// 左:指定しない
			animationTable.Add ("LeftWalk",   new Support.AnimationAction(Sprite, 9, 11, 0.25f, 0, true, 0));		// 左:動き
			animationTable.Add ("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f,1, false, 8));		// 左：攻撃
			animationTable.Add ("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, (1/15.0f)*2, 5, false, 8));		// 左：ダメージ
			// 右行動アニメ
			animationTable.Add ("RightIdle",   new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false,0));		// 右:指定しない
			animationTable.Add ("RightWalk",   new Support.AnimationAction(Sprite, 1, 3, 0.25f, 0, true, 0));		// 右:動き
			animationTable.Add ("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f,1, false, 0));		// 右：攻撃
			animationTable.Add ("RightDamage", new Support.AnimationAction(Sprite, 5, 8,(1/15.0f)*2, 5, false, 0));		// 右：ダメージ
			AnimationTable = animationTable;
			// AnimationTable must be assigned before this call because SetAnimation indexes it by
			// name.
			SetAnimation ("DownIdle");
			
			this.IntHP = cintHPMax;
			 EnemyKillerTrees.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}
		#endregion
		
		#region  アニメーション関数
		/// <summary>
		/// Stops the running action before starting the next, so only one runs on the sprite.
		/// Calling it with the current name restarts that animation, and an unknown name throws
		/// KeyNotFoundException from the dictionary.
		/// </summary>
		public void SetAnimation(string animation) {
			if (CurrentAnimation != null){
				Sprite.StopAction(AnimationTable[CurrentAnimation]);
			}
			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable[animation]);
			AnimationTable[animation].Reset();
		}
		#endregion

		#region ゲームエンティティの[ Game Entity ]
		
		public override void Tick(float dt) {
			
			// While this flag is set, only the draw registration happens: no damage, AI or
			// movement.
			if(Game.Instance.FlgPause){
				
				if (Visible == true) {
					
					// *** 画面に表示していたら
					Camera2D Cam = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The window is asymmetric around the camera centre and is tested against the
					// corner Position. A centre of (1000,1000) accepts X in (400,1500) and Y in
					// (600,1300), with the edges excluded.
					if(Cam.Center.X - 600 < this.Position.X && Cam.Center.X + 500 > this.Position.X &&
					   Cam.Center.Y - 400 < this.Position.Y && Cam.Center.Y + 300 > this.Position.Y){
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.KillerTree, Position, Sprite.TileIndex2D,Sprite.FlipU);
					}
				}
			} else {
				// アイテムシールドの当たり判定
				if((Game.Instance.Player.PlayerItem.IntBomb00Time ) > 0){
					if ( Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori ) {
						// アイテムの当たり判定
						new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 6, false, false);//エフェクトの生成
						this.IntHP -= 10;
						if (this.IntHP < 0) {
							Game.Instance.Player.LngScore += 50;
							// DropShotItem is tried only when DropItem.DropItemHoming returns
							// false.
							if (!DropItem.DropItemHoming(this.Position, 20, /*体力50%*/ 90, 110, 170, IntGeneratorNo) ) {
								DropShotItem.DropItemHoming(this.Position, 60,/*空打ち増加*/120 , 150, /*シールド*/160, 168, 175);
							}
							// The outer loop runs twice and intK takes 5, 3 and 1, giving six
							// explosions sized 5, 3, 1, 5, 3, 1 at the centre.
							for(int intI = 0; intI < 2; intI++){
								for(int intK = 5; intK > 0; intK -= 2){
									new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intK, false, false);//エフェクトの生成
								}
							}
							this.Die( null, 0f );
							EnemyKillerTrees.Remove(this);
							// Returning skips movement, AI and the draw registration for the
							// removed enemy.
							return;
						}
						#region アニメーションとエフェクト
						// Switches to the damage variant of the current facing unless a damage
						// animation is already running and its action's IsDefault() is false, so
						// repeated hits don't restart an unfinished damage animation.
						if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()) {
							SetAnimation (Anime.DamageAnime(CurrentAnimation));
						}
						#endregion
					}
				}
				// プレイヤーの弾に当たったかどうか
				if(PlayerTama.PlayerTamaHantei (fltAtariR,new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR))){
					// A bullet kill scores 100, twice a bomb kill. Any tick with a hit skips
					// attack, movement and the AI update entirely.
					this.IntHP -= 3;
					if (this.IntHP < 0) {
						if (!DropItem.DropItemHoming(this.Position, 25, /*体力50%*/ 100, 130, 200, IntGeneratorNo) ) {
							DropShotItem.DropItemHoming(this.Position, 70,/*空打ち増加*/140 , 170, /*シールド*/185, 195, 205);
						}
						Game.Instance.Player.LngScore += 100;
						for(int intI = 0; intI < 2; intI++){
							for(int intK = 5; intK > 0; intK -= 2){
								new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intK, false, false);//エフェクトの生成
							}
						}
						this.Die( null, 0f );
						EnemyKillerTrees.Remove(this);
						return;
					} else {
						#region アニメーションとエフェクト
						if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()) {
							SetAnimation (Anime.DamageAnime(CurrentAnimation));
						}
						#endregion
					}
				} else {
					// どこまでアニメションを再生したか[-1.0 / 1.0]
					if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()) {
						#region 描画・アニメーションを切り替える [ 37..6 / 43..0 / 53..0]
						// The angle is used as sin for X and cos for Y. Scaling by -2.8 moves away
						// from the player, and adding ±PI / 2 moves sideways around the player.
						var R = Game.Instance.Player.PlayerAtan2(Position);
						#region 攻撃
						// 	攻撃
						if(enemyAI.SctEnemyAI[0].OpeAttack==EnemyAICore.OperationTypeAttack.Attack00){
							// 弾を左回転で飛ばす
							EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X + fltAtariR + 32 , this.Position.Y + fltAtariR),new Vector2(3.0f * (FMath.Sin(R)),3.0f * (FMath.Cos(R))), 
							                                    EnemyTama00.EnemyTama00Category.Kaiten00, 150, 0f, 0);
							// 攻撃のアニメ
							this.SetAnimation(Anime.AttackAnime(CurrentAnimation));
						 }
						#endregion
						#region 移動
						// 移動
						if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerNiTikaduku){
							
							// MovChk truncates the 2.8 step on each axis. With sin R 0.6 and cos R
							// 0.8, the request (1.68, 2.24) moves at most 1 and 2 pixels.
							Vector2 vecMov = new Vector2(FMath.Sin(R) * 2.8f, FMath.Cos(R) * 2.8f);
							MovChk(vecMov.X, vecMov.Y);
							// プレイヤー向きアニメの始み
							String strAnimation = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
						} else  if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerKaraTounoku){
							// Negating the scale reverses the heading, taking the tree straight
							// away from the player.
							Vector2 vecMov = new Vector2(FMath.Sin(R) * -2.8f, FMath.Cos(R) * -2.8f);
							MovChk(vecMov.X, vecMov.Y);
							// プレイヤー向きアニメの始み
							String strAnimation = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
							
						} else  if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerRight){
							// Rotating R by a quarter turn and negating gives a sideways step
							// around the player; PlayerLeft uses the opposite quarter turn for the
							// other side.
							Vector2 vecMov = new Vector2(FMath.Sin(R + FMath.PI / 2) * -2.8f, FMath.Cos(R + FMath.PI / 2) * -2.8f);
							MovChk(vecMov.X, vecMov.Y);
							// プレイヤー向きアニメの始み
							String strAnimation = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
							
						} else  if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.PlayerLeft){
							Vector2 vecMov = new Vector2(FMath.Sin(R - FMath.PI / 2) * -2.8f, FMath.Cos(R - FMath.PI / 2) * -2.8f);
							MovChk(vecMov.X,vecMov.Y);
							// プレイヤー向きアニメの始み
							String strAnimation = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
						} else  if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.playerR){
							
						} else  if(enemyAI.SctEnemyAI[0].OpeMov==EnemyAICore.OperationTypeMov.Tyokusin){
							// At speed 1 each part is usually below 1, which MovChk would drop, so
							// each part is rounded to a whole pixel first.
							Vector2 vecMov = new Vector2(FMath.Sin(R) * 1f, FMath.Cos(R) * 1f);
							// For example, sin R 0.6 and cos R 0.8 round to 1 and 1. Math.Round
							// rounds halves to even, so exactly 0.5 becomes 0 and that axis
							// doesn't move. The animation below still uses the unrounded vector.
							float movx = (float)System.Math.Round(vecMov.X);
							float movy = (float)System.Math.Round(vecMov.Y);
							MovChk(movx,movy);
							// プレイヤー向きアニメの始み
							String strAnimation = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
						} else {
							#region デフォルト
							String strAnimation = Anime.IdleAnime(CurrentAnimation);
							if (strAnimation != CurrentAnimation) {	// もし、アニメーションを更新したら更新内
								SetAnimation (strAnimation);
							}
							#endregion
						}
						#endregion
						#endregion
					} else {
						// ダメージアニメの場合はアニメ時間待つ。
					}
					// 攻撃するかどうかの時間checkx
					#region AI
					if(enemyAI.IsClear()){
						// Runs on every tick without a bullet hit, even while a damage animation
						// plays. A new plan is chosen only once the current one is clear: beyond
						// 1200 gives EnemyAINotMov00 and under 300 gives EnemyAIPlayerLeft00.
						// Otherwise the parity of the truncated distance decides; for example,
						// 750.6 becomes 750, which is even, so EnemyAIHitAndAwai is chosen.
						int intKyori = (int) Game.Instance.Player.PlayerKyori(this.Position);
						if(intKyori > 1200){
							enemyAI.EnemyAINotMov00();
						}else if(intKyori < 300){
							enemyAI.EnemyAIPlayerLeft00();
						}else if (intKyori%2  == 0) {
							enemyAI.EnemyAIHitAndAwai();
						} else {
							enemyAI.EnemyAIHitAndAwai00();
						}
					} else {
						// AIがクリアではない場合実行
						enemyAI.EnemyAIShift();
					}
					#endregion
				}
				// Registration happens after movement, so the window test and the draw use this
				// tick's new Position.
				if (Visible == true) {
					
					// *** 画面に表示していたら
					Camera2D Cam = (Camera2D)Director.Instance.CurrentScene.Camera;
					if(Cam.Center.X - 600 < this.Position.X && Cam.Center.X + 500 > this.Position.X &&
					   Cam.Center.Y - 400 < this.Position.Y && Cam.Center.Y + 300 > this.Position.Y){
						
						Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.KillerTree, Position, Sprite.TileIndex2D,Sprite.FlipU);
					}
				}

			}
		}
		#endregion

		#region マップ衝突チェック
		/// <summary>
		/// Each axis is handled on its own, X before Y, so the Y trial uses the Position already
		/// moved in X. Only the whole part of each request counts: anything between -1 and 1 casts
		/// to 0 and no loop runs.
		/// </summary>
		private void MovChk(float fltMovX , float fltMovY  ) {
			//push the character with some extra velocity to ensure a touch
			if ( fltMovX > 0.0f ) {	// 右
				// Tries the largest whole step first and shrinks toward 1, applying the first
				// offset Map.MapChk returns true for. For example, 2.8 tries +2 then +1, and if
				// neither is accepted the tree stays put on that axis.
				for (int intSIyouX = (int)fltMovX; intSIyouX > 0 ;intSIyouX--) {
					if(Map.MapChk(RecAtari,new Vector2(Position.X + intSIyouX, Position.Y))){
						//push the character with some extra velocity to ensure a touch
					    Position = Position + new Vector2((float)intSIyouX, 0f);
					    break;
					}
				}
			} else if ( fltMovX < 0.0f ) {	// 左
				for (int intSIyouX = (int)fltMovX; intSIyouX < 0 ;intSIyouX++) {
					if(Map.MapChk(RecAtari,new Vector2(Position.X + intSIyouX, Position.Y))){
						//push the character with some extra velocity to ensure a touch
						Position = Position + new Vector2((float)intSIyouX, 0f);
						break;
					}
				}
			}
			// The Y axis follows the same largest-first search, testing from the X position just
			// applied.
			if ( fltMovY > 0.0f ) {	// 下
				for (int intSIyouY = (int)fltMovY; intSIyouY > 0 ;intSIyouY--) {
					if(Map.MapChk(RecAtari,new Vector2(Position.X, Position.Y + intSIyouY))){
						//push the character with some extra velocity to ensure a touch
					    Position = Position + new Vector2(0f, (float)intSIyouY);
					    break;
					}
				}
			} else if ( fltMovY < 0.0f ) {	// 上
				for (int intSIyouY = (int)fltMovY; intSIyouY < 0 ;intSIyouY++) {
					if(Map.MapChk(RecAtari,new Vector2(Position.X, Position.Y + intSIyouY))){
						//push the character with some extra velocity to ensure a touch
						Position = Position + new Vector2(0f, (float)intSIyouY);
						break;
					}
				}
			}

		}
		#endregion
	}
}
