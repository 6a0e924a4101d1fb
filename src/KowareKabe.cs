/*
 * Breakable map walls live in a shared static list: KowareKabeInit must create or empty that list
 * before KowareKabesAdd is called, because KowareKabesAdd inserts into it. KowareKabesAdd builds
 * one wall, sets its HP from its category, schedules its Tick and adds it to the world. On each
 * unpaused Tick, JigenKowareKabe00 and JigenKowareKabeUe00 walls count down intJigenTime, and a
 * player shot in the hit circle costs 3 HP and starts a flash. Either way, a destroyed wall spawns
 * explosions, leaves the list and turns its map cell into LevelBackChip.Road. While paused, walls
 * are only drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// こわせる壁に関するソースコード。
    /// </summary>
    public class KowareKabe : GameEntity
    {
        /// <summary>
        /// Values are cast to int to index vecKowarekabeImg, so their order must match that array:
        /// None is 0, and DamageKabe00 at 5 is the flash tile.
        /// </summary>
        public enum KowarekabeCategory
        {
            None,
            KowareKabe00,
          　KowareKabeUe00,
            JigenKowareKabe00,
          　JigenKowareKabeUe00,
            DamageKabe00
        }
        public KowarekabeCategory KowarekabeType;

        //アタリ判定に関わる所
        public float fltAtariR = 48f;
        /// <summary>
        /// Added to Position to give the hit-circle centre; the shot check uses radius fltAtariR +
        /// 4, which is 52.
        /// </summary>
        public Vector2 vec2AtariOffset = new Vector2(32f, 42f);

        public bool FlipU= false;
        public int index = 0;

        /// <summary>
        /// Stays 0 for None and DamageKabe00 walls, so their first hit (0 - 3 = -3) destroys them.
        /// KowareKabe00 falls from 50 to -1 on the 17th hit. JigenKowareKabe00 reaches exactly 0 on
        /// the 25th hit and breaks on the 26th.
        /// </summary>
        public int IntHP = 0; //こわせる壁のHPの値を持っています。
        public int IntDamageTime = 0; //当たり判定削除後のチカチカする判定をするためのフレーム計算です。

        /// <summary>
        /// Left at the default 0, a Jigen wall is destroyed on its first unpaused Tick.
        /// </summary>
        public int intJigenTime = 0; //時限の壁の時限を決める値です。

        static public LinkedList<KowareKabe> KowareKabes { get; set; }

        /// <summary>
        /// 初期化
        /// 始めはヌルの事が多いと思うのでいつ呼ばれても大丈夫とします。
        /// </summary>
        static public void KowareKabeInit()
        {
            if (KowareKabes == null)
            {
                KowareKabes = new LinkedList<KowareKabe>();
            }
            else
            {
                // Each old wall is removed from the scene before the list is emptied.
                foreach (KowareKabe objKowareKabe in KowareKabes)
                {
                    objKowareKabe.Die();
                }

                for (int i = KowareKabes.Count, n = 0; n < i; n++)
                {
                    KowareKabes.RemoveFirst();
                }
                KowareKabes.Clear();
            }
        }

        /// <summary>
        /// The Ue categories reuse the same tile coordinates as their plain versions.
        /// </summary>
        static public Vector2i[] vecKowarekabeImg = new Vector2i[]
        {
            new Vector2i
            {
                X=0,Y=0
            },
            new Vector2i
            {
                X=1,Y=5
            },
            new Vector2i
            {
                X=2,Y=5
            },
            new Vector2i
            {
                X=1,Y=5
            },
            new Vector2i
            {
                X=2,Y=5
            },
            new Vector2i
            {
                X=3,Y=5
            }
        };

        /// <summary>
        /// 配列をキャラクターとして追加する（配置する）
        /// </summary>
        /// <remarks>ここに必要であれば、配置する角度や画面のどの位置に設定するかなどの引数を足して下さい。</remarks>
        static public void KowareKabesAdd(int aIndex, KowarekabeCategory aKowarekabeType, bool aFlipU, Vector2 aPosition,int aintJigenTime = 0)
        {
            KowareKabe objKowareKabe = new KowareKabe();
            objKowareKabe.index = aIndex;
            objKowareKabe.Scale = new Vector2(1.0f);
            // Clears any actions and schedules before this wall is scheduled below.
            objKowareKabe.StopAllActions();
            objKowareKabe.UnscheduleAll();

            objKowareKabe.KowarekabeType = aKowarekabeType;
            objKowareKabe.FlipU = aFlipU;
            objKowareKabe.Position = aPosition;
            objKowareKabe.intJigenTime = aintJigenTime;
            if ( objKowareKabe.KowarekabeType == KowarekabeCategory.KowareKabe00
              || objKowareKabe.KowarekabeType == KowarekabeCategory.KowareKabeUe00)
            {
                objKowareKabe.IntHP = 50;
            }
            if( objKowareKabe.KowarekabeType == KowarekabeCategory.JigenKowareKabe00 
             || objKowareKabe.KowarekabeType == KowarekabeCategory.JigenKowareKabeUe00)
            {
                objKowareKabe.IntHP = 75;
            }
            // The wall goes into the shared list here. Tick uses that list to remove the wall when
            // it is destroyed.
            KowareKabes.AddFirst(objKowareKabe); //追加（共)
            Scheduler.Instance.Schedule(objKowareKabe, objKowareKabe.Tick);
            Game.Instance.World.AddChild(objKowareKabe); //追加（個)
        }

        /// <summary>
        /// ループして実行・描画する
        /// </summary>
        public override void Tick(float dt)
        {
            //一時停止したら動けない
            if (Game.Instance.FlgPause)
            {
                // While paused, nothing counts down and no shots land, but walls near the camera
                // still draw.
                if (this.Visible == true)
                {
                    var cam = ((Camera2D)Director.Instance.CurrentScene.Camera);
                    // The draw window is not centred: it spans 600 px left to 500 px right and 400
                    // px below to 300 px above the camera centre.
                    if (cam.Center.X - 600f < this.Position.X
                     && cam.Center.X + 500f > this.Position.X
                     && cam.Center.Y - 400f < this.Position.Y
                     && cam.Center.Y + 300f > this.Position.Y)
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice
                            , this.Position, vecKowarekabeImg[(int)KowarekabeType], FlipU);
                    }
                }
                return; //一時停止中の為以下の処理は行わないので、ここでメソッドの処理はここで中断してください
            }


            //こわせる壁時限
            if (KowarekabeType == KowarekabeCategory.JigenKowareKabe00
             || KowarekabeType == KowarekabeCategory.JigenKowareKabeUe00)
            {
                if (intJigenTime > 0)
                {
                    // The count goes down before the check, so a value of 1 expires on this same
                    // frame.
                    intJigenTime--;
                }
                if (intJigenTime <= 0)
                {
                    // Two passes with iK at 5, 3 and 1 make six explosion effects at Position +
                    // (48, 48).
                    for (int iN = 0; iN < 2; iN++)
                    {
                        for (int iK = 5; iK > 0; iK -= 2)
                        {
                            new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR
                                                         , this.Position.Y + fltAtariR), iK, false, false);
                        }
                    }
                    this.Die();
                    KowareKabes.Remove(this);
                    // Cells are 64 px, and rows are flipped in Y. For example, Position (128, 192)
                    // with MapHeight 20 writes cell [2, 16].
                    Map.pbytMap[(int)this.Position.X / 64, Map.MapHeight - 1 - (int)this.Position.Y / 64] = (byte)LevelBackChip.Road;
                    // Returns at once, since the wall has left the list and must not be drawn.
                    return;
                }
            }

            //アタリ判定（プレイヤーの銃の判定バージョン)
            if (PlayerTama.PlayerTamaHantei(fltAtariR + 4,
                                            new Vector2(this.Position.X + vec2AtariOffset.X
                                                      , this.Position.Y + vec2AtariOffset.Y)))
            {
                this.IntHP -= 3;
                // Each hit restarts the flash at 90 frames.
                this.IntDamageTime = 90;

                // The check is strictly below zero, so an HP of exactly 0 survives.
                if (this.IntHP < 0)
                {
                    for (int iN = 0; iN < 2; iN++)
                    {
                        for (int iK = 5; iK > 0; iK -= 2)
                        {
                            new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR
                                                         , this.Position.Y + fltAtariR), iK, false, false);
                        }
                    }
                    this.Die();
                    KowareKabes.Remove(this);
                    Map.pbytMap[(int)this.Position.X / 64, Map.MapHeight - 1 - (int)this.Position.Y / 64] = (byte)LevelBackChip.Road;
                    return;
                }
            }

            //描画部分
            if (this.Visible == true)
            {
                // The timer counts down only while Visible, so a hidden wall keeps its flash time.
                if (this.IntDamageTime > 0) //当たり判定削除後のチカチカする判定をするためのフレーム計算です。
                {
                    IntDamageTime--;
                }

                var cam = ((Camera2D)Director.Instance.CurrentScene.Camera);
                if (cam.Center.X - 600f < this.Position.X
                    && cam.Center.X + 500f > this.Position.X
                    && cam.Center.Y - 400f < this.Position.Y
                    && cam.Center.Y + 300f > this.Position.Y)
                {
                    // While the timer runs, the frame alternates every 4 frames between the damage
                    // tile (remainders 0 to 3) and the normal tile (remainders 4 to 7).
                    if (IntDamageTime > 0 && IntDamageTime % 8 < 4)
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice
                            , this.Position, vecKowarekabeImg[(int)KowarekabeCategory.DamageKabe00], FlipU);
                    }
                    else
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice
                            , this.Position, vecKowarekabeImg[(int)KowarekabeType], FlipU);
                    }
                }
            }
        }
    }
}
