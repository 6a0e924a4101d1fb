/*
 * Player projectiles. Each PlayerTama adds itself to the static PlayerTamas list and to the game
 * world when constructed. Tick moves it and counts down its lifetime according to its category,
 * then queues its sprite with the shared tama sprite batch. Callers pass a target's radius and
 * position to PlayerTamaHantei or PlayerSLaserHantei, which scan the list for a circle overlap and
 * spawn an explosion on a hit. PlayerTamaHantei removes what it hits except Laser00, while
 * PlayerSLaserHantei only reports SLaser hits. SHoming00 carries a head plus six trailing children
 * that replay the head's moves from a delay buffer and die one by one; PlayerTamaInit must create
 * the list before any projectile is built.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// Position is the top-left of a 16 by 16 box; the center used for hits, explosions and child
    /// spawns is Position plus fltAtariR on both axes.
    /// </summary>
    public class PlayerTama : GameEntity
    {
        /// <summary>
        /// Member order matters. Tick and PlayerSLaserHantei test ranges by integer value
        /// (Thunder00..Thunder01, SHoming00..SHoming04, SLaser00..SLaser09), and vecPlayerTamaImg
        /// is indexed by the same value, so inserting a member shifts both.
        /// </summary>
        public enum PlayerTamaCategory
        {
            /// <summary>
            /// None has value 0 and so uses row 0 of vecPlayerTamaImg.
            /// </summary>
            None,
            Homing00,
            Normal00,
            Laser00,

            LaserUe00,
            Cluster00,

            ClusterChild00,

            Thunder00,
            Thunder01,
            /// <summary>
            /// SHoming用とSLaser用
            /// </summary>
            SHoming00,
            /// <summary>
            /// SHoming01 to SHoming06 sit right after SHoming00 so that (int)SHoming00 + i + 1 in
            /// SHomingChildDraw reaches their sprite rows for children 0 to 5.
            /// </summary>
            SHoming01,
            SHoming02,
            SHoming03,
            SHoming04,
            SHoming05,
            SHoming06,
            SLaser00,
            SLaser01,
            SLaser02,
            SLaser03,
            SLaser04,
            SLaser05,
            SLaser06,
            SLaser07,
            SLaser08,
            SLaser09,
        }

        /// <summary>
        /// Selects movement, lifetime, hit shape and sprite row; see the enum for why its integer
        /// value matters.
        /// </summary>
        public PlayerTamaCategory TamaTyp;

        /// <summary>
        /// Displacement added to Position on each unpaused tick; homing types overwrite it when
        /// they find a target and otherwise keep the last heading.
        /// </summary>
        public Vector2 Vec2Mov = new Vector2(0, 0);
        public bool FlipU;

        /// <summary>
        /// Angle in radians, used as the sprite rotation and, for Laser00, as the direction in
        /// which segments extend.
        /// </summary>
        public float fltR;
        /// <summary>
        /// Tick countdown for Laser00, LaserUe00, ClusterChild00, Thunder and SLaser types. The
        /// projectile is removed when the count drops below zero, so a value of n lasts n + 1
        /// ticks.
        /// </summary>
        public int IntLaserTime;
        /// <summary>
        /// Number of 16-unit segments that a Laser00 draws and tests for hits.
        /// </summary>
        public int IntLaserLength;

        /// <summary>
        /// Hit radius, and also the offset from Position to the center; the constructor subtracts
        /// it so the caller's point becomes the center.
        /// </summary>
        public float fltAtariR = 8f;

        /// <summary>
        /// Delay buffer of the head's recent moves, newest at index 0, with three slots per child;
        /// built by SHomingChildInit.
        /// </summary>
        public Vector2[] vecMovPosRireki;
        /// <summary>
        /// Whether the SHoming00 head is still alive; the projectile survives while the head or any
        /// child is alive.
        /// </summary>
        public bool SHomingFlgEna;
        public structSHomingChild[] SctSHomingChild;
        /// <summary>
        /// Child state. vecPos is kept like Position (top-left), so its center is vecPos plus
        /// fltAtariR.
        /// </summary>
        public struct structSHomingChild
        {
            public Vector2 vecPos;
            public bool flgEna;
        }

        /// <summary>
        /// Registry of live projectiles: the constructor adds to the front and the removal paths
        /// take entries out. It is null until PlayerTamaInit runs.
        /// </summary>
        public static LinkedList<PlayerTama> PlayerTamas { get; set; }

        /// <summary>
        /// Tests a target circle (radius fltHantei at vecPosition) against the projectiles and
        /// returns true at the first hit, so one call handles at most one hit. The scan returns
        /// right after any Remove, so the foreach never continues over a changed list.
        /// </summary>
        public static bool PlayerTamaHantei(float fltHantei,Vector2 vecPosition)
        {
            foreach (PlayerTama tama in PlayerTamas)
            {
                
                // Only SHoming00 takes this branch; SHoming01 to SHoming06 fall through to the
                // ordinary branch below.
                if (tama.TamaTyp == PlayerTamaCategory.SHoming00)
                {
                    if (tama.SHomingFlgEna)
                    {
                        // A hit on the head disables it, but the projectile is kept while
                        // SHomingChildDie still reports a live child.
                        if (TamaHantei(tama.fltAtariR, new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), fltHantei, vecPosition))
                      {
                          new EffectBakuhatu(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR),6,false);//当たっていたら爆発
                          tama.SHomingFlgEna = false;
                          if (!tama.SHomingChildDie())
                          {
                              tama.Die();//当たったらたまは消える
                              PlayerTamas.Remove(tama);
                          }
                          return true;
                      }
                    }
                    // Each live child is tested as its own circle with the head's radius.
                    for (int i = 0; i < tama.SctSHomingChild.Length; i++)
                    {
                        if (tama.SctSHomingChild[i].flgEna)
                        {
                            if (TamaHantei(tama.fltAtariR, new Vector2(tama.SctSHomingChild[i].vecPos.X + tama.fltAtariR, tama.SctSHomingChild[i].vecPos.Y + tama.fltAtariR), fltHantei, vecPosition))
                            {
                                new EffectBakuhatu(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), 6, false);//当たっていたら爆発
                                tama.SctSHomingChild[i].flgEna = false;
                                // Removal needs the head to be gone and no child left; a child hit
                                // while the head lives only disables that child.
                                if (!tama.SHomingFlgEna)
                                {
                                    if (!tama.SHomingChildDie())
                                    {
                                        tama.Die();//当たったらたまは消える
                                        PlayerTamas.Remove(tama);
                                    }
                                }
                                    return true;
                                
                            }
                        }
                    }
                }
                else
                if (tama.TamaTyp != PlayerTamaCategory.Laser00)
                {
                    // Ordinary projectiles, including Cluster00, Thunder and SLaser types, are
                    // removed on their first hit.
                    if (TamaHantei(tama.fltAtariR, new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), fltHantei, vecPosition))
                    {
                        if (tama.TamaTyp == PlayerTamaCategory.Cluster00) tama.ClusterChild00Syutugen(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR));//クラスター00のみ、子玉射出
                        tama.Die();//当たったらたまは消える
                        PlayerTamas.Remove(tama);
                        new EffectBakuhatu(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR),6,false);//当たっていたら爆発

                        return true;
                    }
                }
                else
                {
                    // Laser00 is tested as IntLaserLength circles spaced 16 units apart along
                    // fltR, matching the drawn segments, and a hit never removes it.
                    for (int i = 0; i < tama.IntLaserLength; i++)
                    {
                        Vector2 vec;
                        // Worked example: fltR = π/2 gives Sin(-π/2) = -1 and Cos ≈ 0, so segment
                        // i sits at (16(i+1), 0); the int casts truncate toward zero and drop the
                        // tiny float left in the cosine. With fltR = 0 the offsets are (0,
                        // -16(i+1)).
                        vec = new Vector2((int)(FMath.Sin(-1 * tama.fltR) * (i + 1) * -16), (int)(FMath.Cos(-1 * tama.fltR) * (i + 1) * -16));
                        if (TamaHantei(tama.fltAtariR, vec + new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), fltHantei, vecPosition))
                        {
                            new EffectBakuhatu(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), 6,false);//当たっていたら爆発
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Checks only SLaser00..SLaser09. It reports a hit and spawns an explosion but leaves the
        /// projectile in place, whereas PlayerTamaHantei treats those types as ordinary and removes
        /// them.
        /// </summary>
        public static bool PlayerSLaserHantei(float fltHantei, Vector2 vecPosition)
        {
            foreach (PlayerTama tama in PlayerTamas)
            {
                if (((int)tama.TamaTyp >= (int)PlayerTamaCategory.SLaser00) && ((int)tama.TamaTyp <= (int)PlayerTamaCategory.SLaser09))
                {
                    if (TamaHantei(tama.fltAtariR, new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), fltHantei, vecPosition))
                    {
                        new EffectBakuhatu(new Vector2(tama.Position.X + tama.fltAtariR, tama.Position.Y + tama.fltAtariR), 6,false);//当たっていたら爆発
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Circle overlap test. A hit needs the center distance to be strictly below the sum of the
        /// radii, so two radius-8 circles 16 apart do not hit, but 15.9 apart they do.
        /// </summary>
        public static bool TamaHantei(float fltTamaHanteiR, Vector2 vecTamaPosition, float fltEntityHanteiR, Vector2 vecEntityPosition)
        {
            //半径を足して判定
            if (Kyori(vecTamaPosition, vecEntityPosition) < fltTamaHanteiR + fltEntityHanteiR)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Plain Euclidean distance; for (3, 4) and (0, 0) it returns 5.
        /// </summary>
        public static float Kyori(Vector2 vecTamaPosition, Vector2 vecEntityPosition)
        {
            Vector2 Hkyori = new Vector2(vecTamaPosition.X - vecEntityPosition.X, vecTamaPosition.Y - vecEntityPosition.Y);
            return FMath.Sqrt((Hkyori.X * Hkyori.X) + (Hkyori.Y * Hkyori.Y));
        }

        /// <summary>
        /// Enables the head and places every child at avecPos, so the children start stacked and
        /// only spread once the history holds moves. The history gets three zeroed slots per child;
        /// the constructor passes Position and 6, which gives 18 slots.
        /// </summary>
        public void SHomingChildInit(Vector2 avecPos,int aintChildMax)
        {
            SHomingFlgEna = true;

            SctSHomingChild = new structSHomingChild[aintChildMax];

            for (int i = 0; i < SctSHomingChild.Length; i++)
            {
                SctSHomingChild[i].vecPos = new Vector2(avecPos.X + 0, avecPos.Y + 0);
                SctSHomingChild[i].flgEna = true;
            }

            vecMovPosRireki = new Vector2[SctSHomingChild.Length*3];

            for (int i = 0; i < vecMovPosRireki.Length; i++)
            {
                vecMovPosRireki[i] = new Vector2(0, 0);
            }
        }

        /// <summary>
        /// Must follow SHomingChildInit. It shifts the history one slot toward the end, dropping
        /// the oldest entry, then stores this tick's move at index 0.
        /// </summary>
        public void SHomingChildMov(Vector2 avecMovPos)
        { 
            //履歴動かす
            for (int i = vecMovPosRireki.Length-2; i >=0; i--)
            {
            vecMovPosRireki[i+1] = vecMovPosRireki[i];
            }
            vecMovPosRireki[0] = avecMovPos;

            //履歴を動かしたら、子を動かす
            for (int i = 0; i < SctSHomingChild.Length; i++)
            {
                // Child i adds the move stored at index 3(i+1) - 1, which is 2, 5, 8 … 17 for six
                // children, so child i replays the head's move from 3i + 2 ticks earlier and
                // traces its path. Until a slot is filled it holds (0,0), and that child stands
                // still.
                SctSHomingChild[i].vecPos += vecMovPosRireki[((i+1)*3)-1];
            }
        }
        /// <summary>
        /// Draws each enabled child with sprite row (int)TamaTyp + i + 1. Child 0 is rotated by the
        /// vector from the head to it, and every later child by the vector from the child before
        /// it.
        /// </summary>
        public void SHomingChildDraw()
        { 
                if (SctSHomingChild[0].flgEna)
                {
                    Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, SctSHomingChild[0].vecPos, PlayerTama.vecPlayerTamaImg[(int)TamaTyp + 1], FlipU, -1 * FMath.Atan2(SctSHomingChild[0].vecPos.X - this.Position.X, SctSHomingChild[0].vecPos.Y - this.Position.Y));
                }
            
            // Registers the children from the last one down to index 1.
            for (int i = SctSHomingChild.Length - 1; i >= 1; i--)
            {
                if (SctSHomingChild[i].flgEna)
                {
                    Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, SctSHomingChild[i].vecPos, PlayerTama.vecPlayerTamaImg[(int)TamaTyp + i + 1], FlipU, -1 * FMath.Atan2(SctSHomingChild[i].vecPos.X - SctSHomingChild[i -1].vecPos.X, SctSHomingChild[i].vecPos.Y - SctSHomingChild[i -1].vecPos.Y));
                }
            }
        }

        /// <summary>
        /// One entry per enum member in declaration order, 26 of each, indexed by (int)TamaTyp and
        /// passed to SpriteBatchTama.Register.
        /// </summary>
        public static Vector2i[] vecPlayerTamaImg = {
                                                     new Vector2i(){X = 0,Y = 0},
                                                     new Vector2i(){X = 3,Y = 7},
                                                    new Vector2i(){X = 1,Y = 7},
                                                    new Vector2i(){X = 0,Y = 5},
                                                    new Vector2i(){X = 2,Y = 5},
                                                    new Vector2i(){X = 7,Y = 5},
                                                    new Vector2i(){X = 7,Y = 5},
                                                    new Vector2i(){X = 1,Y = 4},
                                                    new Vector2i(){X = 6,Y = 4},
                                                    new Vector2i(){X = 6,Y = 4},
                                                    new Vector2i(){X = 7,Y = 0},
                                                    new Vector2i(){X = 7,Y = 0},
                                                    new Vector2i(){X = 7,Y = 4},
                                                    new Vector2i(){X = 7,Y = 0},
                                                    new Vector2i(){X = 7,Y = 0},
                                                    new Vector2i(){X = 6,Y = 4},
                                                    new Vector2i(){X = 6,Y = 0},
                                                    new Vector2i(){X = 6,Y = 1},
                                                    new Vector2i(){X = 6,Y = 2},
                                                    new Vector2i(){X = 6,Y = 3},
                                                    new Vector2i(){X = 6,Y = 4},
                                                    new Vector2i(){X = 7,Y = 0},
                                                    new Vector2i(){X = 7,Y = 1},
                                                    new Vector2i(){X = 7,Y = 2},
                                                    new Vector2i(){X = 7,Y = 3},
                                                    new Vector2i(){X = 7,Y = 4}
                                                };


        /// <summary>
        /// Must run before the first projectile is built, because the constructor adds to
        /// PlayerTamas. On the first call it creates the list, then builds, ticks once with dt 0
        /// and discards one SHoming00, so the constructor, Tick and Die paths run once. Later calls
        /// empty the list.
        /// </summary>
        public static void PlayerTamaInit()
        {

            if (PlayerTamas == null)
            {
                PlayerTamas = new LinkedList<PlayerTama>();
                //リストの要素として実体化のものを入れる。それを空にし、ガベージコレクションによる削除を呼ぶ
                PlayerTama playerTama = new PlayerTama(false, new Vector2(0, 0), new Vector2(0, 0), PlayerTamaCategory.SHoming00, 8f, 10);
                playerTama.Tick(0);
                playerTama.Die();
                // Remove and then Clear leave the list empty, even though the constructor added
                // this entry.
                PlayerTamas.Remove(playerTama);
                PlayerTamas.Clear();
                playerTama = null;
                

                return;
            }
            // On later calls every projectile is told to Die and its child array is dropped before
            // the entries are taken out.
            foreach (PlayerTama tama in PlayerTamas)
            {
                tama.Die();
                tama.SctSHomingChild = null;
            }

            int count = PlayerTamas.Count;

            // Count is read once beforehand because RemoveFirst shrinks the list during the loop.
            for (int i = 0; i < count; i++)
            {
                PlayerTamas.RemoveFirst();
            }

            PlayerTamas.Clear();
        }




        /// <summary>
        /// The optional arguments are positional: afltR, then aintLaserTime, then aintLaserLength.
        /// ClusterChild00Syutugen passes 0 and 60, which sets a lifetime of 60 with no angle.
        /// </summary>
        public PlayerTama(bool aFlipU, Vector2 aVecPos, Vector2 aVec2Mov, PlayerTamaCategory aTamaTyp, float afltR = 0, int aintLaserTime = 0, int aintLaserLength = 0)
        {
            FlipU = aFlipU;

            Vec2Mov = aVec2Mov;
            // Example: aVecPos (100, 50) gives Position (92, 42), whose center reads back as (100,
            // 50).
            Position = new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
            TamaTyp = aTamaTyp;
            fltR = afltR;
            IntLaserTime = aintLaserTime;
            IntLaserLength = aintLaserLength;


            // Only SHoming00 gets child state. For other categories SctSHomingChild and the
            // history stay null, so the child methods need SHomingChildInit first.
            if (TamaTyp == PlayerTamaCategory.SHoming00) SHomingChildInit(Position, 6);
            

            //生成したら、たまを記録
            PlayerTamas.AddFirst(this);

            Game.Instance.World.AddChild(this);
        }
        /// <summary>
        /// Returns the index of the nearest point. Ties keep the lower index. A (0,0) entry is the
        /// searches' none-found value and is never nearer than a real one; with no real one, 0.
        /// </summary>
        private int int1banTikaiKyori(Vector2[] vecAra, Vector2 aPos)
        {
            int intTikai = 0;
            float fltKyori = float.MaxValue;
            for (int i = 0; i < vecAra.Length; i++)
            {
                // Example: with entries (0,0), (20,0) and (3,4) from aPos (0,0), index 0 counts as
                // MaxValue, index 1 as 20 and index 2 as 5, so 2 is returned.
                float fltKyoritikai = (vecAra[i].X == 0 && vecAra[i].Y == 0) ? float.MaxValue : Kyori(aPos, vecAra[i]);

                if (fltKyori > fltKyoritikai)
                {
                    intTikai = i;
                    fltKyori = fltKyoritikai;
                }
            }
            return intTikai;
        }
        /// <summary>
        /// Runs once per frame. While paused it only redraws and returns. Otherwise it moves by
        /// category, counts down lifetimes, runs the map checks, draws, and then calls base.Tick.
        /// </summary>
        public override void Tick(float dt)
        {
            if (Game.Instance.FlgPause)
            {
                if (Visible)
                {
                    Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D camera2D = (Camera2D)Director.Instance.CurrentScene.Camera;
                    // While paused, the draw window is relative to the camera center (X from -600
                    // to +500, Y from -400 to +300); in the unpaused path the same window is
                    // relative to the player.
                    if (camera2D.Center.X -600 < Position.X && camera2D.Center.X +500 > Position.X
                     && camera2D.Center.Y -400 < Position.Y && camera2D.Center.Y +300 > Position.Y)
                    {
                        if (TamaTyp == PlayerTamaCategory.SHoming00)
                        {
                            if (SHomingFlgEna)
                            {
                                Vector2[] vecAra = { 
                                   EnemyGhost.EnemyGhost1banTikai(Position),
                                   EnemyInosisi.EnemyInosisi1banTikai(Position),
                                   EnemyKillerTree.EnemyKillerTree1banTikai(Position),
                                   EnemyKillerBee.EnemyKillerBee1banTikai(Position),
                                   EnemyKarakuri00.EnemyKarakuri001banTikai(Position),
                                   EnemyDeath.EnemyDeath1banTikai(Position),
                                   EnemyGhostRed.EnemyGhostRed1banTikai(Position),
                                   EnemyDragon.EnemyDragon1banTikai(Position),
                                   EnemyDragonRed.EnemyDragonRed1banTikai(Position),
                                   EnemyGenerator.EnemyGenerator1banTikai(Position),
                                   EnemyDangan.EnemyDangan1banTikai(Position),
                                   EnemyTower.EnemyTower1banTikai(Position),
                                   EnemySpider.EnemySpider1banTikai(Position),
                                   EnemySpiderRed.EnemySpiderRed1banTikai(Position),
                                   EnemyAmeba.EnemyAmeba1banTikai(Position),
                                   EnemyAmebaSmall.EnemyAmebaSmall1banTikai(Position),
                                   EnemyRobot.EnemyRobot1banTikai(Position),
                                   EnemyAlienRobot.EnemyAlienRobot1banTikai(Position),
                                   EnemyAlien.EnemyAlien1banTikai(Position)
                               };
                                int intTikai = int1banTikaiKyori(vecAra, Position);


                                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU, -1 * FMath.Atan2(this.Position.X - (this.Position.X + Vec2Mov.X), this.Position.Y - (this.Position.Y + Vec2Mov.Y)));
                            }
                            // Children are drawn even after the head is gone.
                            SHomingChildDraw();
                        }
                        else
                            if (TamaTyp != PlayerTamaCategory.Laser00)
                            {
                                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU,fltR);
                            }
                            else
                            {
                                // Laser00 draws one sprite per segment, at the same offsets that
                                // PlayerTamaHantei tests.
                                for (int i = 0; i < IntLaserLength; i++)
                                {
                                    Vector2 vec;
                                    vec = new Vector2((int)(FMath.Sin(-1 * fltR) * (i + 1) * -16), (int)(FMath.Cos(-1 * fltR) * (i + 1) * -16));
                                    Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position + vec, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU,fltR);
                                }
                            }
                    }
                }
                return;
            }
            //パターンのタイプによって、移動を決める
            switch (TamaTyp)
            {
                case PlayerTamaCategory.Normal00:
                    Position += Vec2Mov;
                    break;   
                case PlayerTamaCategory.Homing00:
                    {
                        // Each entry is one enemy type's nearest position to this projectile, with
                        // (0,0) meaning none of that type.
                        Vector2[] vecAra = { 
                                   EnemyGhost.EnemyGhost1banTikai(Position),
                                   EnemyInosisi.EnemyInosisi1banTikai(Position),
                                   EnemyKillerTree.EnemyKillerTree1banTikai(Position),
                                   EnemyKillerBee.EnemyKillerBee1banTikai(Position),
                                   EnemyKarakuri00.EnemyKarakuri001banTikai(Position),
                                   EnemyDeath.EnemyDeath1banTikai(Position),
                                   EnemyGhostRed.EnemyGhostRed1banTikai(Position),
                                   EnemyDragon.EnemyDragon1banTikai(Position),
                                   EnemyDragonRed.EnemyDragonRed1banTikai(Position),
                                   EnemyGenerator.EnemyGenerator1banTikai(Position),
                                   EnemyDangan.EnemyDangan1banTikai(Position),
                                   EnemyTower.EnemyTower1banTikai(Position),
                                   EnemySpider.EnemySpider1banTikai(Position),
                                   EnemySpiderRed.EnemySpiderRed1banTikai(Position),
                                   EnemyAmeba.EnemyAmeba1banTikai(Position),
                                   EnemyAmebaSmall.EnemyAmebaSmall1banTikai(Position),
                                   EnemyRobot.EnemyRobot1banTikai(Position),
                                   EnemyAlienRobot.EnemyAlienRobot1banTikai(Position),
                                   EnemyAlien.EnemyAlien1banTikai(Position)
                               };
                        int intTikai = int1banTikaiKyori(vecAra, Position);
                        //0ではないとき
                        if (vecAra[intTikai].X != 0 && vecAra[intTikai].Y != 0)
                        {
                            float fltTargetR;
                            // Worked example: from (10, 10) toward (13, 14) the differences are
                            // (-3, -4), length 5, so the negated sine and cosine of Atan2(-3, -4)
                            // times 4 give a move of (2.4, 3.2), length 4, toward the target.
                            fltTargetR = FMath.Atan2(this.Position.X - vecAra[intTikai].X, this.Position.Y - vecAra[intTikai].Y);
                            Vec2Mov = new Vector2(-4 * FMath.Sin(fltTargetR), -4 * FMath.Cos(fltTargetR));
                        }
                        Position += Vec2Mov;

                        break;
                    }
                case PlayerTamaCategory.Laser00:
                    // Laser00 never moves here; it only counts down.
                    IntLaserTime--;
                    if (IntLaserTime < 0)
                    {
                        Die();//たまは消える
                        PlayerTamas.Remove(this);
                    }

                    break;
                case PlayerTamaCategory.LaserUe00:
                    IntLaserTime--;
                    if (IntLaserTime < 0)
                    {
                        Die();//たまは消える
                        PlayerTamas.Remove(this);
                    }
                    break;

                case PlayerTamaCategory.Cluster00:

                    Position += Vec2Mov;   
                    break;

                case PlayerTamaCategory.ClusterChild00:

                    // Cluster children move straight at the speed they were given, expire on their
                    // countdown, and skip the map check below.
                    Position += Vec2Mov;
                    

                    IntLaserTime--;
                    if (IntLaserTime < 0)
                    {
                        Die();//たまは消える
                        PlayerTamas.Remove(this);
                    }

                    break;
            }

            //レーザーのとき、IntLaserTimeの待機を作る
            if (((int)TamaTyp >= (int)PlayerTamaCategory.SLaser00) && ((int)TamaTyp <= (int)PlayerTamaCategory.SLaser09))
            {
                IntLaserTime--;
                if (IntLaserTime < 0)
                {
                    Die();//たまは消える
                    PlayerTamas.Remove(this);
                }
            }

            //Thunderのとき、IntLaserTimeの待機を作る
            if (((int)TamaTyp >= (int)PlayerTamaCategory.Thunder00) && ((int)TamaTyp <= (int)PlayerTamaCategory.Thunder01))
            {
                IntLaserTime--;
                if (IntLaserTime < 0)
                {
                    Die();//たまは消える
                    PlayerTamas.Remove(this);
                }
            }


            // Holds the chosen target position and is read only for the 150-unit range test.
            Vector2 vecChikaraDa = new Vector2(0, 0);
            //SHomingの追尾
            if ((int)TamaTyp >= (int)PlayerTamaCategory.SHoming00 && (int)TamaTyp <= (int)PlayerTamaCategory.SHoming04)
            {
                Vector2[] vecAra = { 
                                   EnemyGhost.EnemyGhost1banTikai(Position),
                                   EnemyInosisi.EnemyInosisi1banTikai(Position),
                                   EnemyKillerTree.EnemyKillerTree1banTikai(Position),
                                   EnemyKillerBee.EnemyKillerBee1banTikai(Position),
                                   EnemyKarakuri00.EnemyKarakuri001banTikai(Position),
                                   EnemyDeath.EnemyDeath1banTikai(Position),
                                   EnemyGhostRed.EnemyGhostRed1banTikai(Position),
                                   EnemyDragon.EnemyDragon1banTikai(Position),
                                   EnemyDragonRed.EnemyDragonRed1banTikai(Position),
                                   EnemyGenerator.EnemyGenerator1banTikai(Position),
                                   EnemyDangan.EnemyDangan1banTikai(Position),
                                   EnemyTower.EnemyTower1banTikai(Position),
                                   EnemySpider.EnemySpider1banTikai(Position),
                                   EnemySpiderRed.EnemySpiderRed1banTikai(Position),
                                   EnemyAmeba.EnemyAmeba1banTikai(Position),
                                   EnemyAmebaSmall.EnemyAmebaSmall1banTikai(Position),
                                   EnemyRobot.EnemyRobot1banTikai(Position),
                                   EnemyAlienRobot.EnemyAlienRobot1banTikai(Position),
                                   EnemyAlien.EnemyAlien1banTikai(Position)
                               };
                int intTikai = int1banTikaiKyori(vecAra, Position);
                vecChikaraDa = vecAra[intTikai];

                // SHoming types re-aim at speed 5 only when the nearest target is closer than 150
                // units; otherwise they keep their current heading.
                if (vecAra[intTikai].X != 0 && vecAra[intTikai].Y != 0 && Kyori(Position, vecChikaraDa) < 150)
                {
                    float fltTargetR;
                    fltTargetR = FMath.Atan2(this.Position.X - vecAra[intTikai].X, this.Position.Y - vecAra[intTikai].Y);
                    Vec2Mov = new Vector2(-5 * FMath.Sin(fltTargetR), -5 * FMath.Cos(fltTargetR));
                }
                // The history is fed before Position changes, so index 0 holds the move just
                // applied to the head.
                SHomingChildMov(Vec2Mov);
                Position += Vec2Mov;
            }


            //SHoming00
            if (TamaTyp == PlayerTamaCategory.SHoming00)
            {
                // Disables the head and any child whose probe point fails Map.MapChk; the
                // projectile is removed only once the head and all children are off.
                SHomingMapChk();
                if (!SHomingFlgEna)
                {
                    if (!SHomingChildDie())
                    {
                        Die();//たまは消える
                        PlayerTamas.Remove(this);
                        return;
                    }
                }
            }
            else
                //レーザーではないとき、画面外で消える
                if (TamaTyp != PlayerTamaCategory.Laser00 && TamaTyp != PlayerTamaCategory.LaserUe00 && TamaTyp != PlayerTamaCategory.ClusterChild00)
                {
                    // This range excludes SLaser types, so they end only through their countdown.
                    if ((int)TamaTyp < (int)PlayerTamaCategory.SLaser00 || (int)TamaTyp > (int)PlayerTamaCategory.SLaser09)
                    {
                        // Leaving the map removes the projectile, and a Cluster00 bursts into
                        // children first, just as it does on a hit.
                        if (Map.MapChk(new Rectangle(0, 0, 16, 16), new Vector2(Position.X + fltAtariR, Position.Y - fltAtariR)) == false)
                        {
                            if (TamaTyp == PlayerTamaCategory.Cluster00) ClusterChild00Syutugen(new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR));//クラスター00のみ、子玉射出
                            Die();//たまは消える
                            PlayerTamas.Remove(this);
                            return;
                        }
                    }
                }

            if (Visible)
            {
                // Draw window relative to the player's Position: X from -600 to +500, Y from -400
                // to +300.
                if (Game.Instance.Player.Position.X - 600 < Position.X && Game.Instance.Player.Position.X + 500 > Position.X
                 && Game.Instance.Player.Position.Y - 400 < Position.Y && Game.Instance.Player.Position.Y + 300 > Position.Y)
                {
                    if (TamaTyp == PlayerTamaCategory.SHoming00)
                    {
                        if (SHomingFlgEna)
                        {
                            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU, -1 * FMath.Atan2(this.Position.X - (this.Position.X + Vec2Mov.X), this.Position.Y - (this.Position.Y + Vec2Mov.Y)));
                        }
                        SHomingChildDraw();
                    }
                    else
                        if (TamaTyp != PlayerTamaCategory.Laser00)
                        {
                            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU, fltR);
                        }
                        else
                        {
                            for (int i = 0; i < IntLaserLength; i++)
                            {
                                Vector2 vec;
                                vec = new Vector2((int)(FMath.Sin(-1 * fltR) * (i + 1) * -16), (int)(FMath.Cos(-1 * fltR) * (i + 1) * -16));
                                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.PlayerTama, Position + vec, PlayerTama.vecPlayerTamaImg[(int)TamaTyp], FlipU, fltR);
                            }
                        }
                }
            }
            // The map-check removals return before this point, so they skip both drawing and
            // base.Tick.
            base.Tick(dt);
        }
        /// <summary>
        /// Spawns 12 ClusterChild00 projectiles centered on vecPos in two rings, speed 1 and speed
        /// 2 (i + 1). Each ring has six directions spaced PI/2/1.5 = 60° apart, with j = 0..5
        /// covering 0° to 300°. Each gets IntLaserTime 60, so it lasts 61 ticks.
        /// </summary>
        public void ClusterChild00Syutugen(Vector2 vecPos)
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    new PlayerTama(false, vecPos, new Vector2((i + 1) * FMath.Sin((float)(FMath.PI / 2 / 1.5 * j)), (i + 1) * FMath.Cos((float)(FMath.PI / 2 / 1.5 * j))), PlayerTamaCategory.ClusterChild00, 0, 60);
                }
            }
        }
        /// <summary>
        /// Returns true while at least one child is still enabled and false when none is; callers
        /// remove the SHoming00 projectile only on false.
        /// </summary>
        public bool SHomingChildDie()
        {
            for (int i = 0; i < SctSHomingChild.Length; i++)
            {
                if (SctSHomingChild[i].flgEna) return true;
            }

            return false;
        }
        /// <summary>
        /// The probe point is offset by +fltAtariR on X and -fltAtariR on Y from the part's
        /// position, the same as the ordinary map check in Tick. Only enabled parts are tested, so
        /// a disabled part is never re-enabled here.
        /// </summary>
        public void SHomingMapChk()
        {
            if (SHomingFlgEna)
            {
                if (Map.MapChk(new Rectangle(0, 0, 16, 16), new Vector2(Position.X + fltAtariR, Position.Y - fltAtariR)) == false)
                {
                    SHomingFlgEna = false;
                }
            }
            for (int i = 0; i < SctSHomingChild.Length; i++)
            {
                if (SctSHomingChild[i].flgEna)
                {
                    if (Map.MapChk(new Rectangle(0, 0, 16, 16), new Vector2(SctSHomingChild[i].vecPos.X + fltAtariR, SctSHomingChild[i].vecPos.Y - fltAtariR)) == false)
                    {
                        SctSHomingChild[i].flgEna = false;
                    }
                }
            }

        }
    }
}
