/*
 * Defines a spider enemy that keeps every live spider in one shared static list, so the static
 * helpers can count spiders, find the nearest one and run hit tests against all of them. The
 * constructor centres the spider on the given point, loads its 16 directional animations, adds it
 * to the list and to the world, and sets up its AI. Each Tick applies bomb and bullet damage
 * first. On a tick with no bullet hit it runs the current AI move and then advances or replaces
 * the AI pattern. Every tick ends by handing the sprite to the enemy sprite batch if it is near
 * the camera. EnemySpiderInit must create the list before any spider is built or any static helper
 * runs.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// Position is the top-left corner of a box 2 * fltAtariR wide, so the centre used for hits and
    /// effects is always Position + (fltAtariR, fltAtariR).
    /// </summary>
    public class EnemySpider : GameEntity
    {
        /// <summary>
        /// Registry of live spiders. Spiders are added at the front when built and removed when
        /// they die in Tick, so it is ordered newest first.
        /// </summary>
        public static LinkedList<EnemySpider> EnemySpiders { get; set; }
        /// <summary>
        /// Counts by walking the list, so with three live spiders it returns 3. Enumerating a null
        /// list throws, so EnemySpiderInit must run first.
        /// </summary>
        public static int Max()
        {
            int intMax = 0;
            foreach (EnemySpider objSpider in EnemySpiders)
            {
                intMax++;
            }
            return intMax;
        }
        /// <summary>
        /// Counts only spiders built with the given generator number. For example, if spiders from
        /// generators 1, 1 and 2 are alive, SpiderMax(1) returns 2.
        /// </summary>
        public static int SpiderMax(int aintGenerator)
        {
            int intMax = 0;
            foreach (EnemySpider objSpider in EnemySpiders)
            {
                if (aintGenerator == objSpider.IntGeneratorNo)
                {
                    intMax++;
                }
            }
            return intMax;
        }
        //****************************************
        //[  [STATIC] METHOD                      ]
        //****************************************
        //========================================
        // プレイヤーから見て最も近いエネミーの場所を教える
        //========================================
        public static Vector2 EnemySpider1banTikai(Vector2 vecPos)
        {
            // Only spiders nearer than 1000 can win. If there are none, or the list is null, the
            // result is (0,0). The distance is measured to each spider's Position corner, not its
            // centre. Ties keep the earlier entry, which is the newer spider.
            float fltKyori = 1000;
            Vector2 vecTikai = new Vector2(0, 0);
            if (EnemySpiders == null)
            {
                return vecTikai;
            }
            foreach (EnemySpider objSpider in EnemySpiders)
            {
                float fltKyori2 = objSpider.EnemySpiderKyori(vecPos);
                if (fltKyori2 < fltKyori)
                {
                    fltKyori = fltKyori2;
                    vecTikai = objSpider.Position;
                }
            }
            return vecTikai;
        }
        //========================================
        // 自分以外で最も近いエネミーの場所を教える
        //========================================
        public static Vector2 EnemySpiderJibunIgaide1banTikai(EnemySpider objSpider)
        {
            // Uses the same search as EnemySpider1banTikai, skipping the given spider by
            // reference. It has no null check on the list, and it returns (0,0) when no other
            // spider is nearer than 1000.
            float fltKyori = 1000;
            Vector2 vecTikai = new Vector2(0, 0);
            foreach (EnemySpider objSpider2 in EnemySpiders)
            {
                float fltKyori2 = objSpider2.EnemySpiderKyori(objSpider.Position);
                if (fltKyori2 < fltKyori && objSpider2 != objSpider)
                {
                    fltKyori = fltKyori2;
                    vecTikai = objSpider2.Position;
                }
            }
            return vecTikai;
        }
        //========================================
        // 敵全員との当たり判定を確認する
        //========================================
        public static bool EnemySpiderHantei(float fltHantei, Vector2 vecPosition)
        {
            // Stops at the first spider whose circle overlaps the given one, so one call makes at
            // most one explosion and never changes HP.
            foreach (EnemySpider objSpider in EnemySpiders)
            {
                // Each spider is tested as a circle of radius fltAtariR at its centre, against the
                // caller's radius fltHantei at vecPosition.
                if (PlayerTama.TamaHantei(
                    objSpider.fltAtariR, new Vector2(objSpider.Position.X + objSpider.fltAtariR, objSpider.Position.Y + objSpider.fltAtariR),
                    fltHantei, vecPosition))
                {
                    new EffectBakuhatu(new Vector2(objSpider.Position.X + objSpider.fltAtariR, objSpider.Position.Y + objSpider.fltAtariR), 7, false, false);
                    return true;
                }
            }
            return false;
        }
        //========================================
        // 初期化処理
        //========================================
        public static void EnemySpiderInit()
        {
            // The first call creates the list. Later calls call Die on every current spider and
            // then empty the list, so a new stage starts with no spiders.
            if (EnemySpiders == null)
            {
                EnemySpiders = new LinkedList<EnemySpider>();
            }
            else
            {
                foreach (EnemySpider objSpider in EnemySpiders)
                {
                    objSpider.Die();
                }
                // Removes exactly the count taken before the loop, so the list is empty before
                // Clear runs.
                for (int i = 0, j = EnemySpiders.Count; i < j; i++)
                {
                    EnemySpiders.RemoveFirst();
                }
                EnemySpiders.Clear();
            }
        }
        //****************************************
        //[  PROPERTY                             ]
        //****************************************
        public SpriteTile Sprite { get; set; }
        /// <summary>
        /// Maps each animation name to its action. SetAnimation indexes it directly, so every name
        /// passed in must be one of the 16 keys added in EnemySpiderAddChild.
        /// </summary>
        public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
        public string CurrentAnimation { get; set; }
        /// <summary>
        /// Starting HP. With bullets at 3 damage, 22 drops to 1 after seven hits, and the eighth
        /// hit takes it to -2, which kills the spider.
        /// </summary>
        private const int cintHPMax = 22;
        public int IntHP;
        /// <summary>
        /// Set by the playerR and EnemyR moves and read later by the Tyokusin move, so it carries a
        /// heading from one AI step to the next.
        /// </summary>
        public float PPlayerR;//追いかける方角
        /// <summary>
        /// Plain Euclidean distance from this spider's Position to the given point, used by the
        /// nearest-spider searches.
        /// </summary>
        public float EnemySpiderKyori(Vector2 vecEntity)
        {
            Vector2 vecKyori = new Vector2(Position.X - vecEntity.X,
            Position.Y - vecEntity.Y);
            return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
        }
        /// <summary>
        /// Used both as the hit-circle radius and as the offset from Position to the centre. It is
        /// set before the constructor body runs, so the constructor can already use it.
        /// </summary>
        public float fltAtariR = 32;//スプライトの半分　中心からの広さ
        /// <summary>
        /// Holds the AI pattern. Tick reads only slot 0 of SctEnemyAI and moves it on with
        /// EnemyAIShift or replaces it when IsClear is true.
        /// </summary>
        public EnemyAICore enemyAI;
        /// <summary>
        /// Passed to DropItem.DropItemHoming on death and matched by SpiderMax.
        /// </summary>
        public int IntGeneratorNo;
        /// <summary>
        /// Must run after EnemySpiderInit, because it adds this spider to the static list.
        /// </summary>
        public void EnemySpiderAddChild()
        {
            Sprite = Support.TiledSpriteFromFile("/Application/assets/spider03.png", 8, 4);
            var animationTable = new Dictionary<string, Support.AnimationAction>();
            // Each direction owns a block of 8 tiles: Right 0–7, Left 8–15, Down 16–23, Up 24–31.
            // Within a block, idle is the first tile, walk is +1 to +3, attack is +3 to +6 and
            // damage is +5 to +8. Only the walk entries pass the extra true argument.
            animationTable.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 1.0f / 2, 1));
            animationTable.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 1.0f / 4, 0, true));
            animationTable.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 1.0f / 4, 1));
            animationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 2.0f / 15, 5));

            animationTable.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 1.0f / 2, 1));
            animationTable.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 1.0f / 4, 0, true));
            animationTable.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 1.0f / 4, 1));
            animationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 2.0f / 15, 5));

            animationTable.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 1.0f / 2, 1));
            animationTable.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, 1.0f / 4, 0, true)); animationTable.Add(
            "LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 1.0f / 4, 1)); animationTable.Add("LeftDamage", new Support.AnimationAction
            (Sprite, 13, 16, 2.0f / 15, 5));

            animationTable.Add("RightIdle",
            new Support.AnimationAction(Sprite, 0, 0, 1.0f / 2, 1));
            animationTable.Add("RightWalk",
            new Support.AnimationAction(Sprite, 1, 3, 1.0f / 4, 0, true));
            animationTable.Add("RightAttack",
            new Support.AnimationAction(Sprite, 3, 6, 1.0f / 4, 1));
            animationTable.Add("RightDamage",
            new Support.AnimationAction(Sprite, 5, 8, 2.0f / 15, 5));
            AnimationTable = animationTable;
            // CurrentAnimation is still null at this point, so SetAnimation skips stopping a
            // previous action.
            SetAnimation("DownIdle");
            IntHP = cintHPMax;
            // Added to the list before the world, so the static helpers can find the spider from
            // the moment it is built.
            EnemySpiders.AddFirst(this);
            Game.Instance.World.AddChild(this);
        }
        /// <summary>
        /// Box handed to Map.MapChk when the Tyokusin move tests walls. No other move checks the
        /// map.
        /// </summary>
        public Rectangle RecAtari = new Rectangle(4, -4, 56, 52);
        public EnemySpider(Vector2 aVecPos, int aIntGeneratorNo = 0)
        {
            // The caller passes the centre. For example, (100, 200) gives Position (68, 168), and
            // the centre is recovered as Position + 32.
            Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
            IntGeneratorNo = aIntGeneratorNo;
            EnemySpiderAddChild();
            // Built after EnemySpiderAddChild, so the spider is in the list and the world before
            // its AI exists.
            enemyAI = new EnemyAICore(8);
            enemyAI.EnemyAINotMov();
        }
        public void SetAnimation(string animation)
        {
            // Stops the running action before starting the new one, so two animations never drive
            // the same sprite.
            if (CurrentAnimation != null)
            {
                Sprite.StopAction(AnimationTable[CurrentAnimation]);
            }
            CurrentAnimation = animation;
            Sprite.RunAction(AnimationTable[animation]);
            // Reset after RunAction, so switching back to an animation used earlier replays it
            // from its start.
            AnimationTable[animation].Reset();
        }
        public override void Tick(float dt)
        {
            // While paused, the spider only registers itself for drawing and returns, so damage,
            // movement and AI all freeze.
            if (Game.Instance.FlgPause)
            {
                //画面内にいたスプライトを登録する 
                if (Visible == true)
                {
                    Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                    // The camera window is uneven: X must lie between centre−600 and centre+500,
                    // and Y between centre−400 and centre+300, all exclusive. The test uses
                    // Position, not the centre.
                    if (objCamera.Center.X - 600 < Position.X && objCamera.Center.X + 500 > Position.X && objCamera.Center.Y - 400 < Position.Y && objCamera.Center.Y + 300 > Position.Y)
                    {
                        Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Spider, this.Position, Sprite.TileIndex2D, Sprite.FlipU);
                    }
                }
                return;
            }
            // Each tick that a bomb is active and the player is within Item.IntBomb00Kyori costs
            // 10 HP. Starting from 22, that gives 12, then 2, then -8, so the spider dies on the
            // third such tick.
            if (Game.Instance.Player.PlayerItem.IntBomb00Time > 0
                && Game.Instance.Player.PlayerKyori(Position) < Item.IntBomb00Kyori)
            {
                new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), 6, false, false);
                IntHP -= 10;
                // HP of exactly 0 still counts as alive; only a negative value kills.
                if (IntHP < 0)
                {
                    // DropShotItem is tried only when DropItem.DropItemHoming returns false.
                    if (!DropItem.DropItemHoming(Position, 15, 50, 60, 110, IntGeneratorNo))
                    {
                        DropShotItem.DropItemHoming(Position, 50, 90, 110, 130, 143, 156);
                    }
                    Game.Instance.Player.LngScore += 25;

                    // The outer loop runs twice and the inner one uses sizes 5, 3 and 1, so six
                    // explosions are made at the centre.
                    for (int intTmp00 = 0; intTmp00 < 2; intTmp00++)
                    {
                        for (int intTmp01 = 5; intTmp01 > 0; intTmp01 -= 2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), intTmp01, false, false);
                        }
                    }
                    // Returns straight after removal, so a dead spider neither moves nor registers
                    // for drawing on this tick.
                    Die();
                    EnemySpiders.Remove(this);
                    return;
                }
                // Without a return on this path, a spider that survives a bomb falls through to
                // the bullet check and can take both kinds of damage in one tick.
                if (!Anime.ISDamage(CurrentAnimation)
                    || AnimationTable[CurrentAnimation].IsDefault())
                {
                    SetAnimation(Anime.DamageAnime(CurrentAnimation));
                }
            }
            // A bullet hit costs 3 HP and is worth 50 score on a kill, against 25 for a bomb kill.
            // On a hit tick, the whole movement and AI branch below is skipped.
            if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR)))
            {
                IntHP -= 3;
                if (IntHP < 0)
                {
                    if (!DropItem.DropItemHoming(Position, 20, 60, 75, 125, IntGeneratorNo))
                    {
                        DropShotItem.DropItemHoming(Position, 60, 100, 130, 150, 168, 183);
                    }
                    Game.Instance.Player.LngScore += 50;

                    for (int intTmp00 = 0; intTmp00 < 2; intTmp00++)
                    {
                        for (int intTmp01 = 5; intTmp01 > 0; intTmp01 -= 2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), intTmp01, false, false);
                        }
                    }
                    Die();
                    EnemySpiders.Remove(this);
                    return;
                }
                else
                {
                    if (!Anime.ISDamage(CurrentAnimation)
                    || AnimationTable[CurrentAnimation].IsDefault())
                    {
                        SetAnimation(Anime.DamageAnime(CurrentAnimation));
                    }
                }
            }
            else
            {
                // New moves start only when no damage animation is running or the current one
                // reports IsDefault, so being hit interrupts movement until the damage animation
                // ends.
                if (!Anime.ISDamage(CurrentAnimation)
                || AnimationTable[CurrentAnimation].IsDefault())
                {
                    // Direction vectors use Sin for X and Cos for Y of this angle, and every move
                    // below follows the same convention.
                    float fltPlayerKaku = Game.Instance.Player.PlayerAtan2(Position);
                    // This check is separate from the movement chain, so the spider can fire and
                    // move on the same tick. The bullet starts at the centre with speed 2.5 toward
                    // the player.
                    if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
                    {
                        EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), new Vector2(FMath.Sin(fltPlayerKaku) * 2.5f, FMath.Cos(fltPlayerKaku) * 2.5f), EnemyTama00.EnemyTama00Category.ItoMoto, 96, 0, 0);
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }
                    // The approach, retreat and side moves step 2 units per tick and ignore the
                    // map. Only the Tyokusin move checks walls.
                    if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
                    {//プレイヤーに近づいていく
                        Vector2 vecMov = new Vector2((FMath.Sin(fltPlayerKaku)) * 2, (FMath.Cos(fltPlayerKaku)) * 2);
                        Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }

                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
                    {//プレイヤーから離れていく
                        Vector2 vecMov = new Vector2((FMath.Sin(fltPlayerKaku)) * -2, (FMath.Cos(fltPlayerKaku)) * -2);
                        Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
                    {//プレイヤーの右に回り込む
                        // Turns the player angle by a quarter circle and moves along the negated
                        // vector. PlayerLeft below uses the opposite quarter turn.
                        Vector2 vecMov = new Vector2((FMath.Sin(fltPlayerKaku + FMath.PI / 2)) * -2, (FMath.Cos(fltPlayerKaku + FMath.PI / 2)) * -2);
                        Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
                    {//プレイヤーの左に回り込む
                        Vector2 vecMov = new Vector2((FMath.Sin(fltPlayerKaku + -FMath.PI / 2)) * -2, (FMath.Cos(fltPlayerKaku + -FMath.PI / 2)) * -2);
                        Position = new Vector2(Position.X + vecMov.X, Position.Y + vecMov.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
                    {//プレイヤーを追尾する（角度だけ）
                        // Only stores the heading and does not move. A later Tyokusin step moves
                        // along the stored heading.
                        PPlayerR = fltPlayerKaku;
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
                    {//記憶した角度に直進する
                        // Moves at 4 units per tick along PPlayerR. The X axis is resolved before
                        // Y, and Y is then tested from the updated position.
                        Vector2 vecMov = new Vector2((FMath.Sin(PPlayerR)) * 2 * 2, (FMath.Cos(PPlayerR)) * 2 * 2);
                        {
                            float fltMovX = vecMov.X;
                            float fltMovY = vecMov.Y;

                            //横の当たり判定
                            if (fltMovX > 0.0f)
                            {
                                // Tries whole steps from the largest down to 1 and takes the first
                                // one Map.MapChk accepts. Fractions are dropped, so a move of 3.7
                                // tries 3, 2 and 1, and if none is accepted the spider does not
                                // move on this axis. A move smaller than 1 is truncated to 0 and
                                // does nothing.
                                for (
                                int i = (int)(fltMovX);
                                i > 0;
                                i--
                                )
                                {
                                    if (Map.MapChk(RecAtari,
                                    new Vector2(
                                    Position.X + i,
                                    Position.Y)))
                                    {
                                        Position = Position + new Vector2(i, 0.0f);
                                        break;
                                    }
                                }
                            }
                            else if (fltMovX < 0.0f)
                            {
                                for (
                                int i = (int)(fltMovX);
                                i < 0;
                                i++
                                )
                                {
                                    if (Map.MapChk(RecAtari,
                                    new Vector2(
                                    Position.X + i,
                                    Position.Y)))
                                    {
                                        Position = Position + new Vector2(i, 0.0f);
                                        break;
                                    }
                                }
                            }
                            //縦の当たり判定
                            if (fltMovY > 0.0f)
                            {
                                for (
                                int i = (int)(fltMovY);
                                i > 0;
                                i--
                                )
                                {
                                    if (Map.MapChk(RecAtari,
                                    new Vector2(
                                    Position.X + 0.0f,
                                    Position.Y + i)))
                                    {
                                        Position = Position + new Vector2(0, i);
                                        break;
                                    }
                                }
                            }
                            else if (fltMovY < 0.0f)
                            {
                                for (
                                int i = (int)(fltMovY);
                                i < 0;
                                i++
                                )
                                {
                                    if (Map.MapChk(RecAtari,
                                    new Vector2(
                                    Position.X + 0.0f,
                                    Position.Y + i)))
                                    {
                                        Position = Position + new Vector2(0.0f, i);
                                        break;
                                    }
                                }
                            }
                        }

                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMov.X, vecMov.Y);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
                    {//自分を中心に回る
                        // Next(0, 1000) below 500 gives an even chance of either side. This move
                        // only sets PPlayerR, a quarter turn from the player direction, and does
                        // not move the spider.
                        int intRand = Game.Instance.Random.Next(0, 1000);
                        //更新が遅い為自分ではないところを基準に回る場合があるので必ずプレイヤーを基準とする事にする
                        {
                            if (intRand < 500)
                            {
                                PPlayerR = Game.Instance.Player.PlayerAtan2(Position) - FMath.PI / 2;
                            }
                            else
                            {
                                PPlayerR = Game.Instance.Player.PlayerAtan2(Position) + FMath.PI / 2;
                            }
                        }
                    }
                    else
                    {

                        // Any move type not listed above shows the idle pose for the current
                        // direction.
                        string strAnime = Anime.IdleAnime(CurrentAnimation);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                }
                // This runs even while a damage animation plays, but only on ticks without a
                // bullet hit.
                if (enemyAI.IsClear())
                {

                    // If this is the only spider, this returns (0,0), which is no neighbour.
                    Vector2 vecSpider = EnemySpiderJibunIgaide1banTikai(this);
                    // A neighbour closer than fltAtariR (32) takes priority. Next comes a player
                    // distance over 220, and otherwise EnemyAIRenda03 is chosen.
                    if ((vecSpider.X != 0 || vecSpider.Y != 0) && EnemySpiderKyori(vecSpider) < fltAtariR * 1
                        )
                    {
                        enemyAI.EnemyAISeiton00();
                    }
                    else if (
                        Game.Instance.Player.PlayerKyori(Position) > 220)
                    {
                        enemyAI.EnemyAITokusin01();
                    }
                    else
                    {
                        enemyAI.EnemyAIRenda03();
                    }
                }
                else
                {
                    // Moves on within the current pattern, while IsClear above starts a new
                    // pattern.
                    enemyAI.EnemyAIShift();
                }
            }
            //画面内にいたスプライトを登録する 
            if (Visible == true)
            {
                // This is the same camera-window registration as the paused branch. It runs on
                // every live, unpaused tick.
                Camera2D objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                if (objCamera.Center.X - 600 < Position.X && objCamera.Center.X + 500 > Position.X && objCamera.Center.Y - 400 < Position.Y && objCamera.Center.Y + 300 > Position.Y)
                {
                    Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Spider, this.Position, Sprite.TileIndex2D, Sprite.FlipU);
                }
            }
        }
    }
}
