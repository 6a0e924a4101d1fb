/*
 * Runs each enemy tower. A static linked list holds every live tower, and the constructor adds
 * each new tower to that list and to the game world, so EnemyTowerInit must create the list first.
 * Each frame, Tick counts down a spawn delay, destroys the tower on terrain contact, and applies
 * bomb and player-bullet damage, with drops and score on death; otherwise it lets the EnemyAICore
 * script fire shots, move the tower and pick animations. When a script clears, AITyp picks the
 * next one from the player's position, and towers inside a window around the camera are registered
 * for batched drawing.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// A tower stores Position as its requested center minus fltAtariR on both axes, so hit tests,
    /// effects and drawing add an offset back to reach near the center.
    /// </summary>
    public class EnemyTower : GameEntity
    {
        public int IntHP = 0;//HP
        public EnemyAICore enemyAI;//AI

        /// <summary>
        /// TowerMax(int) counts towers by this value, and it is passed to DropItem.DropItemHoming
        /// when the tower dies.
        /// </summary>
        public int IntGeneratorNo = 0;//敵機発生器の識別ＮＯ
        /// <summary>
        /// Counted down by one on each unpaused Tick; while it is above zero the tower does nothing
        /// else and is not drawn outside pause. Example: starting at 300 gives 270 silent frames,
        /// one effect frame at exactly 30, then 29 more silent frames, and the tower goes active on
        /// frame 301; a start below 30 never plays the effects.
        /// </summary>
        public int IntWaitTime = 0;//復活時間
        /// <summary>
        /// Selects the rule Tick uses to load a new movement script whenever enemyAI reports it is
        /// clear; None loads nothing.
        /// </summary>
        public enum AICategory
        {
            None,//固定
            MovXp,//X軸移動+
            MovXm,//X軸移動-
            MovYp,//Y軸移動+
            MovYm,//Y軸移動-
        }
        public AICategory AITyp = AICategory.None;//AIの種類

        /// <summary>
        /// Starting HP; bomb hits subtract 10, bullet hits subtract 3, and death needs HP below
        /// zero, so one bomb hit kills (4−10=−6) while bullets need two (4→1→−2).
        /// </summary>
        const int cintHPMax = 4;//HP最大値

        //敵機のクラスステイック宣言
        private static LinkedList<EnemyTower> enemyTowers = null;

        /// <summary>
        /// Null until EnemyTowerInit runs; EnemyTowerHantei and both TowerMax overloads iterate it
        /// without a null check.
        /// </summary>
        public static LinkedList<EnemyTower> EnemyTowers
        {
            get
            {
                return enemyTowers;
            }
            set
            {
                enemyTowers = value;
            }
        }

        //全敵機数を知りたいんだ
        public static int TowerMax()
        {
            // Counts by walking the whole list, so the list must already exist.
            int intTowerMax = 0;
            foreach (EnemyTower objTower in EnemyTowers)
            {
                intTowerMax++;
            }

            return intTowerMax;
        }

        //指定発生器の敵機数を知りたいんだ
        public static int TowerMax(int aintGenerator)
        {
            // Counts only towers in the list whose IntGeneratorNo equals the argument.
            int intTowerMax = 0;

            foreach (EnemyTower objTower in EnemyTowers)
            {
                if (aintGenerator == objTower.IntGeneratorNo)
                {
                    intTowerMax++;
                }
            }

            return intTowerMax;
        }

        #region プレイヤ弾の手前に居る敵基地を知りたいナンダ
        //敵基地の手前に居る敵を知りたいナンダ
        public static Vector2 EnemyTower1banTikai(Vector2 vecPos)
        {
            // A tower counts only when its distance is under 1000, so if none is that close, or
            // the list is null or empty, the zero vector is returned.
            float fltKyoriMin = 1000.0f;//折り返し地点は1000
            Vector2 vecNo1 = new Vector2(0.0f, 0.0f);

            if (EnemyTowers == null)
            {
                return vecNo1;
            }

            foreach (EnemyTower objTower in EnemyTowers)
            {
                // Distance is measured to the stored Position, the offset corner rather than the
                // center, and that same Position is what gets returned.
                float Kyori = objTower.EnemyTowerKyori(vecPos);
                //比較
                if (Kyori < fltKyoriMin)
                {
                    fltKyoriMin = Kyori;
                    // Strict less-than keeps the first tower found on a tie; AddFirst puts newer
                    // towers at the front, so the newest of equally near towers wins.
                    vecNo1 = objTower.Position;
                }
                          
            }

            return vecNo1;

        }

        /// <summary>
        /// Tests each tower with PlayerTama.TamaHantei, using its radius fltAtariR and a point 32
        /// pixels right and down of Position against fltHantei and vecPosition. The first hit plays
        /// an explosion and returns true, so later towers are not tested and no HP changes here.
        /// </summary>
        public static Boolean EnemyTowerHantei(float fltHantei, Vector2 vecPosition)
        {
            foreach (EnemyTower objTower in EnemyTowers)
            {
                if (PlayerTama.TamaHantei(objTower.fltAtariR, new Vector2(objTower.Position.X + 32.0f, objTower.Position.Y + 32.0f), fltHantei, vecPosition))
                {
                    //Bakuhatu
                    new EffectBakuhatu(new Vector2(objTower.Position.X + objTower.fltAtariR, objTower.Position.Y + objTower.fltAtariR), 7, false);
                    return true;
                }
            }

            return false;
        }

       
        #endregion

        /// <summary>
        /// Serves both as the hit radius and as the offset between the requested center and the
        /// stored Position. Its initializer runs before the constructor body even though it is
        /// declared below the static methods, so the constructor sees 24.
        /// </summary>
        public float fltAtariR = 24.0f;//ダメージ判定円の大きさ


        #region アニメーション
        public SpriteTile Sprite { get; set; }

        /// <summary>
        /// Maps the twelve names built in EnemyTowerAddChild to actions; SetAnimation and Tick
        /// index it directly, so a name that was not added throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }

        public string CurrentAnimation { get; set; }

        #endregion

        #region 敵ベース距離
        public float EnemyTowerKyori(Vector2 vecEntity)
        {
            // Plain Euclidean distance between Position and the given point; e.g. Position (30,40)
            // against the origin gives 50.
            Vector2 vecKyori = new Vector2(this.Position.X - vecEntity.X, this.Position.Y - vecEntity.Y);
            return FMath.Sqrt((vecKyori.X * vecKyori.X) + (vecKyori.Y * vecKyori.Y));
        }

        

        #endregion

        //############敵基地############
        #region 敵基地リセット
        //敵基地リセット
        //リストの初期化
        public static void EnemyTowerInit()
        {
            // The first call creates the list; later calls kill and drop every tower in it.
            if (EnemyTowers == null)
            {
                EnemyTowers = new LinkedList<EnemyTower>();

                // Constructing a tower calls EnemyTowerAddChild, which pushes it onto the new list
                // and into the world, so it is removed and the list cleared right after.
                EnemyTower firstNode = new EnemyTower(new Vector2(0, 0), 99, 300, EnemyTower.AICategory.MovXm);

                // One tick with dt 0; unless the game is paused, the IntWaitTime of 300 sends it
                // into the plain countdown, so it only decrements the counter and returns.
                firstNode.Tick(0.0f);//ここは消すな
                firstNode.Die();

                EnemyTowers.Remove(firstNode);

                EnemyTowers.Clear();
            }
            else
            {
                //foreach用
                foreach (EnemyTower objTower in EnemyTowers)
                {
                    // Die runs inside the foreach and removal happens in a separate loop
                    // afterwards, because changing a LinkedList while enumerating it makes the
                    // enumerator throw InvalidOperationException.
                    objTower.Die();
                }

                // Count is read once into intMax because it shrinks with each RemoveFirst; testing
                // i against Count directly would stop after two of four towers.
                for (int intMax = EnemyTowers.Count, i = 0; i < intMax; i++)
                {
                    EnemyTowers.RemoveFirst();
                }
            }
        }

        #endregion

        #region 子追加
        //子追加
        public void EnemyTowerAddChild()
        {
            //Spriteの作成
            Sprite = Support.TiledSpriteFromFile("/Application/assets/Tower02.png", 4, 4);


            //ダメージ用アニメーション作成
            Dictionary<string, Support.AnimationAction> animationTable = new Dictionary<string, Support.AnimationAction>();

            // Each direction's entries take numbers from its own block of four on the 4×4 sheet
            // (right 0–3, left 4–7, down 8–11, up 12–15). Idle and Walk pass the block's first
            // number as both ends, Damage passes the other three, and the last argument is the
            // block's first number again.
            animationTable.Add("UpIdle", new Support.AnimationAction(Sprite, 12, 12, 1.0f / 2.0f, 1, false, 12));
            animationTable.Add("UpWalk", new Support.AnimationAction(Sprite, 12, 12, 1.0f / 3.0f, 1, false, 12));
            animationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 13, 15, 2.0f/15.0f, 5, false, 12));

            animationTable.Add("DownIdle", new Support.AnimationAction(Sprite, 8, 8, 1.0f / 2.0f, 1, false, 8));
            animationTable.Add("DownWalk", new Support.AnimationAction(Sprite, 8, 8, 1.0f / 3.0f, 1, false, 8));
            animationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 9, 11, 2.0f/15.0f, 5, false, 8));
            
            animationTable.Add("LeftIdle", new Support.AnimationAction(Sprite, 4, 4, 1.0f / 2.0f, 1, false, 4));
            animationTable.Add("LeftWalk", new Support.AnimationAction(Sprite, 4, 4, 1.0f / 3.0f, 1, false, 4));
            animationTable.Add("LeftDamage", new Support.AnimationAction(Sprite, 5, 7, 2.0f/15.0f, 5, false, 4));

            animationTable.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 1.0f / 2.0f, 1, false, 0));
            animationTable.Add("RightWalk", new Support.AnimationAction(Sprite, 0, 0, 1.0f / 3.0f, 1, false, 0));
            animationTable.Add("RightDamage", new Support.AnimationAction(Sprite, 1, 3, 2.0f/15.0f, 5, false, 0));

            AnimationTable = animationTable;
            // CurrentAnimation is still null here, so SetAnimation skips stopping a previous
            // action and just starts DownIdle.
            SetAnimation("DownIdle");

            // HP is set here rather than in the constructor, so every tower built through this
            // method starts at cintHPMax.
            IntHP = cintHPMax;

            // Joins the shared list and the world before the constructor has created enemyAI;
            // AddFirst needs EnemyTowerInit's list to already exist.
            EnemyTowers.AddFirst(this);
            Game.Instance.World.AddChild(this);
        }

        #endregion

        //コンストラクタ
        public EnemyTower(Vector2 aVecPos, int aIntGeneratorNo = 0, int aIntWaitTime = 0, AICategory aAITyp = AICategory.None)
        {

            // Subtracting the radius makes the given point the drawing center; e.g. a request for
            // (100,100) stores Position (76,76), and later code adds 24 back to reach (100,100).
            this.Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);//中心位置に画像を描くため

            this.IntGeneratorNo = aIntGeneratorNo;
            this.IntWaitTime = aIntWaitTime;

            this.AITyp = aAITyp;

            //敵1追加する
             EnemyTowerAddChild();

            #region AI初期化
            // Tick reads enemyAI.SctEnemyAI[0] on every active frame, so enemyAI must be assigned
            // before the first Tick.
            enemyAI = new EnemyAICore(8);
            enemyAI.EnemyAINotMov();
            #endregion

        }

        #region アニメーション切りかえ
        /// <summary>
        /// Stops the action for the current name, starts the new one and calls Reset on it, even
        /// when the name is unchanged; Tick compares names before calling to avoid that restart.
        /// </summary>
        public void SetAnimation(string animation)
        {

            if (CurrentAnimation != null)
            {
                Sprite.StopAction(AnimationTable[CurrentAnimation]);
            }
            CurrentAnimation = animation;
            Sprite.RunAction(AnimationTable[animation]);
            AnimationTable[animation].Reset();
        }
        #endregion

        //ダメージ判定範囲
        public Rectangle RecAtari = new Rectangle(4f, -4f, 56f, 52f);

        /// <summary>
        /// Order per frame is pause, formation countdown, terrain, bomb, bullet, then AI and
        /// movement only when no bullet hit, then draw registration; every early return also skips
        /// drawing for that frame.
        /// </summary>
        public override void Tick(float dt)
        {
            //ポーズ画面または設定更新中
            if (Game.Instance.FlgPause == true)
            {
                // While paused, only the draw is registered, with no countdown, damage or
                // movement; this holds even for a tower still forming, which is otherwise not
                // drawn.
                if (Visible == true)
                {
                    Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;

                    //画面内に来ていたら描画コマンドを入れる
                    if (camera.Center.X - 600.0f < this.Position.X && camera.Center.X + 500.0f > this.Position.X
                        && camera.Center.Y - 400.0f < this.Position.Y && camera.Center.Y + 300.0f > this.Position.Y)
                    {
                        // The window is lopsided around the camera center: X between Center.X−600
                        // and Center.X+500 and Y between Center.Y−400 and Center.Y+300, tested
                        // against Position rather than the center.
                        Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Tower, Position, Sprite.TileIndex2D, Sprite.FlipU);
                    }
                }

                return;
            }

            //形成中
            if (IntWaitTime == 30)
            {
                // Decrementing first sends the next tick to the plain countdown; the nested loops
                // play two rounds of effects with the arguments 5, 3 and 1, six in all.
                IntWaitTime--;

                //黒もや再生
                for (int intCount = 0; intCount < 2; intCount++)
                {
                    for (int i = 5; i > 0; i -= 2)
                    {
                        new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), i, false);
                    }
                }

                return;
            }
            //形成中
            else if (IntWaitTime > 0)
            {
                // Any other positive value only counts down; zero or a negative value falls
                // through to the active logic.
                IntWaitTime--;

                return;
            }

            //地形判定
            if (Map.MapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y)) == false)
            {
                //地形とあたってたら消しちゃう

                //bakuhatu
                for (int intCount = 0; intCount < 2; intCount++)
                {
                    for (int i = 5; i > 0; i -= 2)
                    {
                        new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), i, false);
                    }
                }

                //自殺
                Die();
                // Removing from EnemyTowers as well as calling Die keeps TowerMax and the search
                // helpers from seeing this tower, and the return skips the rest of Tick.
                EnemyTowers.Remove(this);
                return;
            }

            //プレイヤー爆弾判定
            if (Game.Instance.Player.PlayerItem.IntBomb00Time > 0)
            {
                //爆弾の爆発は550
                if (Game.Instance.Player.PlayerKyori(this.Position) < Item.IntBomb00Kyori)
                {
                    //bakuhatu
                    new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 6, false);

                    //ダメージ
                    IntHP = IntHP - 10;

                    //死んどる
                    if (IntHP < 0)
                    {
                        // Bomb damage applies on every frame the bomb timer runs and the tower is
                        // within Item.IntBomb00Kyori of the player. On death
                        // DropItem.DropItemHoming is tried first, and DropShotItem only when it
                        // returns false.
                        if (!DropItem.DropItemHoming(this.Position, 10, 40, 45, 100, IntGeneratorNo))
                        {
                            DropShotItem.DropItemHoming(this.Position, 50, 90, 100, 108, 113, 118);
                        }

                        // A bomb kill gives 25 points, half the 50 of a bullet kill.
                        Game.Instance.Player.LngScore = Game.Instance.Player.LngScore + 25;

                        //bakuhatu
                        for (int intCount = 0; intCount < 2; intCount++)
                        {
                            for (int i = 5; i > 0; i -= 2)
                            {
                                new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), i, false);
                            }
                        }

                        //自殺
                        Die();
                        EnemyTowers.Remove(this);
                        return;
                    }

                    // Starts the damage animation unless one is already playing that IsDefault
                    // does not report as default. A survivor does not return here, so the bullet
                    // test below still runs in the same frame.
                    if (Anime.ISDamage(CurrentAnimation) != true || AnimationTable[CurrentAnimation].IsDefault() == true)
                    {
                        SetAnimation(Anime.DamageAnime(CurrentAnimation));
                    }
                }
            }

            //弾判定
            if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR)) == true)
            {
                //HPを減らす
            IntHP = IntHP - 3;
            //死んどる
            if (IntHP < 0)
            {
                // Same death sequence as the bomb path, with different drop numbers and 50 points.
                if (!DropItem.DropItemHoming(this.Position, 10, 50, 58, 120, IntGeneratorNo))
                {
                    DropShotItem.DropItemHoming(this.Position, 60, 100, 115, 125, 133, 141);
                }

                Game.Instance.Player.LngScore = Game.Instance.Player.LngScore + 50;

                //bakuhatu
                for (int intCount = 0; intCount < 2; intCount++)
                {
                    for (int i = 5; i > 0; i -= 2)
                    {
                        new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), i, false);
                    }
                }

                //自殺
                Die();
                EnemyTowers.Remove(this);
                return;
            }

            // As in the bomb path, repeated hits do not restart a running damage animation.
            if (Anime.ISDamage(CurrentAnimation) != true || AnimationTable[CurrentAnimation].IsDefault() == true)
            {
                SetAnimation(Anime.DamageAnime(CurrentAnimation));
            }

            }
            else
            {
                //弾がなければアニメーションの切り替えをしていい
                if (Anime.ISDamage(CurrentAnimation) != true || AnimationTable[CurrentAnimation].IsDefault() == true)
                {
                    //アニメーション変更
                    float theta = Game.Instance.Player.PlayerAtan2(this.Position);

                    // This block runs only in frames without a bullet hit and without an
                    // unfinished damage animation, so a hit stops firing and movement. The shot
                    // velocity (3 sin θ, 3 cos θ) puts sine on X and cosine on Y, the same
                    // convention the move branches use.
                    if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
                    {
                        //弾発射
                        EnemyTama00.EnemyTama00s.funcEnable(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), new Vector2(3.0f * FMath.Sin(theta), 3.0f * FMath.Cos(theta)), EnemyTama00.EnemyTama00Category.Normal00, 720);
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }

                    //Move系///////////////////////
                    //プレイヤの方向に移動
                    if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
                    {
                        // Approach moves 2 pixels per frame along theta; the flee branch below
                        // uses the same vector negated.
                        Vector2 vecMov;

                        //プレイヤの方向に移動
                        vecMov = new Vector2(FMath.Sin(theta) * 2.0f, FMath.Cos(theta) * 2.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);
                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //逃げる
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
                    {
                        Vector2 vecMov;

                        //逃げ
                        vecMov = new Vector2(FMath.Sin(theta) * -2.0f, FMath.Cos(theta) * -2.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);
                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //右に移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
                    {
                        // The sideways moves rotate theta by a quarter turn and negate it;
                        // PlayerRight adds π/2 and PlayerLeft subtracts it, which gives opposite
                        // directions at the same 2-pixel speed.
                        Vector2 vecMov;

                        //右移動
                        vecMov = new Vector2(FMath.Sin(theta + FMath.PI / 2) * -2.0f, FMath.Cos(theta + FMath.PI / 2) * -2.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);
                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //左に移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
                    {
                        Vector2 vecMov;

                        //左移動
                        vecMov = new Vector2(FMath.Sin(theta - FMath.PI / 2) * -2.0f, FMath.Cos(theta - FMath.PI / 2) * -2.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);
                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }

                    //X+にのみ移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Xp)
                    {
                        Vector2 vecMov;

                        //X+移動
                        vecMov = new Vector2(8.0f, 0.0f);

                        // Axis moves go 8 pixels per frame, and a trail effect appears when the
                        // truncated coordinate after the move is a multiple of 19; e.g. X going
                        // from 144 to 152 (19×8) drops one. Because 8 and 19 share no factor, a
                        // whole-number start hits such a multiple once every 19 frames.
                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);

                        //移動した後もchipの中心に居る場合は軌跡を出す
                        if ((int)(this.Position.X) % 19 == 0) new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 5, false);

                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //X-にのみ移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Xm)
                    {
                        // Same as X+ with −8; C#'s truncating remainder is still zero at negative
                        // multiples of 19.
                        Vector2 vecMov;

                        //X-移動
                        vecMov = new Vector2(-8.0f, 0.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);

                        //移動した後もchipの中心に居る場合は軌跡を出す
                        if ((int)(this.Position.X) % 19 == 0) new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 5, false);

                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //Y+にのみ移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Yp)
                    {
                        Vector2 vecMov;

                        //Y+移動
                        vecMov = new Vector2(0.0f, 8.0f);

                        // The Y moves test the Y coordinate for the trail in the same way.
                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);

                        //移動した後もchipの中心に居る場合は軌跡を出す
                        if ((int)(this.Position.Y) % 19 == 0) new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 5, false);

                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //Y-にのみ移動
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Ym)
                    {
                        Vector2 vecMov;

                        //Y-移動
                        vecMov = new Vector2(0.0f, -8.0f);

                        this.Position = new Vector2(this.Position.X + vecMov.X, this.Position.Y + vecMov.Y);

                        //移動した後もchipの中心に居る場合は軌跡を出す
                        if ((int)(this.Position.Y) % 19 == 0) new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), 5, false);

                        String strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    //Move系///////////////////////

                    else
                    {
                        // With no move operation the name falls back to what Anime.IdleAnime
                        // returns for the current one, switched only when it differs.
                        String strAnime = Anime.IdleAnime(CurrentAnimation);

                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }

                }

                //基地もAI判定をするようにした
                if (enemyAI.IsClear() == true)
                {
                    // Retargeting sits outside the damage-animation check but inside the
                    // no-bullet-hit branch. For MovXp: if X plus 32 exceeds the player's X, the
                    // tower turns vertical toward the player (Yp when its Y is smaller); otherwise
                    // it loads the X+ script. E.g. tower X 100 and player X 200 give 132 < 200, so
                    // EnemyAIMovXp00 is loaded.
                    if (AITyp == AICategory.MovXp)
                    {
                        //プレイヤよりX+にいたらセットしなおし
                        if (this.Position.X + 32.0f > Game.Instance.Player.Position.X)
                        {
                            //Y軸も同じ時は非常に困るので
                            if (this.Position.Y < Game.Instance.Player.Position.Y)
                            {
                                enemyAI.EnemyAIMovYp01();
                            }
                            else
                            {
                                enemyAI.EnemyAIMovYm01();
                            }
                        }
                        else
                        {
                            enemyAI.EnemyAIMovXp00();
                        }
                    }
                    else if (AITyp == AICategory.MovXm)
                    {
                        //プレイヤよりX+にいたらセットしなおし
                        if (this.Position.X - 32.0f < Game.Instance.Player.Position.X)
                        {
                            //Y軸も同じ時は非常に困るので
                            if (this.Position.Y < Game.Instance.Player.Position.Y)
                            {
                                // MovXm mirrors MovXp: once X − 32 is below the player's X, the
                                // tower turns vertical toward the player.
                                enemyAI.EnemyAIMovYp01();
                            }
                            else
                            {
                                enemyAI.EnemyAIMovYm01();
                            }
                        }
                        else
                        {
                            enemyAI.EnemyAIMovXm00();
                        }
                    }
                    else if (AITyp == AICategory.MovYp)
                    {
                        //プレイヤよりX+にいたらセットしなおし
                        if (this.Position.Y + 32.0f > Game.Instance.Player.Position.Y)
                        {
                            //Y軸も同じ時は今度は非常に困るので
                            if (this.Position.X < Game.Instance.Player.Position.X)
                            {
                                // The Y categories swap roles: past the player on Y with the same
                                // 32 margin, the tower turns horizontal toward the player's X.
                                enemyAI.EnemyAIMovXp01();
                            }
                            else
                            {
                                enemyAI.EnemyAIMovXm01();
                            }
                        }
                        else
                        {
                            enemyAI.EnemyAIMovYp00();
                        }
                    }
                    else if (AITyp == AICategory.MovYm)
                    {
                        //プレイヤよりX+にいたらセットしなおし
                        if (this.Position.Y - 32.0f < Game.Instance.Player.Position.Y)
                        {
                            //Y軸も同じ時は今度は非常に困るので
                            if (this.Position.X < Game.Instance.Player.Position.X)
                            {
                                enemyAI.EnemyAIMovXp01();
                            }
                            else
                            {
                                enemyAI.EnemyAIMovXm01();
                            }
                        }
                        else
                        {
                            enemyAI.EnemyAIMovYm00();
                        }
                    }
                    else
                    {
                        //基本は固定だから
                    }

                }
                else
                {
                    // While the script is not clear, EnemyAIShift is called instead, once for each
                    // frame without a bullet hit.
                    enemyAI.EnemyAIShift();
                }

            }//弾チェックここまで//

            // Reached by every path that does not return, including frames with a bullet hit or a
            // damage animation, so a damaged but living tower is still drawn.
            if (Visible == true)
            {
                Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;

                //画面内に来ていたら描画コマンドを入れる
                if (camera.Center.X - 600.0f < this.Position.X && camera.Center.X + 500.0f > this.Position.X
                    && camera.Center.Y - 400.0f < this.Position.Y && camera.Center.Y + 300.0f > this.Position.Y)
                {
                    // Registers the stored Position, not the center, with Sprite's current tile
                    // index and FlipU flag, so the batch draws whichever frame the running
                    // animation last set.
                    Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Tower, Position, Sprite.TileIndex2D, Sprite.FlipU);
                }
    }
        }
    }
}
