/*
 * Spawns weapon pickups, namely 3-way, homing, laser, cluster, thunder and the S variants, and
 * grants shots when the player touches one. Each live pickup is kept in the static DropShotItems
 * list, which DropShotItemInit must create before the constructor runs and which it later empties
 * after killing each entry. The three DropItemHoming overloads roll one number out of 1000 and
 * spawn at most one homing pickup. Each pickup then schedules its own Tick, which handles pausing,
 * homing movement, camera-window culling, pickup and removal.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// The number of shots granted depends on the pickup's type and on FlgHoming. Every
	/// DropItemHoming overload sets FlgHoming to true, so only pickups built directly with the
	/// default flag get the larger non-homing amounts.
	/// </summary>
	public class DropShotItem : GameEntity
	{
		/// <summary>
		/// 当たり半径
		/// </summary>
		public const float fltAtariR = 16f;

		/// <summary>
		/// DropItemsリストを作ってみたよ
		/// 
		/// </summary>
		/// <value>消えない</value>
		public static LinkedList<DropShotItem> DropShotItems { get; set; }

        /// <summary>
        /// DropItemHoming表
        /// </summary>
        /// <returns><c>true</c>, if item homing was dropped, <c>false</c> otherwise.</returns>
        /// <param name="pos">Position.</param>
        /// <param name="aintWay300OtosuRitu">Aint way300 otosu ritu.</param>
        /// <param name="aintHoming00OtosuRitu">Aint homing00 otosu ritu.</param>
        /// <param name="aintLaser00OtosuRitu">Aint laser00 otosu ritu.</param>
        /// <param name="aintCluster00OtosuRitu">Aint cluster00 otosu ritu.</param>
        /// <param name="aintSLaser00OtosuRitu">Aint S laser00 otosu ritu.</param>
        /// <param name="aintSHoming00OtosuRitu">Aint S homing00 otosu ritu.</param>
        public static bool DropItemHoming(Vector2 pos, int aintWay300OtosuRitu, int aintHoming00OtosuRitu, int aintLaser00OtosuRitu, int aintCluster00OtosuRitu, int aintSLaser00OtosuRitu, int aintSHoming00OtosuRitu )
		{

			// The thresholds are cumulative on a single roll in [0, 1000). With way3 30 and homing
			// 50, rolls 0-29 give 3-way (3%) and rolls 30-49 give homing (2%).
			int rndOtosuRitu;

			rndOtosuRitu = Game.Instance.Random.Next (0, 1000);

			if (aintWay300OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Way3_00, true);
				return true;
			}

			if (aintHoming00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Homing00, true);
				return true;
			}
			if (aintLaser00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Laser00, true);
				return true;
			}

			if (aintCluster00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Cluster00, true);
				return true;
			}

			// In this overload the S Laser and S Homing drops need IntStage above 5; at earlier
			// stages, rolls that would reach them fall through to false.
			if (aintSLaser00OtosuRitu > rndOtosuRitu && Game.Instance.IntStage > 5) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.SLaser00, true);
				return true;
			}

			if (aintSHoming00OtosuRitu > rndOtosuRitu && Game.Instance.IntStage > 5) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.SHoming, true);
				return true;
			}

			// False means nothing was spawned.
			return false;
		}

        /// <summary>
        /// DropItemHoming表
        /// </summary>
        /// <returns>ItemHoming</returns>
        /// <param name="pos">Position.</param>
        /// <param name="aintWay300OtosuRitu">Aint way300 otosu ritu.</param>
        /// <param name="aintHoming00OtosuRitu">Aint homing00 otosu ritu.</param>
        /// <param name="aintLaser00OtosuRitu">Aint laser00 otosu ritu.</param>
        /// <param name="aintCluster00OtosuRitu">Aint cluster00 otosu ritu.</param>
        /// <param name="aintThunderOtosuRitu">Aint thunder otosu ritu.</param>
        /// <param name="aintSLaser00OtosuRitu">Aint S laser00 otosu ritu.</param>
        /// <param name="aintSHoming00OtosuRitu">Aint S homing00 otosu ritu.</param>
        public static bool DropItemHoming(Vector2 pos, int aintWay300OtosuRitu, int aintHoming00OtosuRitu, int aintLaser00OtosuRitu, int aintCluster00OtosuRitu, int aintThunderOtosuRitu , int aintSLaser00OtosuRitu, int aintSHoming00OtosuRitu) {
			
			// Adds Thunder between Cluster and the S types and, unlike the six-rate overload,
			// applies no stage check.
			int rndOtosuRitu;

			rndOtosuRitu = Game.Instance.Random.Next (0, 1000);

			if (aintWay300OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Way3_00, true);
				return true;
			}

			if (aintHoming00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Homing00, true);
				return true;
			}
			if (aintLaser00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Laser00, true);
				return true;
			}

			if (aintCluster00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Cluster00, true);
				return true;
			}

			if (aintThunderOtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Thunder, true);
				return true;
			}

			if (aintSLaser00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.SLaser00, true);
				return true;
			}

			if (aintSHoming00OtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.SHoming, true);
				return true;
			}

			return false;
		}

        /// <summary>
        /// DropItemHoming表
        /// </summary>
        /// <returns>ItemHoming</returns>
        /// <param name="pos">Position.</param>
        /// <param name="aintThunderOtosuRitu">Aint thunder otosu ritu.</param>
        public static bool DropItemHoming(Vector2 pos, int aintThunderOtosuRitu)
		{

			// Thunder only: for example, a rate of 100 drops one on 10% of calls.
			int rndOtosuRitu;

			rndOtosuRitu = Game.Instance.Random.Next (0, 1000);

			if (aintThunderOtosuRitu > rndOtosuRitu) {
				new DropShotItem (pos, ShotItem.ShotItemCategory.Thunder, true);
				return true;
			}

			return false;
		}

		/// <summary>
		/// DropItemの初期化
		/// </summary>
		public static void DropShotItemInit ()
		{
			if (DropShotItems == null) {
				DropShotItems = new LinkedList<DropShotItem> ();
			} else {
				//foreach文でオーバーレベルDiedT
				foreach (DropShotItem objDropShotItem in DropShotItems) {
					// Each pickup is killed before the list is emptied; the RemoveFirst loop
					// already empties it, so Clear finds nothing left.
					objDropShotItem.Die (null, 0);
				}
				//カウントGage
				int Eltnum = DropShotItems.Count;
				//あぽしよで消す for文
				for (int j = 0; j < Eltnum; j++) {
					DropShotItems.RemoveFirst ();
				}
				DropShotItems.Clear ();
			}
		}


		/// <summary>
		/// ItemType情報
		/// </summary>
		public ShotItem.ShotItemCategory ItemTyp;


		/// <summary>
		/// ホーミング
		/// </summary>
		public bool FlgHoming;

		/// <summary>
		/// DropItem
		/// </summary>
		/// <param name="aVecPos">VecPos</param>
		/// <param name="aItemTyp">ItemTyp</param>
		/// <param name="aFlgHoming">aFlgHoming</param>
		/// <returns>The item.</returns>
		public DropShotItem (Vector2 aVecPos, ShotItem.ShotItemCategory aItemTyp, bool aFlgHoming = false)
		{
			// Position is stored fltAtariR back on each axis, so aVecPos is the pickup's centre,
			// and the collision test adds the offset back.
			ItemTyp = aItemTyp;

			//座標も16画素分ずれてしまう(*´∀｀*)
			Position = new Vector2 (aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
			Scale = new Vector2 (1.0f);

			StopAllActions ();
			UnscheduleAll ();

			FlgHoming = aFlgHoming;

			// Needs DropShotItemInit to have created the list, or this throws.
			DropShotItems.AddFirst (this);

			// An interval of 0 runs Tick every frame until the pickup dies.
			Scheduler.Instance.Schedule (this, Tick, 0f, false, 0);
			Game.Instance.World.AddChild (this);

		}

		/// <summary>
		/// Tick呼ぶ
		/// </summary>
		/// <param name="dt">時間です☆(*＾＾*) </param>
		public override void Tick (float dt)
		{
			// While paused, a pickup in view is only drawn, and the early return skips movement,
			// pickup and base.Tick for every pickup.
			if (Game.Instance.FlgPause == true) {

				Camera2D cameraobj = (Camera2D)Director.Instance.CurrentScene.Camera;

				// Same window as the active branch: -600/+500 around the camera centre in X and
				// -400/+300 in Y.
				if (cameraobj.Center.X - 600 < Position.X && cameraobj.Center.X + 500 > Position.X &&
				    cameraobj.Center.Y - 400 < Position.Y && cameraobj.Center.Y + 300 > Position.Y) {
					//描画を登録しちゃう(*´ω｀*)
					Game.Instance.SpriteBatchMap.Register (SpriteBatchMapType.DropShotItem, Position, ShotItem.vecShotItemImg [(int)ItemTyp], false);
				}
				return;
			}

			//FlgHomingがTRUEやったら
			if (FlgHoming == true) {

				//自由落下の関数さん
				float fltR = Game.Instance.Player.PlayerAtan2 (Position);
				// Moves a fixed 6.5 units per tick along the PlayerAtan2 angle, sin for X and cos
				// for Y; dt is not applied.
				Vector2 FallVec = new Vector2 (FMath.Sin (fltR) * 6.5f, FMath.Cos (fltR) * 6.5f);
				Position = new Vector2 (Position.X + FallVec.X, Position.Y + FallVec.Y);
			}



			//親クラスの更新
			if (Visible) {

				Camera2D cameraobj = (Camera2D)Director.Instance.CurrentScene.Camera;

				// Outside this window the pickup is neither tested for pickup nor drawn, though it
				// still moves and base.Tick still runs.
				if (cameraobj.Center.X - 600 < Position.X && cameraobj.Center.X + 500 > Position.X &&
				    cameraobj.Center.Y - 400 < Position.Y && cameraobj.Center.Y + 300 > Position.Y) {


                    // A touch means the distance from the pickup centre to the player is below 16
                    // plus fltDeviceAtariR.
                    if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                    {

						//音追加
						Support.SoundSystem.Instance.Play("Kettei00.WAV");


                        // The timer is set for every type, including any that none of the branches
                        // below matches; such a type keeps the previous message and adds no score.
                        Game.Instance.UI.IntCommentCount = 240;

                        // A Normal00 pickup can still be built directly, though none of the
                        // DropItemHoming overloads spawns one.
                        if (ItemTyp == ShotItem.ShotItemCategory.Normal00)
                        {
							//スコア加算
							Game.Instance.UI.StrComment = "Normal Shot Get";
							Game.Instance.Player.LngScore += 50;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.Homing00){
							//スコア加算
							Game.Instance.UI.StrComment = "Homing Shot Get";
							Game.Instance.Player.LngScore += 150;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.Way3_00){
							Game.Instance.UI.StrComment = "3Way Shot Get";
							Game.Instance.Player.LngScore += 100;
						} else if (ItemTyp == ShotItem.ShotItemCategory.Laser00) {
							//スコア加算
							Game.Instance.UI.StrComment = "Laser Shot Get";
							Game.Instance.Player.LngScore += 200;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.Cluster00){
							//スコア加算
							Game.Instance.UI.StrComment = "Cluster Shot Get";
							Game.Instance.Player.LngScore += 250;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.Thunder){
							//スコア加算
							Game.Instance.UI.StrComment = "Thunder Shot Get";
							Game.Instance.Player.LngScore += 300;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.SLaser00){
							//スコア加算
							Game.Instance.UI.StrComment = "S Laser Shot Get";
							Game.Instance.Player.LngScore += 300;
                        }else if(ItemTyp == ShotItem.ShotItemCategory.SHoming){
							//スコア加算
							Game.Instance.UI.StrComment = "S Homing Shot Get";
							Game.Instance.Player.LngScore += 300;
                        }


                        //アイテム数上限？
                        if (FlgHoming == true){
						// Homing pickups grant 20 SHoming, 50 Thunder or SLaser, 60 Laser and 75
						// of any other type; the non-homing branch below grants 30, 75, 80 and
						// 100.
						if (ItemTyp == ShotItem.ShotItemCategory.SHoming) {
							//消滅
							if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 20) == true) {
								//消滅
								Die ();
								// A pickup is removed only when ShotItemAdd returns true. If it
								// refuses, the pickup stays in the world, is drawn and is tested
								// again on the next frame.
								DropShotItems.Remove (this);
								return;
							}

						} else if (ItemTyp == ShotItem.ShotItemCategory.Thunder
						           || ItemTyp == ShotItem.ShotItemCategory.SLaser00) {
							//消滅
							if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 50) == true) {
								//消滅
								Die ();
								DropShotItems.Remove (this);
								return;
							}
						} else if (ItemTyp == ShotItem.ShotItemCategory.Laser00) {
							//消滅
							if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 60) == true) {
								//消滅
								Die ();
								DropShotItems.Remove (this);
								return;
							}
						} else {
							//消滅
							if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 75) == true) {
								//消滅
								Die ();
								DropShotItems.Remove (this);
								return;
							}
						}

						//当たり
						} else {

							// Non-homing amounts apply here; for example, a non-homing Laser00
							// adds 80 where a homing one adds 60.
							if (ItemTyp == ShotItem.ShotItemCategory.SHoming) {
								//消滅
								if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 30) == true) {
									//消滅
									Die ();
									DropShotItems.Remove (this);
									return;
								}

							} else if (ItemTyp == ShotItem.ShotItemCategory.Thunder
								|| ItemTyp == ShotItem.ShotItemCategory.SLaser00) {
								//消滅
								if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 75) == true) {
									//消滅
									Die ();
									DropShotItems.Remove (this);
									return;
								}
							} else if (ItemTyp == ShotItem.ShotItemCategory.Laser00) {
								//消滅
								if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 80) == true) {
									//消滅
									Die ();
									DropShotItems.Remove (this);
									return;
								}
							} else {
								//消滅
								if (Game.Instance.Player.PlayerShotItem.ShotItemAdd (ItemTyp, 100) == true) {
									//消滅
									Die ();
									DropShotItems.Remove (this);
									return;
								}
							}

						}

					}

					//描画を登録しちゃう(*´ω｀*)
					Game.Instance.SpriteBatchMap.Register (SpriteBatchMapType.DropShotItem, Position, ShotItem.vecShotItemImg [(int)ItemTyp], false);
				}
			}


			// Runs only when the game is not paused and the pickup was not collected this tick.
			base.Tick (dt);
		}
	}
}
