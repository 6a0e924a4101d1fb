/*
 * Keeps one shared list of every live killer bee enemy and runs each bee's behaviour once per
 * frame. EnemyKillerBeeInit must run before the first bee is built, because construction adds the
 * new bee to the list and to the game world. Each Tick does one of three things. While the game is
 * paused it only queues the bee for drawing. Otherwise it applies bomb and player-bullet damage,
 * or it follows the EnemyAICore plan to shoot and move, then queues the bee for drawing when it is
 * near the camera. The static helpers let other code count bees, find the nearest one and test
 * shots against all of them.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace TowerAndShooting2
{
    public class EnemyKillerBee : GameEntity
    {
        /// <summary>
        /// Shared by all bees: the newest bee is added at the front, and a bee removes itself when
        /// it dies in Tick. It stays null until EnemyKillerBeeInit runs.
        /// </summary>
        public static LinkedList<EnemyKillerBee> EnemyKillerBees{ get; set; }
        
        
        /// <summary>
        ///  検出されたEnemyの数を返す
        /// </summary>
        /// <returns>
        /// the number
        /// </returns>
        public static int EnemyKillerBeeMax()
		{
			// Counts by walking the whole list, so the result equals the list's Count. A foreach
			// over a null list throws, so EnemyKillerBeeInit must have run first.
			int lintEnemyMax=0;
			foreach ( EnemyKillerBee objKillerBee in EnemyKillerBees)
			{
				lintEnemyMax++;
			}
			return lintEnemyMax;
		}
		
        /// <summary>
        /// 指定したジェネレーターから生成されたEnemyの数を返す
        /// </summary>
        /// <param name='aintGenerator'>
        /// ジェネレーター番号
        /// </param>
        /// <returns>
        /// the number
        /// </returns>
		public static int EnemyKillerBeeMax(int aintGenerator)
		{
			// Counts only the bees whose IntGeneratorNo matches. Bees built without a generator
			// number have 0.
			int lintEnemyMax=0;
			foreach ( EnemyKillerBee objKillerBee in EnemyKillerBees)
			{
                if(aintGenerator==objKillerBee.IntGeneratorNo)
                {
				    lintEnemyMax++;
                }
			}
			return lintEnemyMax;
		}
		
        /// <summary>
        /// 指定した位置に一番近いEnemyKillerBeeの位置を返す
        /// </summary>
        public static Vector2 EnemyKillerBee1banTikai(Vector2 vecPos)
        {
            // Only bees closer than 1000 can win. If there are none, or the list is null or empty,
            // the result stays (0,0), so callers cannot tell that case apart from a bee at the
            // origin. Distance is measured from each bee's Position, not from its hit centre. On a
            // tie the strict less-than keeps the earlier bee in the list, which is the newer one.
            float fltTikai=1000;
            Vector2 lvecTikai=new Vector2(0,0);
            if(EnemyKillerBees==null)
            {
                return lvecTikai;
            }
            foreach (EnemyKillerBee mob in EnemyKillerBees)
            {
                float fltKyori=mob.EnemyKillerBeeKyori(vecPos);
                if(fltKyori<fltTikai)
                {
                    fltTikai=fltKyori;
                    lvecTikai=mob.Position;
                }
            }
            return lvecTikai;
        }
		
        /// <summary>
        /// プレイヤーの弾がEnemyKillerBeeに当たったか判定する
        /// </summary>
        /// <returns>
        /// true=当たっている
        /// </returns>
		public static bool EnemyKillerBeeHantei(float fltHantei,Vector2 vecPosition)
		{
			// Each bee's hit circle has radius fltAtariR and is centred at Position plus fltAtariR
			// on both axes. The loop stops at the first bee that is hit, so one shot spawns one
			// explosion and reports true. It does not change that bee's HP.
			foreach ( EnemyKillerBee mob in EnemyKillerBees)
			{
				if(PlayerTama.TamaHantei(mob.fltAtariR,new Vector2(mob.Position.X+mob.fltAtariR,mob.Position.Y+mob.fltAtariR),fltHantei,vecPosition))
				{
                    new EffectBakuhatu(new Vector2(mob.Position.X+mob.fltAtariR,mob.Position.Y+mob.fltAtariR),7,false,false);
					return true;
				}
			}
			return false;
		}
		
		
        /// <summary>
        /// EnemyKillerBee関連の初期化 敵を初期化する
        /// </summary>
        public static void EnemyKillerBeeInit()
        {
            // After this the list exists and is empty. Each old bee gets Die before it is dropped
            // from the list, so a new stage starts with no leftover bees.
            if (EnemyKillerBees == null)
            {
                EnemyKillerBees = new LinkedList<EnemyKillerBee>();
            }
            else
            {
            	foreach ( EnemyKillerBee objKillerBee in EnemyKillerBees)
                {
            		objKillerBee.Die();
            	}
                int intCntMax=EnemyKillerBees.Count;
                for (int intCnt = 0; intCnt < intCntMax; intCnt++)
                {
                    EnemyKillerBees.RemoveFirst();
                }
            	EnemyKillerBees.Clear();            	
            }
		}
		
        /// <summary>
        /// Starts at cintHPMax (8). A bee dies only when HP drops below zero, not when it reaches
        /// zero.
        /// </summary>
        public int IntHP;
        /// <summary>
        /// Its first SctEnemyAI entry picks this frame's attack and movement. Tick refills or
        /// advances the plan after each move.
        /// </summary>
        public EnemyAICore enemyAI;
        private const int cintHPMax=8;
        /// <summary>
        /// Lets EnemyKillerBeeMax(int) count per generator, and is passed to DropItem when the bee
        /// dies.
        /// </summary>
        public int IntGeneratorNo;

	    public SpriteTile Sprite { get; set; }
	    public Dictionary<string, Support.AnimationAction> AnimationTable { get; set; }
        public string CurrentAnimation { get; set; }
        /// <summary>
        /// 24/2 is integer division, giving a hit radius of 12. Position plus this radius is used
        /// as the bee's centre for hits, explosions and bullet spawns.
        /// </summary>
        public float fltAtariR=24/2;
        /// <summary>
        /// The box that MovChk hands to Map.MapChk at each candidate position.
        /// </summary>
        public Rectangle RecAtari=new Rectangle(0+2,0-2,28,26);
        /// <summary>
        /// The given point is treated as the centre, so Position is moved back by fltAtariR. For
        /// example, spawning at (100,200) sets Position to (88,188), and the hit centre Position+12
        /// is (100,200) again. EnemyKillerBees must already exist, because EnemyKillerBeeAddChild
        /// adds to it.
        /// </summary>
        public EnemyKillerBee(Vector2 aVecPos, int aIntGeneratorNo = 0)
        {
            this.Position= new Vector2(aVecPos.X - fltAtariR, aVecPos.Y - fltAtariR);
            this.IntGeneratorNo = aIntGeneratorNo;
            this.EnemyKillerBeeAddChild();
			enemyAI=new EnemyAICore(cintHPMax);
        }
		
        /// <summary>
        /// Plain Euclidean distance from Position to the given point. For example, an offset of
        /// (3,4) gives 5.
        /// </summary>
        public float EnemyKillerBeeKyori(Vector2 vecEntity)
        {
            Vector2 lvecEnemyTo;

            lvecEnemyTo = new Vector2(Position.X - vecEntity.X,
                                          Position.Y - vecEntity.Y);
            return FMath.Sqrt(lvecEnemyTo.X * lvecEnemyTo.X + lvecEnemyTo.Y * lvecEnemyTo.Y);
        }

        /// <summary>
        /// Loads an 8 by 4 tile sheet. The four facings use tile blocks starting at 0 (Right), 8
        /// (Left), 16 (Down) and 24 (Up). The key names must match the strings that the Anime
        /// helpers build, or SetAnimation's dictionary lookup throws. The bee starts facing down at
        /// full HP, then joins the shared list and the world.
        /// </summary>
        public void EnemyKillerBeeAddChild()
        {
            this.Sprite=Support.TiledSpriteFromFile("/Application/assets/Inosisi06.png", 8, 4, 0);
            Dictionary<string, Support.AnimationAction> animationTable = new Dictionary<string, Support.AnimationAction>();
            animationTable.Add("UpIdle", new Support.AnimationAction(Sprite, 24, 24, 0.5f, 1, false, 24));
            animationTable.Add("UpWalk", new Support.AnimationAction(Sprite, 25, 27, 2.0f/12.0f, 0, true,0));
            animationTable.Add("UpAttack", new Support.AnimationAction(Sprite, 27, 30, 0.25f, 1, false, 24));
            animationTable.Add("UpDamage", new Support.AnimationAction(Sprite, 29, 32, 2.0f / 12.0f / 1.25f, 5, false, 24));

            animationTable.Add("DownIdle", new Support.AnimationAction(Sprite, 16, 16, 0.5f, 1, false, 16));
            animationTable.Add("DownWalk", new Support.AnimationAction(Sprite, 17, 19, 2.0f/12.0f, 0, true,0));
            animationTable.Add("DownAttack", new Support.AnimationAction(Sprite, 19, 22, 0.25f, 1, false, 16));
            animationTable.Add("DownDamage", new Support.AnimationAction(Sprite, 21, 24, 2.0f / 12.0f / 1.25f, 5, false, 16));

            animationTable.Add("LeftIdle", new Support.AnimationAction(Sprite, 8, 8, 0.5f, 1, false, 8));
            animationTable.Add("LeftWalk", new Support.AnimationAction(Sprite, 9, 11, 2.0f/12.0f, 0, true,0));
            animationTable.Add("LeftAttack", new Support.AnimationAction(Sprite, 11, 14, 0.25f, 1, false, 8));
            animationTable.Add("LeftDamage", new Support.AnimationAction(Sprite, 13, 16, 2.0f / 12.0f / 1.25f, 5, false, 8));

            animationTable.Add("RightIdle", new Support.AnimationAction(Sprite, 0, 0, 0.5f, 1, false, 0));
            animationTable.Add("RightWalk", new Support.AnimationAction(Sprite, 1, 3, 2.0f/12.0f, 0, true,0));
            animationTable.Add("RightAttack", new Support.AnimationAction(Sprite, 3, 6, 0.25f, 1, false, 0));
            animationTable.Add("RightDamage", new Support.AnimationAction(Sprite, 5, 8, 2.0f / 12.0f / 1.25f, 5, false, 0));

            this.AnimationTable = animationTable;

            this.SetAnimation("DownIdle");
            this.IntHP=cintHPMax;

            EnemyKillerBees.AddFirst(this);
            Game.Instance.World.AddChild(this);
        }

        /// <summary>
        /// Stops the previous action before starting the new one, so only one animation drives the
        /// sprite. Reset restarts the chosen action from its beginning, even when the same name is
        /// set again.
        /// </summary>
        public void SetAnimation(string animation)
        {
            if (this.CurrentAnimation != null)
            {
                this.Sprite.StopAction(this.AnimationTable[this.CurrentAnimation]);
            }
            this.CurrentAnimation = animation;
            this.Sprite.RunAction(this.AnimationTable[animation]);
            this.AnimationTable[animation].Reset();
        }

        /// <summary>
        /// The order matters: bomb damage is checked first, then a bullet hit. AI movement and
        /// planning run only in frames with no bullet hit. Drawing is registered at the end.
        /// </summary>
        public override void Tick(float dt)
        {
            // While paused, the bee is only queued for drawing, using the same camera window as at
            // the end of Tick. Damage, AI and movement are skipped.
            if(Game.Instance.FlgPause)
            {
                if(Visible)
                {
                    Camera2D lCamera2D = (Camera2D)Director.Instance.CurrentScene.Camera;
                    if( lCamera2D.Center.X-600<Position.X && lCamera2D.Center.X+500>Position.X 
                        && lCamera2D.Center.Y-400<Position.Y && lCamera2D.Center.Y+300>Position.Y)
                    {
                        Game.Instance.SpriteBatchEnemy.
                            Register(SpriteBatchEnemyType.KillerBee, Position, Sprite.TileIndex2D, Sprite.FlipU);
                    }
                }            
                return;
            }

            // Bomb damage applies whenever the bomb timer is running and the player is within
            // IntBomb00Kyori. A full-HP bee goes from 8 to -2, so one bomb frame kills it.
            if( Game.Instance.Player.PlayerItem.IntBomb00Time>0 
                    && Game.Instance.Player.PlayerKyori(Position)< Item.IntBomb00Kyori)
            {
                new EffectBakuhatu(new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR),6,false,false);
                IntHP -= 10;
                if (IntHP < 0)
                {
                    // If DropItem drops nothing, a DropShotItem is tried instead. This bomb path
                    // gives 40 points.
                    if(!DropItem.DropItemHoming(Position,20,60,72,130,IntGeneratorNo))
                    {
                        DropShotItem.DropItemHoming(Position,50,90,100,120,135,150);
                    }
                    Game.Instance.Player.LngScore+=40;
                    // The inner loop uses levels 5, 3 and 1, and runs twice, so six explosions are
                    // spawned in all.
                    for(int loop=0; loop<2;loop++)
                    {
                        for(int level=5; level>0;level-=2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR),level,false,false);
                        }
                    }

                    // The bee leaves the shared list here and returns at once, so it neither moves
                    // nor draws this frame.
                    this.Die();
                    EnemyKillerBees.Remove(this);
                    return;
                }
                // Switches to the damage form of the current animation unless a damage animation
                // is already playing and its action does not report IsDefault. A bee that survives
                // a bomb frame still goes on to the bullet check below.
                if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
                {
                    SetAnimation(Anime.DamageAnime(CurrentAnimation));
                }
            }
            if (PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + fltAtariR, Position.Y + fltAtariR)))
            {
                // Each bullet hit takes 3 HP: 8, then 5, then 2, then -1. So the third hit kills
                // the bee, and this path gives 80 points.
                IntHP -= 3;
                if (IntHP < 0)
                {
                    if(!DropItem.DropItemHoming(Position,20,70,85,145,IntGeneratorNo))
                    {
                        DropShotItem.DropItemHoming(Position,60,100,120,135,153,170);
                    }
                    Game.Instance.Player.LngScore+=80;
                    
                    for(int loop=0; loop<2;loop++)
                    {
                        for(int level=5; level>0;level-=2)
                        {
                            new EffectBakuhatu(new Vector2(Position.X+fltAtariR,Position.Y+fltAtariR),level,false,false);
                        }
                    }
                    
                    this.Die();
                    EnemyKillerBees.Remove(this);
                    return;
                }
                if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
                {
                    SetAnimation(Anime.DamageAnime(CurrentAnimation));
                }
            }
            else
            {
                // New actions start only when no damage animation is still playing.
                if (!Anime.ISDamage(CurrentAnimation) || AnimationTable[CurrentAnimation].IsDefault())
                {
                    // This angle feeds Sin for X and Cos for Y, here and in every movement branch.
                    float fltPlayerAtan2 = Game.Instance.Player.PlayerAtan2(Position);
                    if (enemyAI.SctEnemyAI[0].OpeAttack == EnemyAICore.OperationTypeAttack.Attack00)
                    {
                        // Fires one bullet from the bee's centre toward the player at speed 6.
                        EnemyTama00.EnemyTama00s.funcEnable(
                            new Vector2(Position.X+ fltAtariR, Position.Y+ fltAtariR),
                            new Vector2(6 * FMath.Sin(fltPlayerAtan2), 6 * FMath.Cos(fltPlayerAtan2)),
                            EnemyTama00.EnemyTama00Category.Normal00, 720,0,0);
                        SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }
                    if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerNiTikaduku)
                    {
                        // Steps 5 pixels straight toward the player. The animation changes only
                        // when the facing that Anime.MovAnime picks differs.
                        Vector2 lvecMov=new Vector2(FMath.Sin(fltPlayerAtan2) * 5, FMath.Cos(fltPlayerAtan2) * 5);
                        MovChk(lvecMov.X,lvecMov.Y);

                        string lstrAnimeNew=Anime.MovAnime(CurrentAnimation,lvecMov.X,lvecMov.Y);
                        if(lstrAnimeNew!=CurrentAnimation)
                        {
                            SetAnimation(lstrAnimeNew);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerKaraTounoku)
                    {
                        // Same as the approach step but with the sign flipped, so the bee backs
                        // away by 5.
                        Vector2 lvecMov=new Vector2(FMath.Sin(fltPlayerAtan2) * -5, FMath.Cos(fltPlayerAtan2) * -5);
                        MovChk(lvecMov.X,lvecMov.Y);

                        string lstrAnimeNew=Anime.MovAnime(CurrentAnimation,lvecMov.X,lvecMov.Y);
                        if(lstrAnimeNew!=CurrentAnimation)
                        {
                            SetAnimation(lstrAnimeNew);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerRight)
                    {
                        // Adds a quarter turn to the angle before scaling by -5, so the bee steps
                        // sideways to the player's line.
                        Vector2 lvecMov=new Vector2(FMath.Sin(fltPlayerAtan2 + FMath.PI / 2) * -5, FMath.Cos(fltPlayerAtan2 + FMath.PI / 2) * -5);
                        MovChk(lvecMov.X,lvecMov.Y);

                        string lstrAnimeNew=Anime.MovAnime(CurrentAnimation,lvecMov.X,lvecMov.Y);
                        if(lstrAnimeNew!=CurrentAnimation)
                        {
                            SetAnimation(lstrAnimeNew);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.PlayerLeft)
                    {
                        // The opposite quarter turn, at the smaller step of 4.
                        Vector2 lvecMov=new Vector2(FMath.Sin(fltPlayerAtan2 - FMath.PI / 2) * -4, FMath.Cos(fltPlayerAtan2 - FMath.PI / 2) * -4);
                        MovChk(lvecMov.X,lvecMov.Y);

                        string lstrAnimeNew=Anime.MovAnime(CurrentAnimation,lvecMov.X,lvecMov.Y);
                        if(lstrAnimeNew!=CurrentAnimation)
                        {
                            SetAnimation(lstrAnimeNew);
                        }
                    }
                    else if (enemyAI.SctEnemyAI[0].OpeMov != EnemyAICore.OperationTypeMov.playerR)
                    {
                        if (enemyAI.SctEnemyAI[0].OpeMov == EnemyAICore.OperationTypeMov.Tyokusin)
                        {
                            // This is a unit-length vector. MovChk drops fractions, so each part
                            // is rounded to a whole pixel first and a slanting heading still moves.
                            Vector2 lvecMov=new Vector2(FMath.Sin(fltPlayerAtan2), FMath.Cos(fltPlayerAtan2));
                            float lfltMovX=(float)System.Math.Round(lvecMov.X);
                            float lfltMovY=(float)System.Math.Round(lvecMov.Y);
                            MovChk(lfltMovX,lfltMovY);
                            
                            string lstrAnimeNew=Anime.MovAnime(CurrentAnimation,lvecMov.X,lvecMov.Y);
                            if(lstrAnimeNew!=CurrentAnimation)
                            {
                                SetAnimation(lstrAnimeNew);
                            }
                        }
                        else
                        {
                            string lstrAnimeNew=Anime.IdleAnime(CurrentAnimation);
                            if(lstrAnimeNew!=CurrentAnimation)
                            {
                                SetAnimation(lstrAnimeNew);
                            }
                        }
                    }
                }
                // When the plan is used up, a new one is chosen. Beyond 450 the bee always gets
                // EnemyAIHitAndAwai01. Closer in, the whole-number distance mod 3 picks: for
                // example, 300 gives EnemyAITikaduku and 301 gives EnemyAIHitAndAwai01.
                if (enemyAI.IsClear())
                {
                    int lintKyori = (int)Game.Instance.Player.PlayerKyori(Position);
                    if (lintKyori > 300 + 150)
                    {
                        enemyAI.EnemyAIHitAndAwai01();
                    }
                    else
                    {
                        if (lintKyori % 3 == 0)
                        {
                            enemyAI.EnemyAITikaduku();
                        }
                        else
                        {
                            enemyAI.EnemyAIHitAndAwai01();
                        }
                    }
                }
                else
                {
                    // Otherwise the plan moves on to its next step.
                    enemyAI.EnemyAIShift();
                }
            }

            if(Visible)
            {
                // The bee is queued only when it lies inside a window around the camera centre,
                // from -600 to +500 in X and -400 to +300 in Y. For example, with the centre at
                // (1000,500), X must be strictly between 400 and 1500.
                Camera2D lCamera2D = (Camera2D)Director.Instance.CurrentScene.Camera;
                if( lCamera2D.Center.X-600<Position.X && lCamera2D.Center.X+500>Position.X 
                        && lCamera2D.Center.Y-400<Position.Y && lCamera2D.Center.Y+300>Position.Y)
                {
                    Game.Instance.SpriteBatchEnemy.
                       Register(SpriteBatchEnemyType.KillerBee, Position, Sprite.TileIndex2D, Sprite.FlipU);
                }
            }            
        }
        /// <summary>
        /// Each axis is tried from its whole-number length down toward zero, and the first offset
        /// that Map.MapChk accepts is applied. If none is accepted, that axis does not move. X is
        /// moved first, so the Y test uses the new X. Fractions are dropped: 4.7 tries 4, 3, 2 and
        /// 1, while -0.7 becomes 0 and moves nothing.
        /// </summary>
        private void MovChk(float fltMovX,float fltMovY)
        {
            if(fltMovX>0)
            {
                for(int loop=(int)fltMovX;loop>0;loop--)
                {
                    if(Map.MapChk(RecAtari,new Vector2(Position.X+loop,Position.Y)))
                    {
                        Position+=new Vector2(loop,0);
                        break;
                    }
                }
            }
            else if(fltMovX<0)
            {
                for(int loop=(int)fltMovX;loop<0;loop++)
                {
                    if(Map.MapChk(RecAtari,new Vector2(Position.X+loop,Position.Y)))
                    {
                        Position+=new Vector2(loop,0);
                        break;
                    }
                }
            }
            if(fltMovY>0)
            {
                for(int loop=(int)fltMovY;loop>0;loop--)
                {
                    if(Map.MapChk(RecAtari,new Vector2(Position.X,Position.Y+loop)))
                    {
                        Position+=new Vector2(0,loop);
                        break;
                    }
                }
            }
            else if(fltMovY<0)
            {
                for(int loop=(int)fltMovY;loop<0;loop++)
                {
                    if(Map.MapChk(RecAtari,new Vector2(Position.X,Position.Y+loop)))
                    {
                        Position+=new Vector2(0,loop);
                        break;
                    }
                }
            }
        }
    }
}
