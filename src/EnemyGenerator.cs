/*
 * Spawner entities placed in the world that each create one kind of enemy on a countdown, take
 * damage from player bullets and draw themselves near the camera. The static EnemyGenerators list
 * holds every live spawner. EnemyGeneratorInit must run before EnemyGeneratorsAdd or the static
 * queries, because they all use that list. EnemyGeneratorsAdd sets HP and a randomized first
 * countdown per category, then schedules Tick and attaches the spawner to the world. Each unpaused
 * Tick counts down, checks bullet hits, spawns when the countdown is negative and the per-index
 * cap allows, and registers a sprite inside a camera window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// While the game is paused, Tick only draws: the countdown, hit checks and spawning are
    /// skipped.
    /// </summary>
    public class EnemyGenerator : GameEntity
    {
        /// <summary>
        /// 敵発生機の種類
        /// </summary>
        public enum EnemyGeneratorCategory {
            /// <summary>
            /// Each value, cast to int, indexes vecEnemyGeneratorImg and, except GeneratorDamage,
            /// intEnemyOutWaits. None (0) selects the "draw nothing" image. GeneratorDamage (14) is
            /// only used to pick the flashing image.
            /// </summary>
            None       = 0x00,
            /// <summary>
            /// Values start at 1, so Generator00 reads intEnemyOutWaits[1] = 540 and image (4,6).
            /// </summary>
            Generator00 = 0x01,
            Generator01 = 0x02,
            Generator02 = 0x03,
            Generator03 = 0x04,
            Generator04 = 0x05,
            Generator05 = 0x06,
            Generator06 = 0x07,
            Generator07 = 0x08,
            Generator08 = 0x09,
            Generator09 = 0x0A,
            Generator10 = 0x0B,
            Generator11 = 0x0C,
            Generator12 = 0x0D,
            GeneratorDamage = 0x0E,

        }

        /// <summary>
        /// Selects the HP and first wait in EnemyGeneratorsAdd, the switch case in Tick and the
        /// sprite cell when drawing.
        /// </summary>
        public EnemyGeneratorCategory    EnemyGeneratorTyp;
        /// <summary>
        /// Passed unchanged to every SpriteBatchMap.Register call, both normal and flashing.
        /// </summary>
        public bool    FlipU;              //左右反転
        /// <summary>
        /// Handed to each spawned enemy and to the *Max count queries, so spawn caps are counted
        /// per index value.
        /// </summary>
        public int    index;                //何番目か
        /// <summary>
        /// Radius given to PlayerTamaHantei. It is also added to both coordinates of Position to
        /// place the explosion effects.
        /// </summary>
        public float    fltAtariR = 16.0f;    //当たり判定距離
        /// <summary>
        /// Position plus this offset is the hit-test centre, the point EnemyGenerator1banTikai
        /// returns and the origin EnemyGeneratorKyori measures from.
        /// </summary>
        public Vector2    vec2AtariOffset = new Vector2(32.0f, 32.0f);    //画像中心からの距離

        /// <summary>
        /// Loses 3 per hit and the spawner is destroyed only when it goes below zero, so HP 40
        /// survives 13 hits (40-39=1) and dies on the 14th (-2).
        /// </summary>
        public int    IntHP;
        /// <summary>
        /// Decremented once per unpaused Tick, even while hidden; a spawn is attempted whenever it
        /// is negative.
        /// </summary>
        public int    IntEnemyOutWait;    //次発射カウント
        /// <summary>
        /// Set to 90 by a hit and decremented only on visible ticks; while positive it drives the
        /// damage flashing.
        /// </summary>
        public int    IntDamageTime;

        // そのシーンに存在する敵発生機のリスト
        public static LinkedList<EnemyGenerator> EnemyGenerators { get; set; }

        #region 敵発生機画像パターン番号
        /// <summary>
        /// Sprite cell per category, indexed by the enum's int value: entry 0 draws nothing,
        /// entries 11 to 13 repeat entry 10's cell, and entry 14 is the damage image.
        /// </summary>
        public static Vector2i[]	vecEnemyGeneratorImg = new Vector2i[]{
            new Vector2i{X =  0, Y =  0},     //何も描画しない
            new Vector2i{X =  4, Y =  6},
            new Vector2i{X =  5, Y =  6},
            new Vector2i{X =  6, Y =  6},
            new Vector2i{X =  7, Y =  6},
            new Vector2i{X =  4, Y =  4},
            new Vector2i{X =  5, Y =  4},
            new Vector2i{X =  6, Y =  4},
            new Vector2i{X =  7, Y =  4},
            new Vector2i{X =  7, Y =  3},
            new Vector2i{X =  6, Y =  3},
            new Vector2i{X =  6, Y =  3},
            new Vector2i{X =  6, Y =  3},
            new Vector2i{X =  6, Y =  3},
            new Vector2i{X =  0, Y =  5}
        };
        #endregion
        #region 発生機ごとのカウント
        /// <summary>
        /// Base countdown per category, counted in Tick calls and indexed by the enum value (0 to
        /// 13). Tick resets to these values with no random part after each spawn.
        /// </summary>
        public static int[] intEnemyOutWaits = new int[]{
            0,
            540,
            720,
            840,
            660,
            1440,
            1680,
            1920,
            2160,
            1500,
            300,
            360,
            300,
            360,
        };
        #endregion

        /// <summary>
        /// 敵発生機の数を数える
        /// </summary>
        public static int EnemyGeneratorCount(EnemyGeneratorCategory aType){
            // Linear scan of the shared list. A foreach over a null list throws, so
            // EnemyGeneratorInit must have run first.
            int intNum = 0;
            foreach (EnemyGenerator objGenerator in EnemyGenerators)
            {
                if (objGenerator.EnemyGeneratorTyp == aType)
                {
                    ++intNum;
                }
            }
            return intNum;
        }
        /// <summary>
        /// 一番近い敵発生機の中心座標を求める
        /// </summary>
        public static Vector2 EnemyGenerator1banTikai(Vector2	vecPos){
            // Starting at 1000 means spawners 1000 or more away are never chosen. If none is
            // closer, the result stays (0,0), which callers cannot tell apart from a real centre
            // at the origin.
            float fltKyoriMin = 1000.0f;
            Vector2    vecTikai = new Vector2(0.0f, 0.0f);
            float fltKyori;
            foreach (EnemyGenerator objGenerator in EnemyGenerators)
            {
                // The strict < keeps the first of equally near spawners, and because spawners are
                // added with AddFirst that is the most recently added one.
                fltKyori = objGenerator.EnemyGeneratorKyori(vecPos);
                if (fltKyori < fltKyoriMin)
                {
                    fltKyoriMin = fltKyori;
                    vecTikai = objGenerator.Position + objGenerator.vec2AtariOffset;
                }
            }
            return vecTikai;
        }
        /// <summary>
        /// 直線距離を求める
        /// </summary>
        /// <param name="vecEntity">調べるエンティティの座標</param>
        public float EnemyGeneratorKyori(Vector2 vecEntity)
        {
            // (Position - vecEntity) + offset equals (Position + offset) - vecEntity, the distance
            // to the hit centre. Example: Position (100,50), vecEntity (132,82) gives
            // (-32,-32)+(32,32) = (0,0), so distance 0.
            Vector2 vecKyori = new Vector2(base.Position.X - vecEntity.X, base.Position.Y - vecEntity.Y) + vec2AtariOffset;
            return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
        }
        #region EnemyGenerators初期化
        /// <summary>
        /// Resets the shared list between scenes, keeping the same list object once it exists.
        /// </summary>
        public static void EnemyGeneratorInit()
        {
            // 敵発生機リストを初期化
            if (EnemyGenerators == null)
            {
                // The first call only creates the list; there is nothing to tear down yet.
                EnemyGenerators = new LinkedList<EnemyGenerator>();
            }
            else
            {
                foreach (EnemyGenerator objGenerator in EnemyGenerators)
                {
                    // Each spawner is killed before the nodes are dropped, so none keeps ticking
                    // or drawing after the reset.
                    objGenerator.Die(null);
                }
                // 連結リストのDIE
                for (int intMax = EnemyGenerators.Count, i = 0; i < intMax; ++i)
                {
                    EnemyGenerators.RemoveFirst();
                }
                EnemyGenerators.Clear();
            }
        }
        #endregion
        #region EnemyGenerators追加
        // 敵発生機の追加
        public static void EnemyGeneratorsAdd(int aIndex, EnemyGeneratorCategory	aEnemyGeneratorTyp,bool	aFlipU,
                            Vector2	aPosition)
        {

            // Requires EnemyGeneratorInit to have created the list, since AddFirst below would
            // otherwise fail on null.
            EnemyGenerator    AEnemyGenerator = new EnemyGenerator();
            AEnemyGenerator.index        = aIndex;
            AEnemyGenerator.Scale        = new Vector2(1f);
            // Clears any actions or schedules so the only scheduled callback is the Tick
            // registered below.
            AEnemyGenerator.StopAllActions();
            AEnemyGenerator.UnscheduleAll();
            AEnemyGenerator.EnemyGeneratorTyp        = aEnemyGeneratorTyp;
            AEnemyGenerator.FlipU        = aFlipU;
            AEnemyGenerator.Position        = aPosition;

            // Categories 00 to 04 add a random extra to the base wait, while 08 to 12 subtract
            // one, so their first spawn can come sooner. Example: Generator08 starts at 2160 minus
            // up to 1200. None and GeneratorDamage match no branch and keep HP 0 and wait 0, so
            // their first hit (0-3 = -3) destroys them.
            if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator00){
                AEnemyGenerator.IntHP    = 40;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 480);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator01){
                AEnemyGenerator.IntHP    = 50;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 600);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator02){
                AEnemyGenerator.IntHP    = 60;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 360);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator03){
                AEnemyGenerator.IntHP    = 40;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 480);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator04){
                AEnemyGenerator.IntHP    = 80;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 960);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator05){
                AEnemyGenerator.IntHP    = 90;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 960);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator06){
                AEnemyGenerator.IntHP    = 100;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 960);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator07){
                AEnemyGenerator.IntHP    = 120;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] + Game.Instance.Random.Next(0, 960);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator08){
                AEnemyGenerator.IntHP    = 180;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] - Game.Instance.Random.Next(0, 1200);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator09){
                AEnemyGenerator.IntHP    = 50;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] - Game.Instance.Random.Next(0, 240);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator10){
                AEnemyGenerator.IntHP    = 50;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] - Game.Instance.Random.Next(0, 240);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator11){
                AEnemyGenerator.IntHP    = 50;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] - Game.Instance.Random.Next(0, 240);
            }else if (AEnemyGenerator.EnemyGeneratorTyp == EnemyGeneratorCategory.Generator12){
                AEnemyGenerator.IntHP    = 50;
                AEnemyGenerator.IntEnemyOutWait        = intEnemyOutWaits[(int)aEnemyGeneratorTyp] - Game.Instance.Random.Next(0, 240);
            }
            // Newest spawners go to the front, which sets the iteration order of the static
            // queries and the Init teardown.
            EnemyGenerators.AddFirst(AEnemyGenerator);
            // シーン開始用スケジューラを登録
            Scheduler.Instance.Schedule(AEnemyGenerator,     AEnemyGenerator.Tick, 0.0f, false, 0);
            // Attaching to the world places the spawner in the scene alongside the Tick schedule
            // registered above.
            Game.Instance.World.AddChild(AEnemyGenerator);
        }
        #endregion
        #region Tick
        public override void Tick(float	dt)
        {
            // While paused, the spawner only redraws itself so it stays visible. Nothing counts
            // down and nothing is hit.
            if (Game.Instance.FlgPause)
            {
                if (this.Visible)
                {
                    Camera2D    objCamera = ((Camera2D)Director.Instance.CurrentScene.Camera);
                    // The window is asymmetric around the camera centre and tests Position, not
                    // the hit centre. Example: with centre (0,0), X must lie strictly between -600
                    // and 500 and Y strictly between -400 and 300.
                    if (objCamera.Center.X - 600.0f < base.Position.X
                    && objCamera.Center.X + 500.0f > base.Position.X
                    && objCamera.Center.Y - 400.0f < base.Position.Y
                    && objCamera.Center.Y + 300.0f > base.Position.Y)
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, base.Position,
                                    vecEnemyGeneratorImg[(int)this.EnemyGeneratorTyp ],
                                    FlipU);
                    }
                }
                return;
            }
            // This runs before the Visible check, so a hidden spawner keeps counting down. Once it
            // becomes visible with a negative wait, it spawns on its first tick if the cap allows.
            this.IntEnemyOutWait        -= 1;

            #region ダメージ判定
            // The hit test uses the offset centre. Generator08 spawners are never damaged.
            if ((PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(base.Position.X + vec2AtariOffset.X, base.Position.Y + vec2AtariOffset.Y)))
            && (this.EnemyGeneratorTyp != EnemyGeneratorCategory.Generator08))
            {
                IntHP    -= 3;
                IntDamageTime = 90;
                if (IntHP < 0)
                {
                    // DropShotItem is tried only when DropItem.DropItemHoming returns false.
                    if (!DropItem.DropItemHoming(base.Position, 40, 120, 135, 235, 99))
                    {
                        DropShotItem.DropItemHoming(base.Position, 80, 120, 140, 160, 175, 190);
                    }
                    Game.Instance.Player.LngScore += 200;
                    // The outer loop runs twice and the inner loop uses j = 5, 3, 1, giving six
                    // explosion effects, all at Position + (16,16).
                    for (int i = 0; i < 2; ++i)
                    {
                        for (int j = 5; j > 0; j -= 2)
                        {
                            // 破壊エフェクト
                            new EffectBakuhatu(new Vector2(base.Position.X + fltAtariR, base.Position.Y + fltAtariR), j, false, false);
                        }
                    }
                    // Removal from the list comes right after Die so the static queries no longer
                    // see this spawner. The return stops any spawning or drawing on this tick.
                    this.Die(null);
                    EnemyGenerators.Remove(this);
                    return;
                }
            }
            #endregion
            // Only visible spawners spawn, flash and draw; hidden ones still count down and can
            // still be hit.
            if (this.Visible)
            {
                #region Tick処理
                // Generator05, 06 and 07 have no case and fall to default, so they never spawn but
                // are still drawn and damaged.
                switch (this.EnemyGeneratorTyp) {
                    case EnemyGeneratorCategory.Generator00:
                        #region 幽霊
                        // When the wait is negative but the cap is full, the wait is not reset, so
                        // the spawn is retried on every tick until the count drops.
                        if (IntEnemyOutWait < 0)
                        {
                            // At most two ghosts may exist for this index at once.
                            if (EnemyGhost.GhostMax(index) < 2)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                // Ghosts are placed at Position + (32,32), while every other case
                                // uses (32,36).
                                new EnemyGhost(base.Position + new Vector2(32.0f, 32.0f),
                                               index, 0, false, EnemyGhost.AICategory.None);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator01:
                        #region イノシシ
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyInosisi.InosisiMax(index) < 2)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyInosisi(base.Position + new Vector2(32.0f, 36.0f),
                                                 index);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator02:
                        #region アメーバ小
                        if (IntEnemyOutWait < 0)
                        {
                            // This case allows up to six small amebas per index, the largest cap
                            // in the switch.
                            if (EnemyAmebaSmall.AmebaSmallMax(index) < 6)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyAmebaSmall(base.Position + new Vector2(32.0f, 36.0f),
                                                 index, EnemyAmebaSmall.AICategory.None);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator03:
                        #region アメーバ
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyAmeba.AmebaMax(index) < 2)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyAmeba(base.Position + new Vector2(32.0f, 36.0f), index);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator04:
                        #region 幽霊赤
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyGhostRed.GhostRedMax(index) < 2)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyGhostRed(base.Position + new Vector2(32.0f, 36.0f),
                                               index, 0, false);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator08:
                        #region からくり下から
                        if (IntEnemyOutWait < 0)
                        {
                            // Only one of these may exist per index at a time.
                            if (EnemyKarakuri00.EnemyKarakuri00Max(index) < 1)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyKarakuri00(base.Position + new Vector2(32.0f, 36.0f),
                                               index, EnemyKarakuri00.AICategory.None);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator09:
                        #region 浮遊
                        if (IntEnemyOutWait < 0)
                        {
                            // Generator09 to 12 all check TowerMax(index), so spawners sharing an
                            // index share a single tower cap. Only the AI category passed to
                            // EnemyTower differs between them.
                            if (EnemyTower.TowerMax(index) < 1)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyTower(base.Position + new Vector2(32.0f, 36.0f),
                                                 index, 0, EnemyTower.AICategory.MovXp);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator10:
                        #region 浮遊
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyTower.TowerMax(index) < 1)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyTower(base.Position + new Vector2(32.0f, 36.0f),
                                                 index, 0, EnemyTower.AICategory.MovXm);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator11:
                        #region 浮遊Y
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyTower.TowerMax(index) < 1)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyTower(base.Position + new Vector2(32.0f, 36.0f),
                                                 index, 0, EnemyTower.AICategory.MovYp);
                            }
                        }
                        #endregion
                        break;
                    case EnemyGeneratorCategory.Generator12:
                        #region 浮遊
                        if (IntEnemyOutWait < 0)
                        {
                            if (EnemyTower.TowerMax(index) < 1)
                            {
                                IntEnemyOutWait = intEnemyOutWaits[(int)this.EnemyGeneratorTyp];
                                new EnemyTower(base.Position + new Vector2(32.0f, 36.0f),
                                                 index, 0, EnemyTower.AICategory.MovYm);
                            }
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
                #endregion

                //点滅判定
                if (IntDamageTime > 0)    IntDamageTime--;

                // This is the same camera window as the paused branch.
                Camera2D    objCamera = ((Camera2D)Director.Instance.CurrentScene.Camera);
                if (objCamera.Center.X - 600.0f < base.Position.X
                && objCamera.Center.X + 500.0f > base.Position.X
                && objCamera.Center.Y - 400.0f < base.Position.Y
                && objCamera.Center.Y + 300.0f > base.Position.Y)
                {
                    // Alternates 4 ticks of the damage image with 4 ticks of the normal one.
                    // Example: a hit sets 90 and this tick lowers it to 89; 89 % 8 = 1, so the
                    // damage image shows, and it shows again at 83 to 80.
                    if ((IntDamageTime > 0) && ((IntDamageTime % 8)<4))
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, base.Position,
                                    vecEnemyGeneratorImg[(int)EnemyGeneratorCategory.GeneratorDamage],
                                    FlipU);
                    }
                    else
                    {
                        Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, base.Position,
                                    vecEnemyGeneratorImg[(int)this.EnemyGeneratorTyp],
                                    FlipU);
                    }
                }
            }
        }
        #endregion
    }
}
