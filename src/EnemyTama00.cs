/*
 * Keeps one shared pool of 255 enemy bullet slots and runs their whole life. funcEnable claims
 * free slots, and Tick moves, ages, collides and draws every live slot each frame, or only draws
 * them while the game is paused. Two static hit tests let player shots query the pool. Slots are
 * never removed, only switched off through Enable, and the next funcEnable scan that reaches a
 * switched-off slot reuses it. Thread-seed bullets burst into four motionless thread bullets when
 * they expire, fail the map check or come near the player, and they create those children through
 * funcEnable during the same Tick pass.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// Instance state is only the slot array; the category list, image table, pool reference and
    /// sound throttle are static and shared.
    /// </summary>
    public class EnemyTama00
    {
        /// <summary>
        /// The single shared pool that both static hit tests and EnemyTama00Init go through.
        /// </summary>
        public static EnemyTama00 EnemyTama00s;
        /// <summary>
        /// Sound throttle: funcEnable plays the firing sound only while this is zero or below and
        /// then sets it to 7, so later shots stay silent until it is brought back down.
        /// </summary>
        public static int IntTamaOtoWait = 0;

        /// <summary>
        /// Each value also serves as an index into vecEnemyTama00Img, so a new category needs a
        /// matching entry there or drawing it will throw IndexOutOfRangeException.
        /// </summary>
        public enum EnemyTama00Category:int
        {
            None = 0,
            Homing00 = 1,//追尾
            Normal00= 2,//通常弾
            ItoMoto= 3,//糸玉の元
            Ito00 = 4,//糸玉00
            Ito01 = 5,//糸玉01
            Ito02 = 6,//糸玉02
            Ito03 = 7,//糸玉03
            Laser00 = 8,//レーザー00
            LaserUe00 = 9,//レーザー上方向
            Kaiten00 = 10,//回転弾
        }

        /// <summary>
        /// One pool slot counts only while Enable is true, and funcEnable rewrites every field when
        /// it claims one, so old values left in disabled slots have no effect.
        /// </summary>
        public struct structEnemyTama00
        {
            public bool Enable;
            /// <summary>
            /// The hit tests and explosion effects treat vec2Pos plus fltAtariR on both axes as the
            /// bullet's center, while drawing and the bomb and player-laser checks use vec2Pos
            /// itself.
            /// </summary>
            public Vector2 vec2Pos;               //絶対座標
            /// <summary>
            /// Added to vec2Pos each tick for most types; for Kaiten00 it instead scales a circular
            /// step and grows by 1.25% per tick.
            /// </summary>
            public Vector2 vec2MovPos;            //移動量座標
            public EnemyTama00.EnemyTama00Category TamaTyp;//弾タイプ
            /// <summary>
            /// funcEnable always sets this to 8.
            /// </summary>
            public float fltAtariR;//当たり判定半径
            /// <summary>
            /// Decremented once per unpaused tick, and the slot is freed once it goes below zero,
            /// so a value of 720 gives 720 drawn frames before removal.
            /// </summary>
            public int IntLifeTime;//アニメーションカウント
            /// <summary>
            /// Always passed to the sprite batch as the last drawing argument; Kaiten00 advances it
            /// by 0.15 per tick and funcEnable uses it to lay out laser segments.
            /// </summary>
            public float fltR;//回転(追尾は角度、糸の元は方向、レーザーの場合は座標
        }

        /// <summary>
        /// Image argument for each category, indexed by the category's integer value; its 11
        /// entries line up with the 11 enum values 0 to 10.
        /// </summary>
        public static Vector2i[] vecEnemyTama00Img = new Vector2i[]{
                    new Vector2i(){X=0,Y=0},
                    new Vector2i(){X=4,Y=6},
                    new Vector2i(){X=1,Y=6},
                    new Vector2i(){X=2,Y=2},
                    new Vector2i(){X=2,Y=4},
                    new Vector2i(){X=2,Y=3},
                    new Vector2i(){X=3,Y=4},
                    new Vector2i(){X=3,Y=3},
                    new Vector2i(){X=4,Y=5},
                    new Vector2i(){X=5,Y=5},
                    new Vector2i(){X=1,Y=6},
                };

        /// <summary>
        /// Fixed array of 255 slots built by the constructor; an index is not a lasting identity,
        /// since any freed slot can be handed to a new bullet.
        /// </summary>
        public EnemyTama00.structEnemyTama00[] sctEnemyTama;

        /// <summary>
        /// Prepares the shared pool for a new run; either static hit test called before the first
        /// call throws, because EnemyTama00s is still null.
        /// </summary>
        public static void EnemyTama00Init()
        {
            // The first call builds the pool; later calls keep the same array and only switch
            // every slot off, which is enough because funcEnable fully resets a slot when it
            // reuses it.
            if (EnemyTama00s == null)
            {
                EnemyTama00s = new EnemyTama00();
            }
            else
            {
                for (int i = 0; i < EnemyTama00s.sctEnemyTama.Length; i++)
                {
                    EnemyTama00s.sctEnemyTama[i].Enable = false;
                }
            }
        }
        //敵弾の判定
        public static bool EnemyTama00Hantei(float fltHantei, Vector2 vecPosition)
        {
            // Scans in index order and returns at the first hit, so at most one bullet is
            // destroyed per call even if several overlap the given circle.
            for (int iLpc = 0; iLpc < EnemyTama00s.sctEnemyTama.Length; iLpc++)
            {
                if (EnemyTama00s.sctEnemyTama[iLpc].Enable)
                {
                    // Only these four types can be shot down here; Homing00, None and the thread
                    // types are ignored.
                    if (EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Normal00
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Laser00
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.LaserUe00
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Kaiten00)
                    {
                        // The test circle is centered at vec2Pos shifted by the radius on both
                        // axes; with the radius of 8, a bullet at (100, 50) is tested at (108,
                        // 58).
                        if (PlayerTama.TamaHantei(EnemyTama00s.sctEnemyTama[iLpc].fltAtariR,
                                                  new Vector2(EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.X + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR,
                                                              EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.Y + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR),
                                                  fltHantei,
                                                  vecPosition))
                        {
                            // The slot is freed first, and the explosion effect is placed at the
                            // same shifted center used for the test.
                            EnemyTama00s.sctEnemyTama[iLpc].Enable = false;


                            new EffectBakuhatu(new Vector2(EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.X + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR,
                                                           EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.Y + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR),
                                               7,
                                               false,
                                               false);

                            return true;
                        }
                    }
                }
            }
            // When nothing is hit, the pool is left unchanged.
            return false;
        }
        //敵弾の糸判定
        public static bool EnemyTama00HanteiIto(float fltHantei, Vector2 vecPosition)
        {
            // Same scan as EnemyTama00Hantei but for the seed and the four thread types, and a hit
            // leaves the bullet alive, so the same thread can report hits again on later calls.
            for (int iLpc = 0; iLpc < EnemyTama00s.sctEnemyTama.Length; iLpc++)
            {
                if (EnemyTama00s.sctEnemyTama[iLpc].Enable)
                {
                    if (EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.ItoMoto
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Ito00
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Ito01
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Ito02
                        || EnemyTama00s.sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Ito03)
                    {
                        if (PlayerTama.TamaHantei(EnemyTama00s.sctEnemyTama[iLpc].fltAtariR,
                                                  new Vector2(EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.X + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR,
                                                              EnemyTama00s.sctEnemyTama[iLpc].vec2Pos.Y + EnemyTama00s.sctEnemyTama[iLpc].fltAtariR),
                                                  fltHantei,
                                                  vecPosition))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //=============================//
        //コンストラクタ
        public EnemyTama00()
        {
            // 255 slots is the hard cap on live enemy bullets; funcEnable drops any bullet it
            // finds no free slot for, without signalling it.
            sctEnemyTama = new EnemyTama00.structEnemyTama00[255];
            for (int iLpc = 0; iLpc < sctEnemyTama.Length; iLpc++)
            {
                sctEnemyTama[iLpc].Enable = false;
            }
        }
        //弾の有効化（弾追加）
        //レーザーの場合aTamaTypにEnemyTama00Category.Laser00
        //下方向レーザーEnemyTama00Category.Laser00
        //上方向レーザーEnemyTama00Category.LaserUe00
        public void funcEnable(Vector2 aVecPos,        //座標
                               Vector2 aVec2Mov,       //移動量
                               EnemyTama00.EnemyTama00Category aTamaTyp = EnemyTama00Category.Normal00,  //弾タイプ
                               int aintLifeTime = 720, //寿命時間
                               float aFltR = 0.0f,     //角度
                               int aIntLaserLength = 0)//レーザーの長さ
        {
            // Laser requests fill several free slots, one segment each, spaced 16 units apart
            // along the direction given by aFltR.
            if (aTamaTyp == EnemyTama00Category.Laser00 || aTamaTyp == EnemyTama00Category.LaserUe00)
            {
                int intCnt = 0;
                for (int iLpc = 0; iLpc < sctEnemyTama.Length; iLpc++)
                {
                    if (sctEnemyTama[iLpc].Enable == false)
                    {
                        sctEnemyTama[iLpc].Enable = true;
                        // Segment n sits at aVecPos plus (-16n sin r, 16n cos r); with r = 0 and
                        // aIntLaserLength = 2, the segments land at aVecPos, aVecPos + (0, 16) and
                        // aVecPos + (0, 32).
                        sctEnemyTama[iLpc].vec2Pos = aVecPos + new Vector2(-16 * intCnt * FMath.Sin(aFltR),
                                                                           16 * intCnt * FMath.Cos(aFltR));
                        sctEnemyTama[iLpc].vec2MovPos = aVec2Mov;
                        sctEnemyTama[iLpc].IntLifeTime = aintLifeTime;
                        sctEnemyTama[iLpc].TamaTyp = EnemyTama00Category.Laser00;
                        sctEnemyTama[iLpc].fltAtariR = 8;
                        sctEnemyTama[iLpc].fltR = aFltR;

                        // Sound plays only for shots within 1000 units of the player and only when
                        // the throttle has run out; the check runs for every segment, but after
                        // the first play the wait of 7 blocks the rest.
                        if (Game.Instance.Player.PlayerKyori(aVecPos) < 1000.0f)
                        {
                            if (IntTamaOtoWait <= 0)
                            {
                                Support.SoundSystem.Instance.Play("TamaA1_14240.WAV");
                                IntTamaOtoWait = 7;
                            }
                        }

                        intCnt++;
                        // The count is checked after each segment is placed, so aIntLaserLength +
                        // 1 segments are made, just one for the default of 0; if free slots run
                        // out first, the laser comes out shorter.
                        if (intCnt > aIntLaserLength)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Other types take the lowest-index free slot and keep the requested type as
                // given.
                for (int iLpc = 0; iLpc < sctEnemyTama.Length; iLpc++)
                {
                    if (sctEnemyTama[iLpc].Enable == false)
                    {
                        sctEnemyTama[iLpc].Enable = true;
                        sctEnemyTama[iLpc].vec2Pos = aVecPos;
                        sctEnemyTama[iLpc].vec2MovPos = aVec2Mov;
                        sctEnemyTama[iLpc].IntLifeTime = aintLifeTime;
                        sctEnemyTama[iLpc].TamaTyp = aTamaTyp;
                        sctEnemyTama[iLpc].fltAtariR = 8;
                        sctEnemyTama[iLpc].fltR = aFltR;

                        if (Game.Instance.Player.PlayerKyori(aVecPos) < 1000.0f)
                        {
                            if (IntTamaOtoWait <= 0)
                            {
                                Support.SoundSystem.Instance.Play("TamaA1_14240.WAV");
                                IntTamaOtoWait = 7;
                            }
                        }
                        // Stops after one slot; if every slot is in use, the loop ends without
                        // adding anything.
                        break;
                    }
                }
            }
        }
        ///移動と表示
        public void Tick()
        {
            // Slots run in index order, so a bullet that funcEnable places at a higher index
            // during this pass is handled in the same frame, while one placed at a lower index
            // waits for the next frame.
            for (int iLpc = 0; iLpc < sctEnemyTama.Length; iLpc++)
            {
                if (sctEnemyTama[iLpc].Enable)
                {
                    // While paused, bullets near the camera are only drawn, and every bullet skips
                    // everything else, so they all freeze in place.
                    if (Game.Instance.FlgPause && sctEnemyTama[iLpc].Enable)
                    {
                        Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                        // The visibility window is uneven around the camera center: from 600 under
                        // to 500 over it in X and from 400 under to 300 over it in Y, with the
                        // bounds themselves excluded.
                        if (objCamera.Center.X - 600 < sctEnemyTama[iLpc].vec2Pos.X && sctEnemyTama[iLpc].vec2Pos.X < objCamera.Center.X + 500 &&
                            objCamera.Center.Y - 400 < sctEnemyTama[iLpc].vec2Pos.Y && sctEnemyTama[iLpc].vec2Pos.Y < objCamera.Center.Y + 300)
                        {
                            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.EnemyTama,
                                                                   sctEnemyTama[iLpc].vec2Pos,
                                                                   vecEnemyTama00Img[(int)sctEnemyTama[iLpc].TamaTyp],
                                                                   false, sctEnemyTama[iLpc].fltR);
                        }
                        continue;
                    }
                    if (sctEnemyTama[iLpc].Enable)
                    {
                        if (sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.Kaiten00)
                        {
                            // The angle steps 0.15 radians per tick and is reset to 0 once it
                            // reaches 2π, which takes 42 steps (0.15 × 42 = 6.3).
                            sctEnemyTama[iLpc].fltR += 0.15f;
                            if (sctEnemyTama[iLpc].fltR >= 6.283185f)
                            {
                                sctEnemyTama[iLpc].fltR = 0.0f;
                            }
                            // Each step is (sin r × 2 × mov.X, cos r × 2 × mov.Y), so the bullet
                            // traces a loop; with mov = (1, 1) and r = 0.15, the step is about
                            // (0.30, 1.98).
                            sctEnemyTama[iLpc].vec2Pos = sctEnemyTama[iLpc].vec2Pos + new Vector2(FMath.Sin(sctEnemyTama[iLpc].fltR) *
                                                                                                  2 *
                                                                                                  sctEnemyTama[iLpc].vec2MovPos.X,
                                                                                                  FMath.Cos(sctEnemyTama[iLpc].fltR) *
                                                                                                  2 *
                                                                                                  sctEnemyTama[iLpc].vec2MovPos.Y);
                            // Growing the step by 1.25% per tick widens each loop; after one
                            // 42-tick turn it is about 1.69 times its starting size.
                            sctEnemyTama[iLpc].vec2MovPos*=1.0125f;
                        }
                        else
                        {
                            // Straight-line motion for every other type; a zero movement vector,
                            // as the thread bullets get, keeps a bullet still.
                            sctEnemyTama[iLpc].vec2Pos = sctEnemyTama[iLpc].vec2Pos + sctEnemyTama[iLpc].vec2MovPos;
                        }
                        sctEnemyTama[iLpc].IntLifeTime--;
                        // An expiring bullet is removed before any collision or drawing, so it is
                        // not shown on its final tick.
                        if (sctEnemyTama[iLpc].IntLifeTime < 0)
                        {
                            if (sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.ItoMoto)
                            {
                                // An expired seed bursts into four thread bullets around it,
                                // offset by its radius. With a radius of 8, Ito00 sits at (-8,
                                // +8), Ito01 at (-8, -8), Ito02 at (+8, +8) and Ito03 at (+8, -8),
                                // all motionless with a lifetime of 240 ticks.
                                funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(-1.0f * sctEnemyTama[iLpc].fltAtariR,
                                                                          sctEnemyTama[iLpc].fltAtariR),
                                           new Vector2(0.0f, 0.0f),
                                           EnemyTama00.EnemyTama00Category.Ito00,
                                           240);
                                funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(-1.0f * sctEnemyTama[iLpc].fltAtariR,
                                                                          -1.0f * sctEnemyTama[iLpc].fltAtariR),
                                           new Vector2(0.0f, 0.0f),
                                           EnemyTama00.EnemyTama00Category.Ito01,
                                           240);
                                funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(sctEnemyTama[iLpc].fltAtariR,
                                                                          sctEnemyTama[iLpc].fltAtariR),
                                           new Vector2(0.0f, 0.0f),
                                           EnemyTama00.EnemyTama00Category.Ito02,
                                           240);
                                funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(sctEnemyTama[iLpc].fltAtariR,
                                                                          -1.0f * sctEnemyTama[iLpc].fltAtariR),
                                           new Vector2(0.0f, 0.0f),
                                           EnemyTama00.EnemyTama00Category.Ito03,
                                           240);
                                // The seed's own slot is freed only after the children have
                                // claimed theirs, so it cannot be handed to one of them.
                                sctEnemyTama[iLpc].Enable = false;
                            }
                            else
                            {
                                sctEnemyTama[iLpc].Enable = false;
                            }
                            continue;
                        }
                    }
                    if (sctEnemyTama[iLpc].TamaTyp == EnemyTama00Category.ItoMoto)
                    {
                        // A live seed also bursts early, into the same four threads, when
                        // Map.MapChk returns false for its 12 by 12 box or the player comes within
                        // twice its radius, 16 units.
                        if (Map.MapChk(new Rectangle(-6, 6, 12, 12), sctEnemyTama[iLpc].vec2Pos) == false ||
                            Game.Instance.Player.PlayerKyori(sctEnemyTama[iLpc].vec2Pos) < sctEnemyTama[iLpc].fltAtariR * 2)
                        {
                            funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(-1.0f * sctEnemyTama[iLpc].fltAtariR,
                                                                      sctEnemyTama[iLpc].fltAtariR),
                                       new Vector2(0.0f, 0.0f),
                                       EnemyTama00.EnemyTama00Category.Ito00,
                                       240);
                            funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(-1.0f * sctEnemyTama[iLpc].fltAtariR,
                                                                      -1.0f * sctEnemyTama[iLpc].fltAtariR),
                                       new Vector2(0.0f, 0.0f),
                                       EnemyTama00.EnemyTama00Category.Ito01,
                                       240);
                            funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(sctEnemyTama[iLpc].fltAtariR,
                                                                      sctEnemyTama[iLpc].fltAtariR),
                                       new Vector2(0.0f, 0.0f),
                                       EnemyTama00.EnemyTama00Category.Ito02,
                                       240);
                            funcEnable(sctEnemyTama[iLpc].vec2Pos + new Vector2(sctEnemyTama[iLpc].fltAtariR,
                                                                      -1.0f * sctEnemyTama[iLpc].fltAtariR),
                                       new Vector2(0.0f, 0.0f),
                                       EnemyTama00.EnemyTama00Category.Ito03,
                                       240);
                            sctEnemyTama[iLpc].Enable = false;
                            // Skips the bomb, laser, map and drawing steps for the seed that just
                            // burst.
                            continue;
                        }
                    }

                    //爆弾と当たると消える
                    if (sctEnemyTama[iLpc].Enable &&
                        Game.Instance.Player.PlayerItem.IntBomb00Time > 0 &&
                        Game.Instance.Player.PlayerKyori(sctEnemyTama[iLpc].vec2Pos) < Item.IntBomb00Kyori)
                    {
                        // Bomb clearing applies to every type, threads and lasers included, and
                        // compares the player's distance to vec2Pos with Item.IntBomb00Kyori; the
                        // effect appears at the shifted center.
                        new EffectBakuhatu(new Vector2(sctEnemyTama[iLpc].vec2Pos.X + sctEnemyTama[iLpc].fltAtariR,
                                                       sctEnemyTama[iLpc].vec2Pos.Y + sctEnemyTama[iLpc].fltAtariR),
                                           1,
                                           false,
                                           false);
                        sctEnemyTama[iLpc].Enable = false;
                    }
                    //自分レーザーと当たると消える
                    else if (sctEnemyTama[iLpc].Enable &&
                        PlayerTama.PlayerSLaserHantei(sctEnemyTama[iLpc].fltAtariR, sctEnemyTama[iLpc].vec2Pos))
                    {
                        // The player-laser check is given vec2Pos itself, not the shifted center
                        // that the shot hit tests use.
                        new EffectBakuhatu(new Vector2(sctEnemyTama[iLpc].vec2Pos.X + sctEnemyTama[iLpc].fltAtariR,
                                                       sctEnemyTama[iLpc].vec2Pos.Y + sctEnemyTama[iLpc].fltAtariR),
                                           1,
                                           false,
                                           false);
                        sctEnemyTama[iLpc].Enable = false;
                    }
                    //マップと当たると消える
                    else if (sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.ItoMoto &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.Ito00 &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.Ito01 &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.Ito02 &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.Ito03 &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.Laser00 &&
                        sctEnemyTama[iLpc].TamaTyp != EnemyTama00.EnemyTama00Category.LaserUe00 &&
                        sctEnemyTama[iLpc].Enable &&
                        !Map.MapChk(new Rectangle(0, 0, 16, 16),
                           new Vector2(sctEnemyTama[iLpc].vec2Pos.X + sctEnemyTama[iLpc].fltAtariR,
                           sctEnemyTama[iLpc].vec2Pos.Y - sctEnemyTama[iLpc].fltAtariR)))
                    {
                        // Thread and laser types are exempt from this map check; for the rest, the
                        // 16 by 16 box is tested at (X + R, Y - R), and removal here creates no
                        // explosion.
                        sctEnemyTama[iLpc].Enable = false;
                    }
                    //表示
                    else if (sctEnemyTama[iLpc].Enable)
                    {
                        // Reached only when none of the removal branches above fired, so a bullet
                        // removed on this tick is not drawn; the window matches the one used while
                        // paused.
                        Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                        if (objCamera.Center.X - 600 < sctEnemyTama[iLpc].vec2Pos.X && sctEnemyTama[iLpc].vec2Pos.X < objCamera.Center.X + 500 &&
                            objCamera.Center.Y - 400 < sctEnemyTama[iLpc].vec2Pos.Y && sctEnemyTama[iLpc].vec2Pos.Y < objCamera.Center.Y + 300)
                        {
                            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.EnemyTama,
                                                                   sctEnemyTama[iLpc].vec2Pos,
                                                                   vecEnemyTama00Img[(int)sctEnemyTama[iLpc].TamaTyp],
                                                                   false, sctEnemyTama[iLpc].fltR);
                        }
                    }
                }
            }
        }//end_function
    }
}
