/*
 * An enemy blob that joins a shared static list and the game world when it is constructed, then
 * acts once per frame in Tick. When the game is paused it is only drawn. Otherwise it takes bomb
 * and player-bullet damage, runs one step of its EnemyAICore pattern (firing, moving and switching
 * animations), and is drawn through the enemy sprite batch when it is near the camera. On death it
 * spawns small blobs, explosion effects, item drops and score, then leaves the list.
 * EnemyAmebaInit must run before the first construction, because the constructor adds to
 * EnemyAmebas.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	// エネミークラス
	public class EnemyAmeba : GameEntity
	{
		//===== 設定値
		private const int cintHPMax = 20;	// HPの最大値
		/// <summary>
		/// Radius for hit tests and the offset between Position and the centre: Position is the
		/// top-left corner, and Position + (fltAtariR, fltAtariR) is the centre used for hits,
		/// effects and bullets.
		/// </summary>
		public float fltAtariR = 28;

		// 再生中のスプライトアニメーション
		public SpriteTile Sprite
		{
			get;
			set;
		}
	
		// アニメーション
		public Dictionary<string, Support.AnimationAction>AnimationTable
		{
			get;
			set;
		}

		// 現在のアニメーション名
		public string CurrentAnimation
		{
			get;
			set;
		}

		//===== 静的メンバー
		// エネミー情報のリスト
		public static LinkedList<EnemyAmeba> EnemyAmebas
		{
			// Shared by all instances. It stays null until EnemyAmebaInit runs, and the static
			// helpers below, except EnemyAmeba1banTikai, iterate it without a null check.
			get;
			set;
		}
		// アメーバ残数
		public static int AmebaMax() {
			// Counts by walking the list, so the result equals EnemyAmebas.Count.
			int intCount = 0;
			foreach(var objEnemy in EnemyAmebas) {
				intCount++;
			}
			return(intCount);
		}

		// アメーバ残数（指定のジェネレータのみ）
		public static int AmebaMax(int aintGenerator) {
			int intCount = 0;
			foreach(var objEnemy in EnemyAmebas) {
				if(aintGenerator == objEnemy.IntGeneratorNo) {
					intCount++;
				}
			}
			return(intCount);
		}

		// 指定の位置から一番近いアメーバの位置
		public static Vector2 EnemyAmeba1banTikai(Vector2 vecPos) {
			var entEnemy = EnemyAmebas;
		
			float fltKyori;
			// Only blobs closer than 1000 can win. The result stays (0,0) when the list is null,
			// empty or has no blob within 1000, so callers treat (0,0) as "none found".
			float fltKyoriMin = 1000;
			Vector2 vecPosMin = new Vector2(0,0);
			if(null == entEnemy) {
				return(vecPosMin);
			}

			foreach(var objEnemy in entEnemy) {
				fltKyori = objEnemy.EnemyAmebaKyori(vecPos);
				if(fltKyori < fltKyoriMin) {
					fltKyoriMin = fltKyori;
					vecPosMin = objEnemy.Position;
				}
			}
			return(vecPosMin);
		}
		// 指定のアメーバ以外で一番近いアメーバの位置
		public static Vector2 EnemyAmebaJibunIgaide1banTikai(EnemyAmeba objAmeba) {
			float fltKyori;
			float fltKyoriMin = 1000;
			Vector2 vecPosMin = new Vector2(0,0);

			foreach(var objEnemy in EnemyAmebas) {
				fltKyori = objEnemy.EnemyAmebaKyori(objAmeba.Position);
				// The search skips the given blob itself. Both distances are measured between
				// top-left Positions, which equals the centre distance when both blobs have the
				// same fltAtariR.
				if(fltKyori < fltKyoriMin && objEnemy != objAmeba) {
					fltKyoriMin = fltKyori;
					vecPosMin = objEnemy.Position;
				}
			}
			return(vecPosMin);
		}

		// アメーバとの当たり判定
		public static bool EnemyAmebaHantei(float fltHantei, Vector2 vecPosition) {
		
			foreach(var objEnemy in EnemyAmebas) {
				// Tests each blob's centre and radius against the caller's point and radius. The
				// first blob that hits gets an explosion at its centre and ends the search, so one
				// call reports at most one blob.
				if(PlayerTama.TamaHantei(
					objEnemy.fltAtariR
					, new Vector2 (objEnemy.Position.X + objEnemy.fltAtariR, objEnemy.Position.Y + objEnemy.fltAtariR)
					, fltHantei
					, vecPosition
				)) {
					new EffectBakuhatu(new Vector2(objEnemy.Position.X + objEnemy.fltAtariR , objEnemy.Position.Y + objEnemy.fltAtariR), 7, false);
					return(true);
				}
			}
			return(false);
		}

		// アメーバリストの初期化
		public static void EnemyAmebaInit() {

			// The first call creates the list. Later calls make every listed blob Die and then
			// empty the list.
			if(null == EnemyAmebas) {
				EnemyAmebas = new LinkedList<EnemyAmeba>();
			} else {
				foreach(var objEnemy in EnemyAmebas) {
					objEnemy.Die ();
				}

				for(int intCount = EnemyAmebas.Count, intCountex = 0; intCountex < intCount; intCountex++) {
					EnemyAmebas.RemoveFirst(); // Expl 要素が残るので、消す必要がある
				}
				EnemyAmebas.Clear();
			}
		}

		// アニメーションの再生
		public void SetAnimation(string animation) {
			// CurrentAnimation is null only before the first call, so the previous action is
			// stopped only when there is one. An unknown name throws KeyNotFoundException from the
			// dictionary.
			if (CurrentAnimation != null) {
				Sprite.StopAction(AnimationTable [CurrentAnimation]);
			}
			CurrentAnimation = animation;
			Sprite.RunAction(AnimationTable [animation]);
			// Reset after RunAction restarts the new animation from its first frame, even when the
			// same name is set again.
			AnimationTable [animation].Reset ();
		}

		// 敵の残機
		public int IntHP;

		// プレイヤーとの距離
		public float PPlayerR;

		// エネミーのAI
		public EnemyAICore enemyAI;

		// ジェネレータ属性
		public int	IntGeneratorNo;

		// 当たり判定範囲
		public Rectangle RecAtari = new Rectangle(30, 26, 8, 8);

		// エネミーの距離計算
		public float EnemyAmebaKyori(Vector2 vecEntity) {
			// Plain Euclidean distance from Position to the given point; for example, an offset of
			// (3,4) gives 5.
			var vecKyori = new Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);
			return(FMath.Sqrt(vecKyori.X*vecKyori.X+vecKyori.Y*vecKyori.Y));
		}
		// エネミーメンバーを追加
		public void EnemyAmebaAddChild() {
			// The sheet is cut into 8×4 tiles. The table below uses tiles 0–7 for right, 8–15 for
			// left, 16–23 for down and 24–31 for up.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/ameba02.png", 8, 4, 0);

			// エネミーのアニメーション定義
			var dicAnimationTable = new Dictionary<string,Support.AnimationAction>();
			// キャラクターの上向き
			dicAnimationTable.Add("UpIdle",new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1,false, 24));
			dicAnimationTable.Add("UpWalk",new Support.AnimationAction(Sprite, 25, 27, 0.25f, 0,true, 0));
			dicAnimationTable.Add("UpAttack",new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1,false, 24));
			dicAnimationTable.Add("UpDamage",new Support.AnimationAction(Sprite, 29, 32, 0.133333334f, 5,false, 24));

			// キャラクターの下向き
			dicAnimationTable.Add("DownIdle",new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1,false, 16));
			dicAnimationTable.Add("DownWalk",new Support.AnimationAction(Sprite, 17, 19, 0.25f, 0,true, 0));
			dicAnimationTable.Add("DownAttack",new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1,false, 16));
			dicAnimationTable.Add("DownDamage",new Support.AnimationAction(Sprite, 21, 24, 0.133333334f, 5,false, 16));

			// キャラクターの左向き
			dicAnimationTable.Add("LeftIdle",new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1,false, 8));
			dicAnimationTable.Add("LeftWalk",new Support.AnimationAction(Sprite, 9, 11, 0.25f, 0,true, 0));
			dicAnimationTable.Add("LeftAttack",new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1,false, 8));
			dicAnimationTable.Add("LeftDamage",new Support.AnimationAction(Sprite, 13, 16, 0.133333334f, 5,false, 8));

			// キャラクターの右向き
			dicAnimationTable.Add("RightIdle",new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1,false, 0));
			dicAnimationTable.Add("RightWalk",new Support.AnimationAction(Sprite, 1, 3, 0.25f, 0,true, 0));
			dicAnimationTable.Add("RightAttack",new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1,false, 0));
			dicAnimationTable.Add("RightDamage",new Support.AnimationAction(Sprite, 5, 8, 0.133333334f, 5,false, 0));

			// アニメーションのセット
			AnimationTable = dicAnimationTable;
			// Must come after AnimationTable is assigned, because SetAnimation looks the name up
			// there.
			SetAnimation("DownIdle");

			// 敵のHPを設定
			IntHP = cintHPMax;

			// AddFirst fails if EnemyAmebaInit has not created the list yet.
			EnemyAmebas.AddFirst(this);
			Game.Instance.World.AddChild(this);
		}

		// コンストラクタ
		public EnemyAmeba(Vector2 aVecPos, int aIntGeneratorNo = 0) : base()
		{
			// 中心位置を保持
			Position = (new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR));
			IntGeneratorNo = aIntGeneratorNo;
			// The blob is already in the list and in the world before enemyAI is assigned on the
			// next lines.
			EnemyAmebaAddChild();

			// AI系
			enemyAI = new EnemyAICore(8);
			// Every blob starts on the EnemyAINotMov pattern; a different pattern is chosen in
			// Tick once enemyAI.IsClear() reports true.
			enemyAI.EnemyAINotMov();
		}

		// 移動量
		private void PositionMove(float fltMovX, float fltMovY) {
			// Each axis first tries the whole truncated step and shrinks it by 1 toward zero until
			// Map.MapChk accepts RecAtari at that offset. For example, 3.7 tries 3, then 2, then
			// 1. A move smaller than 1 is truncated to 0 and does nothing. X is applied before Y,
			// so the Y check uses the updated X.
			if(0 < fltMovX) {
				for(var intCount = (int)fltMovX; 0 < intCount; intCount--) {
					if(Map.MapChk(RecAtari, new Vector2(Position.X+intCount, Position.Y))) {
						Position += new Vector2(intCount, 0.0f);
						break;
					}
				}
			} else if(0 > fltMovX) {
				for(var intCount = (int)fltMovX; 0 > intCount; intCount++) {
					if(Map.MapChk(RecAtari, new Vector2(Position.X+intCount, Position.Y))) {
						Position += new Vector2(intCount, 0.0f);
						break;
					}
				}
			}
			if(0 < fltMovY) {
				for(var intCount = (int)fltMovY; 0 < intCount; intCount--) {
					if(Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y+intCount))) {
						Position += new Vector2(0.0f, intCount);
						break;
					}
				}
			} else if(0 > fltMovY) {
				for(var intCount = (int)fltMovY; 0 > intCount; intCount++) {
					if(Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y+intCount))) {
						Position += new Vector2(0.0f, intCount);
						break;
					}
				}
			}
		}

		// フレーム処理
		public override void Tick(float dt) {

			// While paused there is no damage, AI or movement; the visibility and camera check
			// below is repeated here so the blob is still drawn.
			if(Game.Instance.FlgPause) {
				// ポーズ中はスプライトのみ表示し、エネミーAI系は停止
				if(true == Visible) {
					// 画面表示
					var camera = (Camera2D)Director.Instance.CurrentScene.Camera;
					// The draw window uses the top-left Position: X strictly between the camera
					// centre −600 and +500, and Y strictly between −400 and +300.
					if(camera.Center.X - 600 < Position.X && camera.Center.X + 500 > Position.X
						&& camera.Center.Y - 400 < Position.Y && camera.Center.Y + 300 > Position.Y
					) {
						Game.Instance.SpriteBatchEnemy.Register (SpriteBatchEnemyType.Ameba, Position, Sprite.TileIndex2D, Sprite.FlipU);
					}
				}
				return;
			}
			// アイテムチェック
			if (0 < Game.Instance.Player.PlayerItem.IntBomb00Time) {
				// 敵との距離が550未満だったら、爆発処理を実行
				if (Item.IntBomb00Kyori > Game.Instance.Player.PlayerKyori(Position)) {
					// While the bomb timer runs, every blob within Item.IntBomb00Kyori of the
					// player loses 10 HP each frame.
					new EffectBakuhatu (new Vector2 (Position.X + fltAtariR, Position.Y + fltAtariR), 6, false);
					IntHP -= 10;
					// Death needs HP below zero, not at zero. From 20 HP the bomb gives 10, 0,
					// then −10, so the blob dies on the third frame.
					if (IntHP < 0) {
						// アイテムがドロップするかどうか、ハズレ時はドロ指定
						if (!DropItem.DropItemHoming (Position, 15, 50, 60, 110, IntGeneratorNo)) {
							DropShotItem.DropItemHoming (Position, 50, 90, 110, 130, 145, 160);
						}

						// A bomb kill scores 25, half the 50 given for a bullet kill below.
						Game.Instance.Player.LngScore += (25);
						new EnemyAmebaSmall (Position + new Vector2 (6, 0), 99, EnemyAmebaSmall.AICategory.MovXp);
						new EnemyAmebaSmall (Position + new Vector2 (6, -6), 99, EnemyAmebaSmall.AICategory.MovXm);
						new EnemyAmebaSmall (Position + new Vector2 (0, -6), 99, EnemyAmebaSmall.AICategory.MovYp);

						// The inner loop runs with 5, 3 and 1, twice over, so six explosion
						// effects are made.
						for (int intLoop = 0; intLoop < 2; intLoop++) {
							for (int intCount = 5; 0 < intCount; intCount = intCount - 2) {
								new EffectBakuhatu (new Vector2 (Position.X + fltAtariR, Position.Y + fltAtariR), intCount);
							}
						}

						// HPが0になった所で正式に死亡、リストから削除
						Die ();
						// Die, remove and return, so a dead blob does no further bullet check, AI
						// step or drawing this frame.
						EnemyAmebas.Remove (this);
						return;
					}
					// ダメージアニメがなかったらダメージアニメを追加
					if (!Anime.ISDamage (CurrentAnimation) || AnimationTable [CurrentAnimation].IsDefault ()) {
						// A damage animation is started only if the current one is not a damage
						// animation, or if its action reports IsDefault.
						SetAnimation (Anime.DamageAnime (CurrentAnimation));
					}
				}
			}

			// プレイヤーの弾との当たり判定（弾スプライトではなく、弾のリストより判定）
			if(PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR))) {
				// Bullet damage is 3 and also needs HP below zero: from 20 HP it takes 7 hits (20,
				// 17, …, 2, −1). It can happen in the same frame as bomb damage.
				IntHP -= 3;
				if (IntHP < 0) {
					// アイテムがドロップするかどうか、ハズレ時はドロ指定
					if(!DropItem.DropItemHoming(Position, 20, 60, 75, 125, IntGeneratorNo)) {
						DropShotItem.DropItemHoming(Position, 60, 100, 130, 150, 168, 185);
					}

					Game.Instance.Player.LngScore += (50);
					for (int intLoop = 0; intLoop < 2; intLoop++) {
						for (int intCount = 5; 0 < intCount; intCount = intCount - 2) {
							new EffectBakuhatu (new Vector2 (Position.X + fltAtariR, Position.Y + fltAtariR), intCount);
						}
					}

					// The offsets are −16 on each axis, so both small blobs spawn up and left of
					// the top-left Position.
					new EnemyAmebaSmall (Position + new Vector2 (-4 * 4, 0), 99, EnemyAmebaSmall.AICategory.MovXm);
					new EnemyAmebaSmall (Position + new Vector2 (-4 * 4, -4 * 4), 99, EnemyAmebaSmall.AICategory.MovXp);

					// 死亡、リストから削除
					Die ();
					EnemyAmebas.Remove (this);
					return;
				} else {
					if(!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()) {
						SetAnimation(Anime.DamageAnime(CurrentAnimation));
					}
				}
			} else {
				// プレイヤーへの角度を算出
				if(!Anime.ISDamage (CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault()) {
					// Movement and attacks run only in frames without a bullet hit, and not while
					// a damage animation is still playing.
					float fltPlayerR = Game.Instance.Player.PlayerAtan2 (Position);
				
					// エネミーの行動 行動指示により分岐
					if (enemyAI.SctEnemyAI [0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00) {
						// 弾発射 エネミー弾（向いている方向にストレート 速度固定）
						EnemyTama00.EnemyTama00s.funcEnable(new Vector2 (Position.X + fltAtariR, Position.Y + fltAtariR),
							new Vector2(+3*FMath.Sin (fltPlayerR), +3*FMath.Cos (fltPlayerR)), // 移動方向
							EnemyTama00.EnemyTama00Category.Normal00, 
							2*360, 0.0f, 0);
						// Firing switches to the attack animation for the current facing.
						SetAnimation (Anime.AttackAnime (CurrentAnimation));
					}
					if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku) {
						// プレイヤーへの方向
						var vecDir00 = new Vector2(+2.0f*FMath.Sin (fltPlayerR), +2.0f*FMath.Cos (fltPlayerR));
						// Moves 2 units along the player direction with no Map.MapChk, unlike the
						// PositionMove branches, so this pattern can pass walls.
						Position = new Vector2(Position.X + vecDir00.X, Position.Y + vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}
					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku) {
						// プレイヤーへの方向の反対
						var vecDir00 = new Vector2(-2.0f*FMath.Sin (fltPlayerR), -2.0f*FMath.Cos (fltPlayerR));
						// The same move away from the player, also without a map check.
						Position = new Vector2(Position.X + vecDir00.X, Position.Y + vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}

					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight) {

						// プレイヤーへの直角方向
						var vecDir00 = new Vector2(-2.0f*FMath.Sin (fltPlayerR+(float)Math.PI/2), -2.0f*FMath.Cos (fltPlayerR+(float)Math.PI/2));
						// A sideways step of length 2 at a quarter turn from the player direction,
						// clipped against the map by PositionMove.
						PositionMove(vecDir00.X, vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}
					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight45) {


						// プレイヤーへの-45度方向
						var vecDir00 = new Vector2(-3.4f*FMath.Sin (fltPlayerR+(float)Math.PI*3/4), -3.4f*FMath.Cos (fltPlayerR+(float)Math.PI*3/4));
						// Length 3.4 at three eighths of a turn from the player direction; each
						// component is truncated before it moves.
						PositionMove(vecDir00.X, vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}

					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft) {

						// プレイヤーへの90度方向
						var vecDir00 = new Vector2(-1.2f*FMath.Sin (fltPlayerR-(float)Math.PI/2), -1.2f*FMath.Cos (fltPlayerR-(float)Math.PI/2));
						// With length 1.2, each component is at most 1.2 and truncates to at most
						// 1 pixel; a component below 1 in size gives no movement on that axis.
						PositionMove(vecDir00.X, vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}
					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft45) {

						// プレイヤーへの45度方向
						var vecDir00 = new Vector2(-3.4f*FMath.Sin (fltPlayerR-(float)Math.PI*3/4), -3.4f*FMath.Cos (fltPlayerR-(float)Math.PI*3/4));
						PositionMove(vecDir00.X, vecDir00.Y);

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}
					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.playerR) {
						// Only stores the current player angle. The Tyokusin branch then keeps
						// heading along this fixed angle even as the player moves.
						PPlayerR = fltPlayerR;
					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin) {

						// Speed 3.6 along the stored PPlayerR, clipped with the same shrinking
						// search as PositionMove. For example, PPlayerR = 0 gives (0, 3.6), which
						// tries Y steps of 3, 2 and 1.
						var vecDir00 = new Vector2(FMath.Sin (PPlayerR) * 1.8f * 2, FMath.Cos (PPlayerR) * 1.8f * 2);
						var fltDirX = vecDir00.X;
						var fltDirY = vecDir00.Y;

						if (fltDirX > 0) {
							for (int intCountX = (int)fltDirX; intCountX > 0; intCountX--) {
								if (Map.MapChk (RecAtari, new Vector2 (Position.X + intCountX, Position.Y))) {
									Position += new Vector2 (intCountX, 0.0f);
									break;
								}
							}
						} else if (fltDirX < 0) {
							for (int intCountX = (int)fltDirX; intCountX < 0; intCountX++) {
								if (Map.MapChk (RecAtari, new Vector2 (Position.X + intCountX, Position.Y))) {
									Position += new Vector2 (intCountX, 0.0f);
									break;
								}
							}
						}
						if (fltDirY > 0) {
							for (int intCountY = (int)fltDirY; intCountY > 0; intCountY--) {
								if (Map.MapChk (RecAtari, new Vector2 (Position.X, Position.Y + intCountY))) {
									Position += new Vector2 (0.0f, intCountY);
									break;
								}
							}
						} else if (fltDirY < 0) {
							for (int intCountY = (int)fltDirY; intCountY < 0; intCountY++) {
								if (Map.MapChk (RecAtari, new Vector2 (Position.X, Position.Y + intCountY))) {
									Position += new Vector2 (0.0f, intCountY);
									break;
								}
							}
						}

						// アニメーションのセット
						string strAnime = Anime.MovAnime(CurrentAnimation, vecDir00.X, vecDir00.Y);
						if(strAnime != CurrentAnimation) {
							SetAnimation(strAnime);
						}

					} else if (enemyAI.SctEnemyAI [0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR) {
						// A 50/50 choice sets PPlayerR a quarter turn to one side or the other of
						// the player direction, for the Tyokusin branch to use.
						int rdm00 = Game.Instance.Random.Next (0, 1000);
						if (rdm00 < 500) {
							PPlayerR = Game.Instance.Player.PlayerAtan2 (Position) - (float)Math.PI / 2;
						} else {
							PPlayerR = Game.Instance.Player.PlayerAtan2 (Position) + (float)Math.PI / 2;
						}
					} else {
						// Any other move type only switches to the idle animation for the current
						// facing.
						string strAnime = Anime.IdleAnime(CurrentAnimation);
						if (strAnime != CurrentAnimation) {
							SetAnimation (strAnime);
						}
					}
				}
				// アメーバAI のスイッチはMOVかATTACK、Actionループが一巡したタイミングでスイッチング
				if(enemyAI.IsClear()) {
					// 自分以外で一番近いアメーバを検索
					Vector2 vecTikai = EnemyAmebaJibunIgaide1banTikai(this);
					// If this blob overlaps its nearest neighbour, it first runs the separating
					// pattern. If not, it uses the long-distance pattern beyond 400 from the
					// player, and the diagonal circling pattern otherwise. (0,0) means none found.
					if((vecTikai.X != 0 || vecTikai.Y != 0) && EnemyAmebaKyori(vecTikai) < fltAtariR*1.0f) {
						// Separating pattern.
						enemyAI.EnemyAISeiton01();
					} else if(Game.Instance.Player.PlayerKyori(Position) > 400f) {
						enemyAI.EnemyAITokusin01();
					} else {
						enemyAI.EnemyAIRightLeft45_00();
					}
				} else {
					// The pattern advances one step only in frames without a bullet hit; the
					// branch for a hit skips this whole block.
					enemyAI.EnemyAIShift();
				}
			}

			// Same camera window as in the paused branch; only the sprite's tile and U flip are
			// passed to the batch.
			if(true == Visible) {
				// 画面表示
				var camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if(camera.Center.X - 600 < Position.X && camera.Center.X + 500 > Position.X
					&& camera.Center.Y - 400< Position.Y && camera.Center.Y + 300 > Position.Y
				) {
					Game.Instance.SpriteBatchEnemy.Register (SpriteBatchEnemyType.Ameba, Position, Sprite.TileIndex2D, Sprite.FlipU);
				}
			}
		}
	}
}
