/*
 * Defines an enemy alien that adds itself to a shared static linked list and to the game world. On
 * each tick it takes damage from the player's bomb and shots, chooses animations, fires enemy
 * lasers and moves by the current step of its EnemyAICore pattern. The static helpers scan the
 * shared list for counts, nearest neighbours and hit tests, so EnemyAlienInit has to create the
 * list before any alien is constructed. Movement is clipped against Map.MapChk one axis at a time,
 * and animation changes go through SetAnimation, which swaps the running action on the tiled
 * sprite. Every tick, paused or not, a visible alien inside a window around the camera registers
 * its position and tile with Game.Instance.SpriteBatchEnemy.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using Sce.PlayStation.HighLevel.UI;

namespace TowerAndShooting2
{
    /// <summary>
    /// Alienクラス
    /// </summary>
    /// <remarks>
    /// ゲーム内の敵キャラ”Alien”用のクラスです。
    /// ゲームエンティティを継承しています。
    /// エイリアンの初期化、生成、移動、発射、破壊、キャラ描画処理…
    /// </remarks>
    /// <list type="bullet">
    ///    <item><term>[使用素材一覧]</term>
    ///    <description>
    ///        本クラスでは、以下の素材を使用<br/>
    ///        ・Alien
    ///    </description>
    ///    </item>
    ///    <item><term>[キー操作仕様]</term>
    ///    <description>
    ///        ・特になし<br/>
    ///    </description>
    ///    </item>
    /// </list>
    public class EnemyAlien : GameEntity
    {
        /// <summary>
        /// Alienの現在HP
        /// </summary>
        public int IntHP;
        /// <summary>
        /// プレイヤーの角度
        /// </summary>
        public float PPlayerR;
        /// <summary>
        /// Alienクラスのインスタンス
        /// </summary>
        /// <remarks>
        /// 登録されたエイリアンキャラの情報です。
        /// </remarks>
        /// <example>
        /// <code>
        ///     Alienクラスのインスタンス一覧
        /// </code>
        /// </example>
        public static LinkedList<EnemyAlien> EnemyAliens
        {
            // Shared registry of live aliens. Each constructor adds the new alien at the front,
            // and an alien removes itself when its HP drops below zero. Only EnemyAlienInit and
            // EnemyAlien1banTikai test the list for null, so the other helpers and the constructor
            // expect EnemyAlienInit to have run first.
            set;
            get;
        }
        /// <summary>
        /// Alienクラスの最大値を求める
        /// </summary>
        /// <param name="">なし</param>
        /// <returns>int型         ：ALIENクラスの最大値</returns>
        /// <remarks>
        /// sprAlienクラスの最大値を求めます。
        /// </remarks>
        public static int Max()
        {
            // Counts by walking the list, so the result equals the list's Count, and an empty list
            // gives 0.
            int intCnt = 0;
            foreach (EnemyAlien objAlien in EnemyAliens)
            {
                intCnt++;
            }
            return intCnt;
        }
        /// <summary>
        /// A自分から発生したアリーンの個数を計算する
        /// </summary>
        /// <param name="aintGenerator">     int             発生器の番号</param>
        /// <returns>int型         ：自分から出てきた敵の数</returns>
        /// <remarks>
        /// 指定した発生器から出てきたAlienの数を求めます。
        /// </remarks>
        public static int AlienMax(int aintGenerator)
        {
            int intCnt = 0;
            foreach (EnemyAlien objAlien in EnemyAliens)
            {
                // Only aliens whose IntGeneratorNo matches are counted; aliens built without the
                // second constructor argument carry generator 0.
                if(aintGenerator==objAlien.IntGeneratorNo)intCnt++;
            }
            return intCnt;
        }
        /// <summary>
        /// 敵Alienクラスの1番近い敵の座標を取得する
        /// </summary>
        /// <param name="vecPos">Vector2      ：自分の座標</param>
        /// <returns>Vector2型     ：一番近い敵の座標</returns>
        /// <remarks>
        ///  敵Alienクラスの1番近い敵の座標を取得します。
        /// </remarks>
        public static Sce.PlayStation.Core.Vector2 EnemyAlien1banTikai(Sce.PlayStation.Core.Vector2 vecPos)
        {
            // Serves as both the search limit and the running minimum: aliens 1000 or more away
            // are never chosen, so if none is closer the (0,0) default below is returned.
            float fltMax = 1000.0f;
            Sce.PlayStation.Core.Vector2 vecTikai = new Sce.PlayStation.Core.Vector2(0.0f,0.0f);

            // A missing list returns the (0,0) default without searching.
            if (EnemyAliens == null) return vecTikai;

            foreach (EnemyAlien objAlien in EnemyAliens)
            {
                // Distance is measured from each alien's Position, which sits fltAtariR up and
                // left of its centre, and the returned point is also that Position rather than the
                // centre.
                float fltKyori = objAlien.EnemyAlienKyori(vecPos);
                // Strict less-than keeps the first alien found when two are equally close, and
                // because the constructor uses AddFirst, the scan visits the newest aliens first.
                if (fltKyori < fltMax)
                {
                    fltMax = fltKyori;
                    vecTikai = objAlien.Position;
                }
            }
            return vecTikai;
        }
        /// <summary>
        /// 敵Alienクラスの1番近い敵の座標を取得する(自分以外)
        /// </summary>
        /// <param name="objAlien">Alien      ：自分の座標</param>
        /// <returns>Vector2型     ：一番近い敵の座標</returns>
        /// <remarks>
        ///  敵Alienクラスの1番近い敵の座標(自分以外)を取得します。
        /// </remarks>
        public static Sce.PlayStation.Core.Vector2 EnemyAlienJibunIgaide1banTikai(EnemyAlien objAlien)
        {
            // Uses the same 1000 limit and (0,0) default as EnemyAlien1banTikai, and Tick treats a
            // (0,0) result as no neighbour.
            float fltMax = 1000.0f;
            Sce.PlayStation.Core.Vector2 vecTikai = new Sce.PlayStation.Core.Vector2(0.0f, 0.0f);

            foreach (EnemyAlien objEnemy in EnemyAliens)
            {
                float fltKyori = objEnemy.EnemyAlienKyori(objAlien.Position);
                // The alien itself is always at distance 0 and would win the comparison, so the
                // reference check is what excludes it.
                if (fltKyori < fltMax && objEnemy!=objAlien)
                {
                    fltMax = fltKyori;
                    vecTikai = objEnemy.Position;
                }
            }
            return vecTikai;
        }
        /// <summary>
        /// 敵Alienクラスの判定
        /// </summary>
        /// <param name="fltHantei">float      ：判定距離</param>
        /// <param name="vecPosition">Vector2       ：自分の座標</param>
        /// <returns>bool型     ：敵判定 trueはあたり、falseはあたらない</returns>
        /// <remarks>
        ///  敵Alienクラスの判定します。
        /// </remarks>
        public static bool EnemyAlienHantei(float fltHantei, Sce.PlayStation.Core.Vector2 vecPosition)
        {
            // Stops at the first overlapping alien, so one call reports and explodes at most one
            // alien even when several overlap.
            foreach (EnemyAlien objEnemy in EnemyAliens)
            {
                // Each alien is tested as a circle of radius fltAtariR around its centre (Position
                // plus fltAtariR on both axes) against the caller's circle of radius fltHantei at
                // vecPosition.
                if (PlayerTama.TamaHantei(objEnemy.fltAtariR, new Sce.PlayStation.Core.Vector2(objEnemy.Position.X + objEnemy.fltAtariR, objEnemy.Position.Y + objEnemy.fltAtariR), fltHantei, vecPosition))
                {
                    // The kind-7 explosion is placed at that same centre; this method changes no
                    // alien's HP.
                    new EffectBakuhatu(new Sce.PlayStation.Core.Vector2(objEnemy.Position.X+objEnemy.fltAtariR, objEnemy.Position.Y+objEnemy.fltAtariR), 7);
                    return true;
                }
            }
            // With an empty list, or no overlap, the result is false.
            return false;
        }
        /// <summary>
        /// 敵Alienクラスを初期化する
        /// </summary>
        /// <param name="なし">              </param>
        /// <returns>なし          </returns>
        /// <remarks>
        ///  敵Alienクラスの初期化を行います。
        /// </remarks>
        public static void EnemyAlienInit()
        {
            // The first call only creates the list; later calls empty it.
            if (EnemyAliens == null)
            {
                EnemyAliens = new LinkedList<EnemyAlien>();
            }
            else
            {
                foreach (EnemyAlien objAlien in EnemyAliens)
                {
                    // Every registered alien gets Die while the list still holds it, and only
                    // afterwards is the list emptied.
                    objAlien.Die();
                }
                // The count is taken before removing because Count shrinks with each RemoveFirst;
                // the Clear that follows leaves the list empty in any case.
                int intCounter = EnemyAliens.Count;
                for (int intI = 0; intI < intCounter; intI++)
                {
                    EnemyAliens.RemoveFirst();
                }
                EnemyAliens.Clear();
            }
        }
        /// <summary>
        /// Spriteクラスのアニメーション再生を実行する
        /// </summary>
        /// <param name="なし">              </param>
        /// <remarks>
        /// 敵Alienクラスのアニメーション再生を実行します。
        /// </remarks>
        public SpriteTile Sprite { set; get; }
        /// <summary>
        /// Spriteクラスの情報を設定する
        /// </summary>
        /// <param name="なし">              </param>
        /// <remarks>
        /// 敵Alienクラスの情報を設定します。
        /// </remarks>
        public Dictionary<string, Support.AnimationAction> AnimationTable { set; get; }
        /// <summary>
        /// Spriteクラスのアニメーション名を取得する
        /// </summary>
        /// <param name="なし">              </param>
        /// <returns>string     ：アニメーションの文字列</returns>
        /// <remarks>
        /// 敵Alienクラスのアニメーション名を取得します。
        /// </remarks>
        public string CurrentAnimation { set; get; }
        #region 敵Alien関連処理
        //定数
        const int cintHPMax = 16;

        /// <summary>
        /// fltAtariR (32) is both the collision radius and the offset from Position to the centre,
        /// so centre = Position + (32, 32). The constructor, hit tests, explosions and laser
        /// origins all add or subtract it.
        /// </summary>
        public float fltAtariR = 32;//当たり判定
        /// <summary>
        /// 敵Alienクラスのと移動用の矩形作成
        /// </summary>
        public Rectangle RecAtari = new Rectangle(4, -4, 56, 52);
        #region コンストラクタ
        /// <summary>
        /// 敵Alienクラスの初期化
        /// </summary>
        /// <param name="なし">              </param>
        /// <returns>EnemyAlienクラスのインスタンス</returns>
        /// <remarks>
        /// 敵Alienクラスの初期化を実行します。
        /// </remarks>
        public EnemyAlien(Sce.PlayStation.Core.Vector2 aVecPos,int aIntGeneratorNo=0)
        {
            // The caller passes the centre. For (100, 200), Position becomes (68, 168), and every
            // later Position + fltAtariR gives back (100, 200). Field initialisers run before this
            // body, so fltAtariR is already 32 here.
            Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
            IntGeneratorNo = aIntGeneratorNo;
            EnemyAlienAddChild();
            // enemyAI is assigned only after EnemyAlienAddChild has registered the alien, and the
            // first AI step is the no-movement pattern set just below. Tick then calls
            // EnemyAIShift or picks a new pattern whenever IsClear reports true.
            enemyAI = new EnemyAICore(8);
                     
            //移動無し設定
            enemyAI.EnemyAINotMov();
        }
        #endregion
        #region クラス内共通メソッド
        /// <summary>
        /// テクスチャを貼り付け、アニメーションパターンを作成する
        /// </summary>
        /// <param name="なし">              </param>
        /// <remarks>
        /// 敵Alienクラスのアニメーションテクスチャ付けと作成を行います。
        /// </remarks>
        public void EnemyAlienAddChild()
        {
            //Sprite初期化
            Sprite = Support.TiledSpriteFromFile("/Application/assets/Alien05.png", 8, 4);

            // Frames come from a sheet cut into 8 by 4 tiles. Each facing uses one block of 8
            // indices (right 0 to 7, left 8 to 15, down 16 to 23, up 24 to 31), with Idle, Walk,
            // Attack and Damage in the same order. Every name later passed to SetAnimation must be
            // one of these 16 keys, or the dictionary lookup throws.
            Dictionary<string, Support.AnimationAction> table = new Dictionary<string, Support.AnimationAction>();
            //上向き
            table.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
            // Walk entries are the only ones created with the looping flag true and 0 as the last
            // argument; the other three actions of each facing end with that facing's first tile
            // index.
            table.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 0.25f, 0, true, 0));
            table.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
            table.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, (2.0f / 15.0f), 5, false, 24));
            //下向き
            table.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
            table.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 0.25f, 0, true, 0));
            table.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
            table.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, (2.0f / 15.0f), 5, false, 16));
            //左向き
            table.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));
            table.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, 0.25f, 0, true, 0));
            table.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
            table.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, (2.0f / 15.0f), 5, false, 8));
            //右向き
            table.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false, 0));
            table.Add("RightWalk", new Support.AnimationAction(Sprite, 1, 3, 0.25f, 0, true, 0));
            table.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1, false, 0));
            table.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8, (2.0f / 15.0f), 5, false, 0));
            //メンバ変数へ渡してアニメーションセット
            AnimationTable = table;
            // CurrentAnimation is still null here, so SetAnimation skips stopping a previous
            // action.
            SetAnimation("DownIdle");

            //HP初期化
            IntHP = cintHPMax;

            // AddFirst puts the newest alien at the head, so every scan of EnemyAliens visits
            // aliens from newest to oldest.
            EnemyAliens.AddFirst(this);

            Game.Instance.World.AddChild(this);//ゲーム内に登録
        }
        
        #endregion

        #region 敵Alien移動処理
        /// <summary>
        /// 敵AlienのAI
        /// </summary>
        public EnemyAICore enemyAI;
        /// <summary>
        /// IntGeneratorNo is the spawning generator's number; AlienMax counts aliens by it, and
        /// each kill passes it to DropItem.DropItemHoming.
        /// </summary>
        public int IntGeneratorNo;
        /// <summary>
        /// 敵Alienクラスのターゲット距離求める
        /// </summary>
        /// <param name="vecEntity"></param>
        /// <returns>敵のターゲット距離</returns>
        /// <remarks>
        /// 敵Alienクラスのターゲット距離を求めます。
        /// </remarks>
        public float EnemyAlienKyori(Sce.PlayStation.Core.Vector2 vecEntity)
        {
            // Plain Euclidean distance from this alien's Position; for example, Position (3, 4)
            // against (0, 0) gives 5.
            Sce.PlayStation.Core.Vector2 vecKyori = new Sce.PlayStation.Core.Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);
            return Sce.PlayStation.Core.FMath.Sqrt((vecKyori.X * vecKyori.X) + (vecKyori.Y * vecKyori.Y));
        }
        /// <summary>
        /// 移動禁止領域を考慮した移動
        /// </summary>
        /// <param name="fltMovX">float      ：現在のX方向の移動距離</param>
        /// <param name="fltMovY">float      ：現在のY方向の移動距離</param>
        /// <returns>なし          </returns>
        /// <remarks>
        /// 移動禁止領域の計算を行い、移動できる距離だけ移動します。
        /// </remarks>
        private void MovChk(float fltMovX, float fltMovY)
        {
            // Each axis is handled separately. The integer part of the step is tried first and
            // shrunk by 1 until Map.MapChk accepts the rectangle at that offset, so the alien
            // moves as far as the map allows, up to the truncated distance. For example, fltMovX
            // 2.7 tries +2 and then +1; if both fail, X stays unchanged.
            if (fltMovX > 0)
            {
                // The int cast truncates toward zero, so a step smaller than 1 (such as 0.6) moves
                // nothing on that axis, and −1.9 becomes −1 in the branch below.
                for (int i = (int)fltMovX; i > 0; i--)
                {
                    //当たり判定
                    if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X + i, Position.Y)))
                    {
                        // A true result from MapChk is taken as a free position; the first
                        // accepted offset wins and the loop stops.
                        Position += new Sce.PlayStation.Core.Vector2((float)i, 0.0f);
                        break;
                    }
                }
            }
            else if (fltMovX < 0)
            {
                for (int i = (int)fltMovX; i < 0; i++)
                {
                    //当たり判定
                    if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X + i, Position.Y)))
                    {
                        Position += new Sce.PlayStation.Core.Vector2((float)i, 0.0f);
                        break;
                    }
                }
            }

            // Y is tested after X has already moved, so the Y check uses the new X.
            if (fltMovY > 0)
            {
                for (int i = (int)fltMovY; i > 0; i--)
                {
                    //当たり判定
                    if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X, Position.Y + i)))
                    {
                        Position += new Sce.PlayStation.Core.Vector2(0.0f, (float)i);
                        break;
                    }
                }
            }
            else if (fltMovY < 0)
            {
                for (int i = (int)fltMovY; i < 0; i++)
                {
                    //当たり判定
                    if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X, Position.Y + i)))
                    {
                        Position += new Sce.PlayStation.Core.Vector2(0.0f, (float)i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// IntAttackCount counts ticks until the next Attack00 or Attack01 shot. It starts at 0, so
        /// the first such shot comes on the second tick that reaches the counter.
        /// </summary>
        private int IntAttackCount = 0;
        /// <summary>
        /// Spriteのアニメーション名選択と移動関連の計算
        /// </summary>
        /// <param name="なし">              </param>
        /// <returns>なし          </returns>
        /// <remarks>
        /// Spriteのアニメーション名選択と移動関連の計算を行います。
        /// </remarks>
        public override void Tick(float dt)
        {
            // While paused, the alien takes no damage and does not move, fire or change AI; it is
            // only registered for drawing.
            if (Game.Instance.FlgPause)
            {
                if (Visible)
                {
                    Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D cam = (Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D)Director.Instance.CurrentScene.Camera;
                    // The window is uneven around the camera centre: X must lie between centre−600
                    // and centre+500, and Y between centre−400 and centre+300, both bounds
                    // exclusive, tested against Position rather than the alien's centre.
                    if (cam.Center.X - 600 < Position.X && cam.Center.X + 500 > Position.X
                        && cam.Center.Y - 400 < Position.Y && cam.Center.Y + 300 > Position.Y)
                    {
                        //描画時にpadding値を足して本来の表示位置になるように調整する
                        Game.Instance.SpriteBatchEnemy.Register(
                            SpriteBatchEnemyType.Alien,
                            Position, Sprite.TileIndex2D, Sprite.FlipU);
                    }
                }
            }
            else
            {
        #region プレイヤー弾との当たり判定
        // Bomb damage applies on every tick while the player's bomb timer is positive and the
        // alien is within Item.IntBomb00Kyori of the player, not once per bomb.
        if (Game.Instance.Player.PlayerItem.IntBomb00Time> 0)
        {
            if (Game.Instance.Player.PlayerKyori(Position) < Item.IntBomb00Kyori)
            {
                new EffectBakuhatu(new Sce.PlayStation.Core.Vector2(Position.X+ fltAtariR, Position.Y+ fltAtariR), 6);
                // At 10 per tick against 16 HP, HP goes 16 → 6 → −4, so a bomb kills on its second
                // tick in range. The test is below zero, so an alien left at exactly 0 survives.
                IntHP -= 10;
                if (IntHP < 0)
                {
                    // DropItem gets the first chance at a drop, using this alien's generator
                    // number, and DropShotItem is tried only when DropItem returns false.
                    if (!DropItem.DropItemHoming(Position, 15, 50, 60, 110, IntGeneratorNo))
                    {
                        DropShotItem.DropItemHoming(Position, 50, 90, 120, 130, 150, 160);
                    }
                    // A bomb kill scores 25, half of the 50 for a shot kill further down.
                    Game.Instance.Player.LngScore += 25;

                    //爆発エフェクトを少しずらした位置でカラフルに生成！
                    for (int intI = 0; intI < 2; intI++)
                    {
                        // intJ runs 5, 3, 1 and the outer loop repeats that twice, so six
                        // explosions of kinds 5, 3, 1, 5, 3, 1 all spawn at the centre.
                        for (int intJ = 5; intJ > 0; intJ -= 2)
                        {
                            new EffectBakuhatu(new Sce.PlayStation.Core.Vector2(this.Position.X + fltAtariR, Position.Y + fltAtariR), intJ);
                        }
                    }
                    // Die comes before removal from EnemyAliens, and the return skips the rest of
                    // Tick, including draw registration, for the dead alien.
                    Die();
                    EnemyAliens.Remove(this);
                    return;
                }
                // The damage animation starts only if the current animation is not a damage one,
                // or its action reports IsDefault, so repeated damage does not restart it on every
                // tick.
                if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
                {
                    SetAnimation(Anime.DamageAnime(CurrentAnimation));
                }
            }            
        }
        // Shots are checked even on a tick when the bomb already hurt the alien, so both can apply
        // together. A shot hit here skips the animation and AI section for this tick.
        if (PlayerTama.PlayerTamaHantei(fltAtariR, new Sce.PlayStation.Core.Vector2(Position.X + fltAtariR, Position.Y + fltAtariR)))
        {
            // At 3 per hit from 16, HP goes 13, 10, 7, 4, 1, −2, so the sixth hit kills.
            IntHP -= 3;
            if (IntHP < 0)
            {
                if (!DropItem.DropItemHoming(Position, 20, 60, 75, 125, IntGeneratorNo))
                {
                    DropShotItem.DropItemHoming(Position, 60, 100, 140, 160, 190, 200);
                }
                Game.Instance.Player.LngScore += 50;

                //爆発エフェクトを少しずらした位置でカラフルに生成！
                for (int intI = 0; intI < 2; intI++)
                {
                    for (int intJ = 5; intJ > 0; intJ -= 2)
                    {
                        new EffectBakuhatu(new Sce.PlayStation.Core.Vector2(this.Position.X + fltAtariR, Position.Y + fltAtariR), intJ);
                    }
                }
                Die();
                EnemyAliens.Remove(this);
                return;
            }
            else
            {
               if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
               {
                     SetAnimation(Anime.DamageAnime(CurrentAnimation));
               }
            }
        }
        else
        {
               
        #endregion
            #region アニメ選択と自機方向と物理演算で移動のアニメーション選択
            if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
            {
                float fltAtan2 = Game.Instance.Player.PlayerAtan2(Position);//Atan2を計算
                // When the counter is below 0 it resets to 6, so it counts 6 down to −1 and fires
                // on every 8th tick that reaches it. It resets even when neither Attack00 nor
                // Attack01 is the current attack, and it does not count while a damage animation
                // blocks this block.
                if (IntAttackCount < 0)
                {
                    IntAttackCount = 6;//弾の撃つ間隔決定
                    // Attack00 and Attack01 both fire a Laser00 from the centre with zero velocity
                    // and the negated player angle; they differ only in two numeric arguments (8
                    // and 2 against 10 and 5).
                    if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
                    {
                        EnemyTama00.EnemyTama00s.funcEnable(new Sce.PlayStation.Core.Vector2(Position.X + (fltAtariR / 1.0f) + (0.0f),Position.Y + (fltAtariR / 1.0f) + (0.0f)),
                            new Sce.PlayStation.Core.Vector2(0.0f, 0.0f), EnemyTama00.EnemyTama00Category.Laser00, 8, -fltAtan2,2);
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack01)
                    {
                        EnemyTama00.EnemyTama00s.funcEnable(new Sce.PlayStation.Core.Vector2(Position.X + (fltAtariR / 1.0f) + (0.0f), Position.Y + (fltAtariR / 1.0f) + (0.0f)),
                           new Sce.PlayStation.Core.Vector2(0.0f, 0.0f), EnemyTama00.EnemyTama00Category.Laser00, 10, -fltAtan2,5);
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }
                }
                else
                {
                    IntAttackCount--;
                }
                // Attack02 ignores the counter and fires on every tick this block runs. Its
                // velocity has length 7, with Sin for X and Cos for Y, the same direction the
                // approach movement uses.
                if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack02)
                {
                    EnemyTama00.EnemyTama00s.funcEnable(new Sce.PlayStation.Core.Vector2(Position.X + (fltAtariR / 1.0f) + (0.0f), Position.Y + (fltAtariR / 1.0f) + (0.0f)),
                        new Sce.PlayStation.Core.Vector2(7.0f*Sce.PlayStation.Core.FMath.Sin(fltAtan2), 7.0f * Sce.PlayStation.Core.FMath.Cos(fltAtan2)), EnemyTama00.EnemyTama00Category.Laser00, 180, -fltAtan2,3);
                    SetAnimation(Anime.AttackAnime(CurrentAnimation));
                }

                // Speed 2 splits into X = 2·sin and Y = 2·cos before MovChk truncates each part.
                // At 45° that is about (1.41, 1.41), so the alien moves 1 on each axis.
                if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
                {
                    // Approach and retreat move 2 units per tick through MovChk, so map walls
                    // stop them.
                    Sce.PlayStation.Core.Vector2 vecMov = new Sce.PlayStation.Core.Vector2(Sce.PlayStation.Core.FMath.Sin(fltAtan2) * 2f, Sce.PlayStation.Core.FMath.Cos(fltAtan2) * 2f);
                    MovChk(vecMov.X, vecMov.Y);
                    // The walk animation follows the requested step, not what MovChk allowed.
                    // SetAnimation is called only when the name changes, because it resets the
                    // action, and setting it on every tick would keep restarting it.
                    string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
                {
                    // Negating both parts sends the alien directly opposite to the approach
                    // direction.
                    Sce.PlayStation.Core.Vector2 vecMov = new Sce.PlayStation.Core.Vector2(Sce.PlayStation.Core.FMath.Sin(fltAtan2) * -2f, Sce.PlayStation.Core.FMath.Cos(fltAtan2) * -2f);
                    MovChk(vecMov.X, vecMov.Y);
                    string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
                {
                    // PlayerRight sidesteps at 90 degrees to the player direction at speed 2,
                    // again through MovChk.
                    Sce.PlayStation.Core.Vector2 vecMov = new Sce.PlayStation.Core.Vector2(Sce.PlayStation.Core.FMath.Sin(fltAtan2+(Sce.PlayStation.Core.FMath.PI/2.0f)) * -2f, Sce.PlayStation.Core.FMath.Cos(fltAtan2 + (Sce.PlayStation.Core.FMath.PI / 2.0f)) * -2f);
                    // Adding π/2 to the angle and negating gives a step perpendicular to the
                    // approach direction.
                    MovChk(vecMov.X, vecMov.Y);
                    string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
                {
                    // PlayerLeft sidesteps at speed 6 in the other perpendicular direction, also
                    // through MovChk so map walls stop it.
                    Sce.PlayStation.Core.Vector2 vecMov = new Sce.PlayStation.Core.Vector2(Sce.PlayStation.Core.FMath.Sin(fltAtan2 - (Sce.PlayStation.Core.FMath.PI / 2.0f)) * -6f, Sce.PlayStation.Core.FMath.Cos(fltAtan2 - (Sce.PlayStation.Core.FMath.PI / 2.0f)) * -6f);
                    MovChk(vecMov.X, vecMov.Y);
                    string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
                {
                   // playerR only stores the current angle in PPlayerR and does not move the
                   // alien; Tyokusin later travels along that stored heading.
                   PPlayerR = fltAtan2;                   
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
                {
                    // Tyokusin moves at 2·3 = 6 along PPlayerR, so it keeps the stored heading
                    // instead of tracking the player. The axis clipping below follows the same
                    // steps as MovChk.
                    Sce.PlayStation.Core.Vector2 vecMov = new Sce.PlayStation.Core.Vector2(Sce.PlayStation.Core.FMath.Sin(PPlayerR) * 2f*3f, Sce.PlayStation.Core.FMath.Cos(PPlayerR) * 2f*3f);
                    float fltMovX = vecMov.X;
                    float fltMovY = vecMov.Y;
                    if (fltMovX > 0)
                    {
                        for (int i = (int)fltMovX; i > 0; i--)
                        {
                            //当たり判定
                            if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X + i, Position.Y)))
                            {
                                Position += new Sce.PlayStation.Core.Vector2((float)i, 0.0f);
                                break;
                            }
                        }
                    }
                    else if (fltMovX < 0)
                    {
                        for (int i = (int)fltMovX; i < 0; i++)
                        {
                            //当たり判定
                            if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X + i, Position.Y)))
                            {
                                Position += new Sce.PlayStation.Core.Vector2((float)i, 0.0f);
                                break;
                            }
                        }
                    }
                    if (fltMovY > 0)
                    {
                        for (int i = (int)fltMovY; i > 0; i--)
                        {
                            //当たり判定
                            if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X, Position.Y + i)))
                            {
                                Position += new Sce.PlayStation.Core.Vector2(0.0f, (float)i);
                                break;
                            }
                        }
                    }
                    else if (fltMovY < 0)
                    {
                        for (int i = (int)fltMovY; i < 0; i++)
                        {
                            //当たり判定
                            if (Map.MapChk(RecAtari, new Sce.PlayStation.Core.Vector2(Position.X, Position.Y + i)))
                            {
                                Position += new Sce.PlayStation.Core.Vector2(0.0f, (float)i);
                                break;
                            }
                        }
                    }

                    // As in the other patterns, the animation follows the requested step even when
                    // the map blocked it.
                    string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
                else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
                {
                    // Next(0, 1000) yields 0 to 999, so the test against 500 splits the choice
                    // evenly. PPlayerR becomes the player angle minus or plus π/2, a heading at
                    // right angles to the player that only Tyokusin uses.
                    int intPlus = Game.Instance.Random.Next(0, 1000);
                    if (intPlus < 500)
                    {
                        PPlayerR = Game.Instance.Player.PlayerAtan2(Position) - (Sce.PlayStation.Core.FMath.PI / 2.0f);
                    }                    
                    else
                    {
                        PPlayerR = Game.Instance.Player.PlayerAtan2(Position) + (Sce.PlayStation.Core.FMath.PI / 2.0f);
                    }
                }
                else
                {
                    // Every other movement pattern, including the no-movement one set in the
                    // constructor, falls back to the name returned by Anime.IdleAnime.
                    string strAnime = Anime.IdleAnime(CurrentAnimation);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
            }
            // This block runs whenever no player shot hit this tick, even during a damage
            // animation. If IsClear is true a new pattern is chosen; otherwise EnemyAIShift is
            // called.
            if (enemyAI.IsClear())
            {
                // With no other alien within 1000, this returns (0,0), which is no neighbour.
                Sce.PlayStation.Core.Vector2 vecEnemyPos = EnemyAlienJibunIgaide1banTikai(this);
                // The truncated distance feeds the parity test below; for example, 301.7 becomes
                // 301, which is odd, so EnemyAIAlien00Renda is chosen.
                int intPlayerKyori = (int)Game.Instance.Player.PlayerKyori(Position);
                // Another alien closer than fltAtariR (32), measured between Positions, takes
                // priority over every player-based choice.
                if ((vecEnemyPos.X != 0 || vecEnemyPos.Y != 0) && EnemyAlienKyori(vecEnemyPos) < ((fltAtariR * 1)))
                {
                    enemyAI.EnemyAISeiton00();
                }
                else if (Game.Instance.Player.PlayerKyori(Position) > 450)
                {
                    // Only when no neighbour is that close does the player distance count, and
                    // above 450 this pattern is picked.
                    enemyAI.EnemyAITokusin01();                
                }
                else if (intPlayerKyori % 2 == 0)
                {
                    // Within 450, the choice alternates with the parity of the truncated distance,
                    // so a change of a single unit flips between the two patterns.
                    enemyAI.EnemyAIPlayerAlienLeft();
                }
                else
                {
                    enemyAI.EnemyAIAlien00Renda();
                }
            }
            else
            {
                enemyAI.EnemyAIShift();
            }
            #endregion
        }
            // Reached in the unpaused branch after all damage, AI and movement, so the sprite
            // batch receives the position after this tick's movement. The same camera window as in
            // the paused branch applies.
            if (Visible)
            {
                Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D cam = (Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D)Director.Instance.CurrentScene.Camera;
                if (cam.Center.X - 600 < Position.X && cam.Center.X + 500 > Position.X
                    && cam.Center.Y - 400 < Position.Y && cam.Center.Y + 300 > Position.Y)
                {
                    //描画時にpadding値を足して本来の表示位置になるように調整する
                    Game.Instance.SpriteBatchEnemy.Register(
                        SpriteBatchEnemyType.Alien,
                        Position, Sprite.TileIndex2D, Sprite.FlipU);
                }
            }
            }
}
        /// <summary>
        /// Spriteクラスのアニメーションをセットする
        /// </summary>
        /// <param name="なし">              </param>
        /// <remarks>
        /// Spriteクラスのアニメーションをセットします。
        /// </remarks>
        public void SetAnimation(string animation)
        {
            //Spriteにアニメーションをセットし、リセットする（初回の遅れを防ぐ）
            if (CurrentAnimation != null)
            {
                // The old action is stopped before the new one runs, so it no longer drives the
                // sprite.
                Sprite.StopAction(AnimationTable[CurrentAnimation]);
            }
            CurrentAnimation = animation;
            Sprite.RunAction(AnimationTable[animation]);
            // Reset follows RunAction, so the new animation starts from its beginning even when
            // the same name is set again, such as for a second attack.
            AnimationTable[animation].Reset();
        }
        #endregion
        
        #endregion
    }
}
