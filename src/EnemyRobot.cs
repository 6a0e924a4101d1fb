/*
 * Defines the robot enemy: each instance draws itself from a tiled sprite sheet, takes damage from
 * the player's bomb and bullets, and on each unpaused tick follows the current step of its own
 * EnemyAICore plan to shoot, move or idle. A shared static list holds every live robot;
 * EnemyRobotInit must create it before any robot is built, because the constructor adds itself to
 * it, and dying robots remove themselves from it. The static helpers use that list for counting,
 * nearest-robot searches and bullet hit tests. Tick picks a new AI plan from the distances to
 * other robots and to the player whenever the current plan is used up.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    public class EnemyRobot : GameEntity
    {
        /// <summary>
        /// Hit radius. Position is the top-left of the sprite, so Position plus this value on both
        /// axes is the centre used for hit tests, shots and explosions.
        /// </summary>
        public float fltAtariR = 32;
        /// <summary>
        /// Box passed to Map.MapChk when this robot moves along its straight-line move step or in
        /// PositionMove.
        /// </summary>
        public Rectangle RecAtari = new Rectangle(4f, -4f, 56f, 52f);
        /// <summary>
        /// Starting HP. A robot dies only once HP drops below zero: bullets (3 each) take 21 to 18,
        /// 15, 12, 9, 6, 3, 0, -3, so the eighth hit kills it; the bomb (10 per tick) kills on the
        /// third tick (21, 11, 1, -9).
        /// </summary>
        private const int cintHPMax = 21;
        public int IntHP;

        /// <summary>
        /// Every live robot, newest first. It stays null until EnemyRobotInit runs.
        /// </summary>
        public static LinkedList<EnemyRobot> EnemyRobots { get; set; }
        /// <summary>
        /// Counts every robot by walking the list, so the result equals the list's Count.
        /// </summary>
        public static int RobotMax()
        {
            int intMax=0;
            foreach (var objRobot in EnemyRobots)
            {
                intMax++;
            }
            return intMax;
        }
        /// <summary>
        /// Counts only robots whose IntGeneratorNo equals aintGenerator.
        /// </summary>
        public static int RobotMax(int aintGenerator)
        {
            int intMax = 0;
            foreach (var objRobot in EnemyRobots)
            {
                if (aintGenerator == objRobot.IntGeneratorNo)
                    intMax++;
            }
            return intMax;
        }
        /// <summary>
        /// Returns the Position of the robot nearest to vecPos, measured from each robot's top-left
        /// corner. Only robots closer than 1000 count; with none, or with no list yet, the result
        /// is (0,0).
        /// </summary>
        public static Vector2 EnemyRobot1banTikai(Vector2 vecPos)
        {
            float Saitan = 1000;
            Vector2 vecTikai = new Vector2(0, 0);
            if (EnemyRobots == null)
                return vecTikai;

            float k;
            foreach (var objRobot in EnemyRobots)
            {
                k = objRobot.EnemyRobotKyori(vecPos);
                if (k < Saitan)
                {
                    Saitan = k;
                    vecTikai = objRobot.Position;
                }
            }
            return vecTikai;
        }

        /// <summary>
        /// Same search as EnemyRobot1banTikai, but it skips objRobot itself and does not check for
        /// a null list, so EnemyRobotInit must have run. A robot is excluded by reference, so
        /// another robot at the same spot still counts, with distance 0.
        /// </summary>
        public static Vector2 EnemyRobotJibunIgaide1banTikai(EnemyRobot objRobot)
        {
            float Saitan = 1000;
            Vector2 vecTikai = new Vector2(0, 0);
            float k;
            foreach (var objRobot2 in EnemyRobots)
            { 
                k = objRobot2.EnemyRobotKyori(objRobot.Position);
                if(k < Saitan && objRobot2!=objRobot)
                {
                    Saitan = k;
                    vecTikai = objRobot2.Position;
                }
            }
            return vecTikai;
        }

        /// <summary>
        /// Tests a circle of radius fltHantei at vecPosition against each robot's hit circle. The
        /// first robot that overlaps gets an explosion at its centre and the search stops with
        /// true, so one call reports at most one robot.
        /// </summary>
        public static bool EnemyRobotHantei(float fltHantei,Vector2 vecPosition)
        {
            foreach (var objRobot in EnemyRobots)
            {
                if(PlayerTama.TamaHantei(objRobot.fltAtariR, new Vector2(objRobot.Position.X + objRobot.fltAtariR, objRobot.Position.Y + objRobot.fltAtariR), fltHantei, vecPosition))
                {
                    new EffectBakuhatu(new Vector2(objRobot.Position.X + objRobot.fltAtariR, objRobot.Position.Y + objRobot.fltAtariR),7,false,false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the shared list for a new stage. On the first call it only creates the list;
        /// after that it calls Die on every robot and then empties the list.
        /// </summary>
        public static void EnemyRobotInit()
        {
            if (EnemyRobots == null)
            {
                EnemyRobots = new LinkedList<EnemyRobot>();
            }
            else
            {
                foreach (var objRobot in EnemyRobots)
                {
                    objRobot.Die();
                }
                for (int i = 0, intMax = EnemyRobots.Count; i < intMax; i++)
                {
                    EnemyRobots.RemoveFirst();
                }
                EnemyRobots.Clear();
            }
        }
        public SpriteTile Sprite { get; set; }
        public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
        public string CurrentAnimation { get; set; }

        //指定位置との距離
        public float EnemyRobotKyori(Vector2 vecEntity)
        {
            // Plain Euclidean distance from this robot's top-left Position to vecEntity.
            Vector2 vecPos = new Vector2(this.Position.X - vecEntity.X, this.Position.Y - vecEntity.Y);
            return FMath.Sqrt(vecPos.X * vecPos.X + vecPos.Y * vecPos.Y);
        }
        /// <summary>
        /// Loads the 8×4 robot sheet, builds one animation per direction and state, starts in
        /// DownIdle at full HP, then adds the robot to the shared list and to the game world. The
        /// key names must stay in the "Direction" + "Idle/Walk/Attack/Damage" form, because Tick
        /// changes animation by passing CurrentAnimation through Anime's helpers.
        /// </summary>
        public void EnemyRobotAddChild()
        {
            Sprite = Support.TiledSpriteFromFile("/Application/assets/Robo01.png", 8, 4, 0);

            Dictionary<string, Support.AnimationAction> anim = new Dictionary<string, Support.AnimationAction>();
            //up
            anim.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false,24));
            anim.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 0.25f, 0, true, 0));
            anim.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false,24));
            anim.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 0.133333f, 5, false, 24));
            //down
            anim.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
            anim.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 0.25f, 0, true, 0));
            anim.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
            anim.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 0.133333f, 5, false, 16));
            //left
            anim.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));
            anim.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, 0.25f, 0, true, 0));
            anim.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
            anim.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, 0.133333f, 5, false, 8));
            //right
            anim.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false, 0));
            anim.Add("RightWalk", new Support.AnimationAction(Sprite, 1, 3, 0.25f, 0, true, 0));
            anim.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1, false, 0));
            anim.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8, 0.133333f, 5, false, 0));
            // Tick only looks up names that the Anime helpers build, so each of those names must
            // exist here or the table lookup throws.
            AnimationTable = anim;

            SetAnimation("DownIdle");

            IntHP = cintHPMax;

            EnemyRobots.AddFirst(this);
            Game.Instance.World.AddChild(this);
        }
        /// <summary>
        /// Tag of the generator that made this robot. RobotMax(int) counts robots by it, and it is
        /// passed to DropItem when the robot dies.
        /// </summary>
        public int IntGeneratorNo;

        public EnemyRobot(Vector2 aVecPos, int aIntGeneratorNo = 0)
        {
            // Moves the given point to the top-left corner so that aVecPos ends up as the robot's
            // centre. For example, (200,100) is stored as (168,68).
            this.Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
            this.IntGeneratorNo = aIntGeneratorNo;

            // Must run before the AI is created. It needs EnemyRobotInit to have created the
            // shared list, or AddFirst fails.
            EnemyRobotAddChild();
            enemyAI = new EnemyAICore(16);
            enemyAI.EnemyAINotMov();
        }

        /// <summary>
        /// Stops the running animation, if there is one, before starting the new one. The reset
        /// makes the new animation start from its beginning even when the same name is chosen
        /// again.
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

        public EnemyAICore enemyAI;
        /// <summary>
        /// Stored heading in radians, set by the playerR and EnemyR AI steps and read by the
        /// Tyokusin step. It stays unchanged between those steps, so a straight run uses the
        /// heading set by the last step that wrote it.
        /// </summary>
        public float PPlayerR;
        public override void Tick(float dt)
        {
            // While FlgPause is set, the robot does nothing but queue its sprite for drawing, and
            // only when it is inside the camera window.
            if (Game.Instance.FlgPause)
            {
                //カメラ外非表示
                if (Visible == true)
                {
                    var objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                    // Inside the window means from 600 left to 500 right of the camera centre, and
                    // from 400 below to 300 above it, all exclusive, tested on the top-left
                    // Position.
                    if (objCamera.Center.X - 600 < Position.X && objCamera.Center.X + 500 > Position.X &&
                        objCamera.Center.Y - 400 < Position.Y && objCamera.Center.Y + 300 > Position.Y)
                    {
                        Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Robot, Position, Sprite.TileIndex2D, Sprite.FlipU);
                    }
                }
                return;
            }
            //ボム当たり判定
            if((Game.Instance.Player.PlayerItem.IntBomb00Time>0)&&(Game.Instance.Player.PlayerKyori(Position)<Item.IntBomb00Kyori))
            {
                new EffectBakuhatu(new Vector2(Position.X+fltAtariR, Position.Y + fltAtariR), 6, false, false);
                // The bomb hurts on every tick that its timer is running and the robot is within
                // Item.IntBomb00Kyori of the player, so damage adds up over several ticks.
                IntHP -= 10;
                if(IntHP<0)
                {
                    // Death drops a DropItem if DropItemHoming returns true and otherwise tries a
                    // DropShotItem. A bomb kill scores 25, half of a bullet kill.
                    if (!DropItem.DropItemHoming(Position, 15, 50, 60, 110, IntGeneratorNo))
                        DropShotItem.DropItemHoming(Position, 50, 90, 110, 130, 145, 160);
                    Game.Instance.Player.LngScore+=25;
                    // The outer loop runs twice and j takes 5, 3, 1, so six explosions appear at
                    // the centre.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 5; j > 0; j -= 2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), j);
                        }
                    }

                    // Removing the robot from the list inside its own Tick and returning at once
                    // means the robot is not drawn this tick.
                    Die();
                    EnemyRobots.Remove(this);
                    return;
                }
                // A robot that survives the bomb does not return here, so the bullet check below
                // can hurt it again on the same tick.
                if((Anime.ISDamage(CurrentAnimation)==false)|| AnimationTable[CurrentAnimation].IsDefault())
                    SetAnimation(Anime.DamageAnime(CurrentAnimation));
            }

            //プレイヤー弾当たり判定
            if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR)))
            {
                IntHP -= 3;
                if (IntHP < 0)
                {
                    if (!DropItem.DropItemHoming(Position, 20, 60, 75, 125, IntGeneratorNo))
                        DropShotItem.DropItemHoming(Position, 60, 100, 130, 150, 168, 185);
                    Game.Instance.Player.LngScore += 50;
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 5; j > 0; j -= 2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR), j);
                        }
                    }

                    Die();
                    EnemyRobots.Remove(this);
                    return;
                }
                else
                {
                    // The damage animation starts only when the robot is not already in one, or
                    // when the current one reports IsDefault. Steady hits therefore do not keep
                    // restarting it.
                    if ((Anime.ISDamage(CurrentAnimation) == false) || AnimationTable[CurrentAnimation].IsDefault())
                        SetAnimation(Anime.DamageAnime(CurrentAnimation));
                }

            }
            else
            {
                // The robot acts only outside a running damage animation. The AI plan below still
                // advances during one, so steps can pass without being carried out.
                if((Anime.ISDamage(CurrentAnimation)==false)||AnimationTable[CurrentAnimation].IsDefault())
                {
                    // Bearing to the player. Movement uses (Sin r, Cos r), so r feeds X through
                    // sine and Y through cosine.
                    float r = Game.Instance.Player.PlayerAtan2(Position);

                    // The attack field and the move field of the current step are checked
                    // separately, so one tick can both fire and move. The shot starts at the
                    // robot's centre and moves 4.5 per tick towards the player.
                    if(enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
                    {
                        EnemyTama00.EnemyTama00s.funcEnable(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR),
                            new Vector2(4.5f * FMath.Sin(r), 4.5f * FMath.Cos(r)),
                            EnemyTama00.EnemyTama00Category.Normal00, 720);
                       
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }

                    if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
                    {
                        // Walks 1.5 per tick straight at the player. This step and the next three
                        // set Position directly, without Map.MapChk.
                        Vector2 vecMove = new Vector2(FMath.Sin(r) * 1.5f, FMath.Cos(r) * 1.5f);
                        Position = new Vector2(Position.X + vecMove.X, Position.Y + vecMove.Y);

                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMove.X, vecMove.Y);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
                    {
                        // Same speed as the approach step but with the vector negated, so the
                        // robot backs away from the player.
                        Vector2 vecMove = new Vector2(FMath.Sin(r) * -1.5f, FMath.Cos(r) * -1.5f);
                        Position = new Vector2(Position.X + vecMove.X, Position.Y + vecMove.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMove.X, vecMove.Y);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov== EnemyAICore.OperationTypeMov.PlayerRight)
                    {
                        // Moves 1.5 per tick at right angles to the player bearing: r is turned by
                        // a quarter turn and the vector is negated. PlayerLeft uses the opposite
                        // quarter turn.
                        Vector2 vecMove = new Vector2(FMath.Sin(r + FMath.PI / 2) * -1.5f, FMath.Cos(r + FMath.PI / 2) * -1.5f);
                        Position = new Vector2(Position.X + vecMove.X, Position.Y + vecMove.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMove.X, vecMove.Y);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
                    {
                        Vector2 vecMove = new Vector2(FMath.Sin(r - FMath.PI / 2) * -1.5f, FMath.Cos(r - FMath.PI / 2) * -1.5f);
                        Position = new Vector2(Position.X + vecMove.X, Position.Y + vecMove.Y);
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMove.X, vecMove.Y);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.playerR)
                    {
                        // Only records the current bearing in PPlayerR. A later Tyokusin step then
                        // charges along it even if the player has moved.
                        PPlayerR = r;
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
                    {
                        // Charges at 3.5 per tick along PPlayerR. Each axis tries the whole-number
                        // part of its step first and then smaller steps down to 1, keeping the
                        // first that Map.MapChk accepts. For example, with PPlayerR at π/4 both
                        // parts are about 2.47, so it tries 2 and then 1 on each axis. Any part
                        // smaller than 1 in size gives no movement on that axis.
                        Vector2 vecMove = new Vector2(FMath.Sin(PPlayerR) * 3.5f * 1.0f, FMath.Cos(PPlayerR) * 3.5f * 1.0f);
                        float x = vecMove.X;
                        float y = vecMove.Y;
                        if (x > 0) //東方向
                        {
                            for (int i = (int)x; i > 0; i--)
                            {
                                if (Map.MapChk(RecAtari, new Vector2(Position.X + i, Position.Y)))
                                {
                                    Position += new Vector2(i, 0);
                                    break;
                                }
                            }
                        }
                        else if (x < 0) //西方向
                        {
                            for (int i = (int)x; i < 0; i++)
                            {
                                if (Map.MapChk(RecAtari, new Vector2(Position.X + i, Position.Y)))
                                {
                                    Position += new Vector2(i, 0);
                                    break;
                                }
                            }
                        }

                        // Y is tried after X has been applied, so the Y check uses the new X
                        // position.
                        if (y > 0) //南方向
                        {
                            for (int i = (int)y; i > 0; i--)
                            {
                                if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + i)))
                                {
                                    Position += new Vector2(0, i);
                                    break;
                                }
                            }
                        }
                        else if (y < 0) //北方向
                        {
                            for (int i = (int)y; i < 0; i++)
                            {
                                if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + i)))
                                {
                                    Position += new Vector2(0, i);
                                    break;
                                }
                            }
                        }

                        // The animation follows the intended vector, even if walls blocked part or
                        // all of the move.
                        string strAnime = Anime.MovAnime(CurrentAnimation, vecMove.X, vecMove.Y);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.EnemyR)
                    {
                        // Picks one of the two directions at right angles to the player with equal
                        // odds, for a following Tyokusin step.
                        int r2 = Game.Instance.Random.Next(0, 1000);
                        if (r2 < 500)
                            PPlayerR = Game.Instance.Player.PlayerAtan2(Position) - FMath.PI / 2;
                        else
                            PPlayerR = Game.Instance.Player.PlayerAtan2(Position) + FMath.PI / 2;
                    }
                    else
                    {
                        // Any other move type leaves the robot in place and shows the idle
                        // animation for its current direction.
                        string strAnime = Anime.IdleAnime(CurrentAnimation);
                        if (strAnime != CurrentAnimation)
                            SetAnimation(strAnime);
                    }
                }

                // When the current plan is used up, a new plan is chosen. Another robot within 32
                // of this one, measured corner to corner, gets Seiton00. Otherwise, a player
                // farther than 350 away gets Tokusin01, and a nearer player gets Renda05.
                if (enemyAI.IsClear())
                {
                    //近くに敵がいるか
                    //近くの敵
                    Vector2 vecRobot = EnemyRobotJibunIgaide1banTikai(this);
                    // The nearest-other search returns (0,0) when no other robot is within 1000,
                    // which is no neighbour.
                    if ((vecRobot.X != 0 || vecRobot.Y != 0) && EnemyRobotKyori(vecRobot) < fltAtariR * 1.0f)
                    {
                        enemyAI.EnemyAISeiton00();
                    }
                    else if (Game.Instance.Player.PlayerKyori(Position) > 350)
                    {
                        enemyAI.EnemyAITokusin01();
                    }
                    else
                    {
                        enemyAI.EnemyAIRenda05();
                    }
                }
                else
                {
                    // The plan still has steps, so move on to the next one. Step [0] is what the
                    // code above reads on the next tick.
                    enemyAI.EnemyAIShift();
                }
            }
            //カメラ外非表示
            if (Visible == true)
            {
                // This is the same camera window test as on the paused path, run after all
                // movement, so the sprite is drawn at this tick's final position.
                var objCamera = (Camera2D)Director.Instance.CurrentScene.Camera;
                if (objCamera.Center.X - 600 < Position.X && objCamera.Center.X + 500 > Position.X &&
                    objCamera.Center.Y - 400 < Position.Y && objCamera.Center.Y + 300 > Position.Y)
                {
                    Game.Instance.SpriteBatchEnemy.Register(SpriteBatchEnemyType.Robot, Position, Sprite.TileIndex2D, Sprite.FlipU);
                }
            }

        }

        //当たり判定がなかったら、移動する
        private void PositionMove(float fltMovX, float fltMovY)
        {
            // Moves by at most the given amounts, X before Y, with the same step search as the
            // Tyokusin step. It returns after a successful Y move, which is its last statement, so
            // this has the same effect as break.
            if (fltMovX > 0) //東方向
            {
                for (int i = (int)fltMovX; i > 0; i--)
                {
                    if (Map.MapChk(RecAtari,new Vector2(Position.X + i, Position.Y)))
                    {
                        Position += new Vector2(i, 0);
                        break;
                    }
                }
            }
            else if (fltMovX < 0) //西方向
            {
                for (int i =(int) fltMovX; i < 0; i++)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X + i, Position.Y)))
                    {
                        Position += new Vector2(i, 0);
                        break;
                    }
                }
            }

            if (fltMovY > 0) //南方向
            {
                for (int i = (int)fltMovY; i > 0; i--)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + i)))
                    {
                        Position += new Vector2(0, i);
                        return;
                    }
                }
            }
            else if (fltMovY < 0) //北方向
            {
                for (int i = (int)fltMovY; i < 0; i++)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + i)))
                    {
                        Position += new Vector2(0, i);
                        return;
                    }
                }
            }
        }


    }
    
}
