/*
 * Spawns collectable items such as bombs, keys, life recoveries and medals, keeps each live one in
 * the static DropItems list, and handles pickup each frame. DropItemInit must run before the first
 * spawn, because the constructor adds to that list; later calls kill and clear every item.
 * DropItemHoming rolls once and may create one homing item. Each item then runs its own Tick,
 * which moves it toward the player, tests collision near the camera, applies the reward and leaves
 * the list when collected.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;


namespace TowerAndShooting2
{
	/// <summary>
	/// Itemオーバーレベルで何かを行う
	/// </summary>
	public class DropItem : GameEntity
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
		public static LinkedList<DropItem> DropItems { get; set; }

        /// <summary>
        /// DropItemHoming表
        /// </summary>
        /// <returns>The item homing.</returns>
        /// <param name="pos">Position.</param>
        /// <param name="aintBombOtosuRitu">Bom落とす確率</param>
        /// <param name="aintLife00OtosuRitu">Life落とす確率男子</param>
        /// <param name="aintLife01OtosuRitu">Life落すかく女子</param>
        /// <param name="aintLife02OtosuRitu">Life落とす確率男女</param>
        /// <param name="aintGeneratorNo">Gennerater No.</param>
		public static bool DropItemHoming (Vector2 pos, int aintBombOtosuRitu, int aintLife00OtosuRitu, int aintLife01OtosuRitu, int aintLife02OtosuRitu, int aintGeneratorNo)
		{
			// A single roll is compared with each rate in turn, so the rates act as cumulative
			// thresholds. With bomb 20 and life00 50 out of 2000, rolls 0-19 give a bomb (1%) and
			// rolls 20-49 give life00 (1.5%).
			int rndOtosuRitu;
			// Generator 99 rolls out of 1000 instead of 2000, which doubles every chance for the
			// same rates.
			if (aintGeneratorNo != 99) {
				rndOtosuRitu = Game.Instance.Random.Next (0, 2000);
			} else {
				rndOtosuRitu = Game.Instance.Random.Next (0, 1000);
			}

			// The first threshold above the roll wins and returns at once, so at most one item
			// drops per call, and a rate of 0 never wins.
			if (aintBombOtosuRitu > rndOtosuRitu) {
				new DropItem (pos, Item.ItemCategory.Bomb00, true);
				return true;
			}

            if (aintLife00OtosuRitu > rndOtosuRitu) {
				new DropItem (pos, Item.ItemCategory.LifeRecovery00, true);
				return true;
			}

            if (aintLife01OtosuRitu > rndOtosuRitu) {
				new DropItem (pos, Item.ItemCategory.LifeRecovery01, true);
				return true;
			}

			if (aintLife02OtosuRitu > rndOtosuRitu) {
				new DropItem (pos, Item.ItemCategory.LifeRecovery02, true);
				return true;
			}

			// False means the roll reached every threshold and nothing was created.
			return false;
		}

		/// <summary>
		/// DropItemの初期化
		/// </summary>
		public static void DropItemInit ()
		{
			if (DropItems == null) {
				DropItems = new LinkedList<DropItem> ();
			} else {
				//foreach文でオーバーレベルDiedT
				foreach (DropItem objDropItem in DropItems) {
					// Every item is killed before the list is emptied.
					objDropItem.Die (null, 0);
				}
				//カウントGage
				int Eltnum = DropItems.Count;
				//あぽしよで消す for文
				for (int j = 0; j < Eltnum; j++) {
					// RemoveFirst runs once per counted element and empties the list, so the Clear
					// that follows finds nothing left.
					DropItems.RemoveFirst ();
				}
				DropItems.Clear ();
			}
		}


		/// <summary>
		/// Item情報
		/// </summary>
		public Item.ItemCategory ItemTyp;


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
		public DropItem (Vector2 aVecPos, Item.ItemCategory aItemTyp, bool aFlgHoming = false)
		{
			// The caller passes the centre point. Position is stored fltAtariR back on each axis,
			// and the pickup test adds that offset back to measure from the centre.
			ItemTyp = aItemTyp;

			//座標も16画素分ずれてしまう(*´∀｀*)
			Position = new Vector2 (aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
			FlgHoming = aFlgHoming;
			Scale = new Vector2 (1.0f);


			StopAllActions ();
			UnscheduleAll ();

			// Throws if DropItemInit has not created the list yet.
			DropItems.AddFirst (this);

			// An interval of 0 makes Tick run every frame until the item dies.
			Scheduler.Instance.Schedule (this, Tick, 0f, false, 0);
			Game.Instance.World.AddChild (this);
		}

		/// <summary>
		/// Tick呼ぶ
		/// </summary>
		/// <param name="dt">時間です☆(*＾＾*) !!!!!!!!</param>
		public override void Tick (float dt)
		{
			// While paused, an item in view is only drawn, and the return skips movement, pickup
			// and base.Tick for every item, in view or not.
			if (Game.Instance.FlgPause == true) {

				Camera2D cameraobj = (Camera2D)Director.Instance.CurrentScene.Camera;

				if (cameraobj.Center.X - 600 < Position.X && cameraobj.Center.X + 500 > Position.X &&
				    cameraobj.Center.Y - 400 < Position.Y && cameraobj.Center.Y + 300 > Position.Y) {
					//描画を登録しちゃう(*´ω｀*)
					Game.Instance.SpriteBatchMap.Register (SpriteBatchMapType.DropItem, Position, Item.vecItemImg [(byte)ItemTyp], false);
				}
				return;
			}

			//FlgHomingがTRUEやったら
			if (FlgHoming == true) {

				//自由落下の関数さん
				float fltR = Game.Instance.Player.PlayerAtan2 (Position);
				// Moves a fixed 6.5 units per tick along the angle from PlayerAtan2, with sin
				// giving X and cos giving Y; dt is not used, so the speed follows the frame rate.
				Vector2 FallVec = new Vector2 (FMath.Sin (fltR) * 6.5f, FMath.Cos (fltR) * 6.5f);
				Position = new Vector2 (Position.X + FallVec.X, Position.Y + FallVec.Y);
			}



			//親クラスの更新
			if (Visible) {

				Camera2D cameraobj = (Camera2D)Director.Instance.CurrentScene.Camera;


				// The window around the camera centre is lopsided: -600/+500 in X and -400/+300 in
				// Y. Outside it the item is neither drawn nor collectable, though base.Tick still
				// runs.
				if (cameraobj.Center.X - 600 < Position.X && cameraobj.Center.X + 500 > Position.X &&
				    cameraobj.Center.Y - 400 < Position.Y && cameraobj.Center.Y + 300 > Position.Y) {

                    // The distance is taken from the item centre. With a player radius of 8, the
                    // item is taken once the two centres are closer than 16 + 8 = 24.
                    if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR,fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                    {

						//音
                        Support.SoundSystem.Instance.Play("Kettei00.WAV");

						//メッセージセット
						Game.Instance.UI.IntCommentCount = 240;
                        // A type not listed here still gets the sound and the comment timer, but
                        // it keeps the previous message and adds no score.
                        if (ItemTyp == Item.ItemCategory.Bomb00)
                        {
							//スコア加算
							Game.Instance.UI.StrComment = "Bomb Get";
							Game.Instance.Player.LngScore += 200;
                        }else if(ItemTyp == Item.ItemCategory.Key00){
							//スコア加算
							Game.Instance.UI.StrComment = "Door Key Get";
							Game.Instance.Player.LngScore += 100;
                        }else if(ItemTyp == Item.ItemCategory.Key01){
							//スコア加算
							Game.Instance.UI.StrComment = "Box Key Get";
							Game.Instance.Player.LngScore += 100;
                        }else if(ItemTyp == Item.ItemCategory.LifeRecovery02){
							//スコア加算
							Game.Instance.UI.StrComment = "S Life Get";
							Game.Instance.Player.LngScore += 50;
						} else if (ItemTyp == Item.ItemCategory.LifeRecovery00) {
							//スコア加算
							Game.Instance.UI.StrComment = "M Life Get";
							Game.Instance.Player.LngScore += 100;
                        }else if(ItemTyp == Item.ItemCategory.LifeRecovery01){
							//スコア加算
							Game.Instance.UI.StrComment = "L Life Get";
							Game.Instance.Player.LngScore += 150;
                        }else if(ItemTyp == Item.ItemCategory.Medal00){
							//スコア加算
							Game.Instance.UI.StrComment = "Medal Get";
							Game.Instance.Player.FlgMedalGet =true;
							Game.Instance.Player.LngScore += 1000;
                        }

						//アイテム数上限？
						if (ItemTyp == Item.ItemCategory.Bomb00 || ItemTyp == Item.ItemCategory.Key00
						    || ItemTyp == Item.ItemCategory.Key01 || ItemTyp == Item.ItemCategory.Medal00) {
							// At a count of 100 or more, a stockable item is removed without being
							// added. Otherwise it is removed only if ItemAdd accepts it; a refused
							// item stays in the world and keeps drawing.
							if (Game.Instance.Player.PlayerItem.HaveCount (ItemTyp) >= 100) {
								//消滅
								Die ();

								// Die comes before the list removal, and the return skips drawing
								// and base.Tick for a collected item.
								DropItems.Remove (this);
								return;

							} else if (Game.Instance.Player.PlayerItem.ItemAdd (ItemTyp, 1) == true) {
								//消滅
								Die ();

								DropItems.Remove (this);
								return;
							}
						} else {
							// Every other type takes effect at once through Item.ItemEnter and is
							// always removed.
							Item.ItemEnter (ItemTyp);
							//消滅
							Die ();

							DropItems.Remove (this);
							return;
						}

					}

					//描画を登録しちゃう(*´ω｀*)
					Game.Instance.SpriteBatchMap.Register (SpriteBatchMapType.DropItem, Position, Item.vecItemImg [(byte)ItemTyp], false);

				}
			}


			// Reached only when the game is not paused and the item was not collected this tick.
			base.Tick (dt);
		}
	}
}
