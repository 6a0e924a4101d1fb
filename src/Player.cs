/*
 * Runs the player for one frame. Tick handles, in order, the pause toggle, the HP drain over time,
 * movement against the map, aiming the cursor, shooting, bombs, healing items, choosing the shot
 * type and drawing the HUD. HP, score, both item inventories and the select/view indices of the
 * scrolling item bars are public fields that the frame logic reads and changes. Init must run
 * before the first Tick, because it creates PlayerItem and PlayerShotItem and shows the cursor and
 * barrier sprites. Customize adds bonuses on top of what Init sets, and Terminate detaches the
 * sprites and frees their textures.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using static Support;

namespace TowerAndShooting2
{
    public partial class Player : GameEntity
    {
        /// <summary>
        /// Number of rows in the vertical item list that ItemSelect scrolls through. The view index
        /// moves so that the selected row stays within these 5 rows.
        /// </summary>
        private const int cintViewItemMax = 5;
        /// <summary>
        /// Number of shot slots in the horizontal bar. ItemDraw draws 4 frames, and the view index
        /// keeps the selection inside them.
        /// </summary>
        private const int cintViewShotItemMax = 4;
        public SpriteTile BodySprite { get; set; }
        public SpriteTile TamaCursorSprite { get; set; }
        public SpriteTile BarrierSprite { get; set; }
        public Dictionary<string, AnimationAction> AnimationTable { get; set; }
        public string CurrentAnimation { get; set; }
        public int IntHP;
        public int IntHPMax;
        public long LngScore;
        public Item PlayerItem;
        /// <summary>
        /// Index of the selected entry in PlayerItem. IntPlayerViewItem below is the first entry
        /// shown in the list.
        /// </summary>
        public int IntPlayerSelectItem;
        public int IntPlayerViewItem;
        public ShotItem PlayerShotItem;
        /// <summary>
        /// Index of the selected entry in PlayerShotItem.SctShotItem. ShotItemSelect indexes the
        /// array with it directly, so it must stay inside the array.
        /// </summary>
        public int IntPlayerSelectShotItem;
        public int IntPlayerViewShotItem;
        /// <summary>
        /// Last non-zero angle read from PlayerInput.TurnR. ShotTurn rotates the cursor by the
        /// change from this value, so the cursor follows the absolute input angle.
        /// </summary>
        public float fltMaeR;

        /// <summary>
        /// Collision box passed to Map.MovMapChk and Map.MapChk when the player moves.
        /// </summary>
        public Rectangle RecAtari;
        /// <summary>
        /// Radius passed with the position to EnemyTama00.EnemyTama00HanteiIto. That call slows
        /// both movement and the HP countdown.
        /// </summary>
        public float fltAtariR;
        public float fltDeviceAtariR;
        public bool FlgMedalGet;
        /// <summary>
        /// Frames during which Attack ignores the shot button. Attack takes one off per call until
        /// it reaches 0.
        /// </summary>
        public int IntTamaWaitTaime;
        /// <summary>
        /// Countdown to the next loss of 1 HP in HpHeru. It restarts at 120 after each loss.
        /// </summary>
        public int IntHpWaitTime;
        /// <summary>
        /// Tick takes one off this every frame down to 0, even while paused or dead.
        /// </summary>
        public int IntTamaOtoWsit;

        Random rnd;
        /// <summary>
        /// Resets the player for a new run. The three sprites must already be assigned, because
        /// TamaCursorSprite and BarrierSprite are used here directly. The inventories are created
        /// before anything is added to them, and the medal count is loaded from Save.BytMedal00.
        /// </summary>
        public void Init()
        {
            fltMaeR = 0.0f;
            IntHPMax = 50;
            IntHP = IntHPMax;
            IntPlayerSelectItem = 0;
            IntPlayerViewItem = 0;
            PlayerItem = new Item(8);
            IntPlayerSelectShotItem = 0;
            IntPlayerViewShotItem = 0;
            PlayerShotItem = new ShotItem(8);
            PlayerItem.ItemAdd(Item.ItemCategory.Bomb00, 2);

            PlayerItem.ItemAdd(Item.ItemCategory.Medal00, Save.BytMedal00);

            PlayerShotItem.ShotItemAdd(ShotItem.ShotItemCategory.Normal00, 999);
            PlayerShotItem.ShotItemAdd(ShotItem.ShotItemCategory.Way3_00, 300);

            TamaCursorSprite.Visible = true;
            BarrierSprite.Visible = true;
            IntHpWaitTime = 120;

            LngScore = 0;
            FlgMedalGet = false;
            IntTamaOtoWsit = 0;
        }
        /// <summary>
        /// Call after Init. The HP bonus goes to IntHP only and IntHPMax is left as it was, so
        /// IntHP can start above IntHPMax. The bomb and laser bonuses add to the counts from Init.
        /// </summary>
        public void Customize()
        {
            IntHP += Game.Instance.ObjCustomize.IntHPUp;
            PlayerItem.ItemAdd(Item.ItemCategory.Bomb00, Game.Instance.ObjCustomize.BytBombCountUp);
            PlayerShotItem.ShotItemAdd(ShotItem.ShotItemCategory.Laser00, Game.Instance.ObjCustomize.IntLaser00CountUp);
        }
        /// <summary>
        /// Stops the running animation action, then starts the new one from its beginning. When
        /// CurrentAnimation is null, as before the first call, nothing is stopped. The name must be
        /// a key in AnimationTable. Calling again with the current name restarts that animation, so
        /// callers compare names first.
        /// </summary>
        public void SetAnimation(string animation)
        {
            if (CurrentAnimation != null)
            {
                BodySprite.StopAction(AnimationTable[CurrentAnimation]);
            }
            CurrentAnimation = animation;
            BodySprite.RunAction(AnimationTable[animation]);
            AnimationTable[animation].Reset();
        }
        public override void Tick(float dt)
        {
            // Hidden every frame, so the loading overlay disappears on the first Tick after it is
            // shown.
            Game.Instance.LoadingNode.AllVisible(false);
            if (IntTamaOtoWsit > 0)
            {
                IntTamaOtoWsit--;
            }
            // Runs before the flag is read, so a press takes effect in this same frame.
            pause();
            if (Game.Instance.FlgPause)
            {
                // While paused, the minimap and HUD are still registered each frame, so they stay
                // on screen.
                MiniMap();
                ItemDraw();
                return;
            }
            // At 0 HP or below, HP is pinned to 0 and the Dead animation starts once. The cursor
            // and barrier are hidden; the best score and a running bomb keep up, nothing else runs.
            if (IntHP <= 0)
            {
                IntHP = 0;
                Game.Instance.ScoreRankingNode.HighScore();
                PlayerItem.ItemKouka();
                MiniMap();
                ItemDraw();
                if (CurrentAnimation != "Dead")
                {
                    SetAnimation("Dead");
                }
                TamaCursorSprite.Visible = false;
                BarrierSprite.Visible = false;
                return;
            }
            // On stage 17 the player draws only the marker and bar, so it cannot move, shoot or
            // lose HP. The best score still takes the clear's points.
            if (Game.CIntStageLast == Game.Instance.IntStage)
            {
                Game.Instance.ScoreRankingNode.HighScore();
                MiniMap();
                ItemDraw();
                return;
            }
            // Normal frame. The order matters: HP drain and movement come before attacks, and the
            // HUD is registered after the input has changed the selection.
            Game.Instance.ScoreRankingNode.HighScore();
            HpHeru();
            move();

            ShotTurn();


            // During a damage animation, shooting waits until that animation is back at its
            // default state. Any other animation lets Attack run at once.
            if (Anime.ISDamage(CurrentAnimation))
            {
                if (AnimationTable[CurrentAnimation].IsDefault())
                {
                    Attack();
                }
            }
            else
            {
                Attack();
            }
            BombAttack();
            Damage();
            MiniMap();


            LifeSelect();

            ShotItemSelect(PlayerInput.vec2Touch());
            ItemDraw();
            // Item effects are applied after input, so an item used this frame acts this frame.
            PlayerItem.ItemKouka();

            // Base update goes last, after Position has been changed by move.
            base.Tick(dt);
        }
        /// <summary>
        /// Angle from the enemy to the player, with the X difference passed as the first argument
        /// to Atan2. A player at (0,10) with the enemy at (0,0) gives 0, and a player at (10,0)
        /// gives π/2.
        /// </summary>
        public float PlayerAtan2(Vector2 vecEnemy)
        {
           return FMath.Atan2(this.Position.X - vecEnemy.X, this.Position.Y - vecEnemy.Y);
        }
        /// <summary>
        /// A reading of 0 counts as no input and the cursor keeps its angle. Otherwise it turns by
        /// the difference: from 0.5 to 0.8, it rotates by 0.3.
        /// </summary>
        void ShotTurn()
        {
            float fltTenR = PlayerInput.TurnR();
            if (fltTenR != 0.0f)
            {
                TamaCursorSprite.Rotate((fltTenR - fltMaeR));
                fltMaeR = fltTenR;
            }
        }
        /// <summary>
        /// Each press flips Game.Instance.FlgPause, so the same button both pauses and resumes.
        /// </summary>
        void pause()
        {
            if (Game.Instance.FlgPause)
            {
                if (PlayerInput.PauseButton())
                {
                    Game.Instance.FlgPause = false;
                }
            }
            else
            {
                if (PlayerInput.PauseButton())
                {
                    Game.Instance.FlgPause = true;
                }
            }
        }
        /// <summary>
        /// The countdown loses 1 per frame, and 15 per frame while the hit test is true. From 120
        /// it falls below 0 after 121 frames normally, but after 9 frames under hits (120, 105, …,
        /// 0, −15). HP drains only on stages below 16.
        /// </summary>
        void HpHeru()
        {
            IntHpWaitTime--;
            if ((EnemyTama00.EnemyTama00HanteiIto(fltAtariR, this.Position)))
            {
                IntHpWaitTime-=14;
            }

            if (IntHpWaitTime < 0 && Game.Instance.IntStage < 16)
            {
                IntHP--;
                IntHpWaitTime = 120;
            }
        }
        void move()
        {
            // Map push for the current spot, added to the stick input below.
            Vector2 vecMove = Map.MovMapChk(RecAtari, new Vector2(this.Position.X, this.Position.Y));


            float fltX = PlayerInput.MovX()+ vecMove.X;
            float fltY = PlayerInput.MovY()+vecMove.Y;

            // Movement is cut to a fifth while the hit test is true.
            if ((EnemyTama00.EnemyTama00HanteiIto(fltAtariR, this.Position)))
            {
                fltX *= 0.2f;
                fltY *= 0.2f;
            }
            if (fltX != 0.0f || fltY != 0.0f)
            {
                // An attack or damage animation is replaced by a walking animation only once it
                // has finished. Other animations switch as soon as Anime.MovAnime names a
                // different one.
                if (CurrentAnimation == "UpAttack"
                    || CurrentAnimation == "DownAttack"
                    || CurrentAnimation == "LeftAttack"
                    || CurrentAnimation == "RightAttack"
                    || Anime.ISDamage(CurrentAnimation))
                {
                    if (AnimationTable[CurrentAnimation].IsDefault())
                    {
                        string strAnime = Anime.MovAnime(CurrentAnimation, fltX, fltY);
                        if (strAnime != CurrentAnimation)
                        {
                            SetAnimation(strAnime);
                        }
                    }
                }
                else
                {
                    string strAnime = Anime.MovAnime(CurrentAnimation, fltX, fltY);
                    if (strAnime != CurrentAnimation)
                    {
                        SetAnimation(strAnime);
                    }
                }
            }
            else
            {
                string strAnime = Anime.IdleAnime(CurrentAnimation);
                if (strAnime != CurrentAnimation)
                {
                    SetAnimation(strAnime);
                }
            }
            // Tries the largest whole step first and shrinks it by 1 until Map.MapChk accepts the
            // spot. Fractions are dropped, so fltX = 3.7 tries 3, 2, 1, and any |fltX| below 1
            // moves nothing. X is applied before Y is tested, so the player can slide along a
            // wall.
            if (fltX > 0.0f)
            {
                for (int intI = (int)fltX; intI > 0; intI--)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X + intI, Position.Y)))
                    {
                        this.Position += new Vector2(intI, 0.0f);
                        break;
                    }
                }
            }
            else if (fltX < 0.0f)
            {
                for (int intI = (int)(fltX); intI < 0; intI++)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X + intI, Position.Y)))
                    {
                        this.Position += new Vector2(intI, 0.0f);
                        break;
                    }
                }
            }
            if (fltY > 0.0f)
            {
                for (int intI = (int)fltY; intI > 0; intI--)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + intI)))
                    {
                        this.Position += new Vector2(0.0f,intI);
                        break;
                    }
                }
            }
            else if (fltY < 0.0f)
            {
                for (int intI = (int)(fltY); intI < 0; intI++)
                {
                    if (Map.MapChk(RecAtari, new Vector2(Position.X, Position.Y + intI)))
                    {
                        this.Position += new Vector2(0.0f, intI);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// A press asks PlayerItem to use a bomb. Whether one is left is decided by Item.
        /// </summary>
        void BombAttack()
        {
            if (PlayerInput.BombEnter())
            {
                PlayerItem.Bomb00Enter();
            }
        }
        /// <summary>
        /// While the cooldown is above 0 it only counts down, so no shot and no attack animation
        /// happen. Once it is 0, each frame with the shot button held calls AttackType. A new
        /// attack animation starts only after the current attack animation has finished.
        /// </summary>
        void Attack()
        {
            if (IntTamaWaitTaime > 0)
            {
                IntTamaWaitTaime--;
                return;
            }
            if (PlayerInput.ShotButton())
            {
                AttackType();
                if (CurrentAnimation == "UpAttack"
                        || CurrentAnimation == "DownAttack"
                        || CurrentAnimation == "LeftAttack"
                        || CurrentAnimation == "RightAttack")
                {
                    if (AnimationTable[CurrentAnimation].IsDefault())
                    {
                        this.SetAnimation(Anime.AttackAnime(CurrentAnimation));
                    }
                }
                else
                {
                    string strAnime = Anime.AttackAnime(CurrentAnimation);
                    if ((strAnime != CurrentAnimation))
                    {
                        this.SetAnimation(strAnime);
                    }
                }
            }
        }
        /// <summary>
        /// Registers a minimap marker at Game.Instance.Player.Position + (150, −200) +
        /// this.Position / 16. A position of (1600, 800) gives (1850, 650).
        /// </summary>
        void MiniMap()
        {
            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.MiniMap, new Vector2(Game.Instance.Player.Position.X + 150.0f + this.Position.X / 16.0f, Game.Instance.Player.Position.Y + -200.0f + this.Position.Y / 16.0f), new Vector2i(0, 2));
            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.MiniMap, new Vector2(Game.Instance.Player.Position.X + 150.0f + this.Position.X / 16.0f, Game.Instance.Player.Position.Y + -200.0f + this.Position.Y / 16.0f), new Vector2i(0, 2));
            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.MiniMap, new Vector2(Game.Instance.Player.Position.X + 150.0f + this.Position.X / 16.0f, Game.Instance.Player.Position.Y + -200.0f + this.Position.Y / 16.0f), new Vector2i(0, 2));
        }
        /// <summary>
        /// When more than 100 HP is missing, Life01 is tried first, with Life00 as fallback.
        /// Otherwise the order is reversed. With IntHPMax at the 50 set by Init and IntHP above 0
        /// (Tick returns earlier at 0), the gap is at most 49, so Life00 is tried first.
        /// </summary>
        void LifeSelect()
        {
            if (PlayerInput.LifeEnter())
            {
                if ((IntHPMax - IntHP) > 100)
                {
                    if(!PlayerItem.Life01Enter())
                    {
                        PlayerItem.Life00Enter();
                    }
                }
                else
                {
                    if(!PlayerItem.Life00Enter())
                    {
                        PlayerItem.Life01Enter();
                    }
                }
            }
        }
        /// <summary>
        /// Up and down keys move the selection by one and clamp it to the list. The view scrolls
        /// only when the selection would leave the 5 visible rows.
        /// </summary>
        void ItemSelect(Vector2i VecTouch)
        {
            if (PlayerInput.ItemSelectUp())
            {
                IntPlayerSelectItem--;
                if (IntPlayerSelectItem < 0)
                {
                    IntPlayerSelectItem = 0;
                }
                if (IntPlayerViewItem - IntPlayerSelectItem > 0)
                {
                    IntPlayerViewItem--;
                    if (IntPlayerViewItem < 0)
                    {
                        IntPlayerViewItem = 0;
                    }
                }
            }
            if (PlayerInput.ItemSelectDown())
            {
                IntPlayerSelectItem++;
                if (IntPlayerSelectItem >= PlayerItem.sctItemLength())
                {
                    IntPlayerSelectItem = PlayerItem.sctItemLength() - 1;
                }
                if (IntPlayerSelectItem - IntPlayerViewItem >= cintViewItemMax)
                {
                    IntPlayerViewItem++;
                    // Keeps the last view showing the final 5 entries. With 8 entries the view
                    // stops at 3.
                    if (IntPlayerViewItem >= (PlayerItem.sctItemLength() - (cintViewItemMax- 0)))
                    {
                        IntPlayerViewItem = (PlayerItem.sctItemLength() - (cintViewItemMax - 0));
                    }
                }
            }
            if (PlayerInput.ItemEnter())
            {
                //エンター
                PlayerItem.ItemEnter(IntPlayerSelectItem);
            }

            Vector2 pos = new Vector2(64, 495);
            //押したか押さなかったで処理分け
            if (VecTouch.X != 0 || VecTouch.Y != 0)
            {
                for (int intI = 0; intI < cintViewItemMax; intI++)
                {
                    // Row i spans Y from 495 − 64(i+1) − 64 to 495 − 64(i+1). Row 0 is 367..431
                    // and row 4 is 111..175. A touch uses the item at view + i.
                    if (pos.X < VecTouch.X && pos.X + 64 > VecTouch.X
                    && pos.Y + (intI + 1) * -64 > VecTouch.Y && pos.Y + (intI + 1) * -64+ -64 < VecTouch.Y)
                    {
                        PlayerItem.ItemEnter(IntPlayerViewItem + intI);
                    }
                }
                // The up arrow sits above the rows, at Y 431..495. It moves both selection and
                // view up by one, each clamped at 0.
                if (pos.X < VecTouch.X && pos.X + 64 > VecTouch.X
                     && pos.Y > VecTouch.Y && pos.Y + -64 < VecTouch.Y)
                {
                    IntPlayerSelectItem--;
                    if (IntPlayerSelectItem < 0)
                    {
                        IntPlayerSelectItem = 0;
                    }
                    IntPlayerViewItem--;
                    if (IntPlayerViewItem < 0)
                    {
                        IntPlayerViewItem = 0;
                    }
                }
                // The down arrow sits below the rows, at Y 47..111. It moves both selection and
                // view down, with the same clamps as the key path.
                if (pos.X < VecTouch.X && pos.X + 64 > VecTouch.X
                 && pos.Y + -384 > VecTouch.Y && pos.Y + -384 + -64 < VecTouch.Y)
                {
                    IntPlayerSelectItem++;
                    if (IntPlayerSelectItem >= PlayerItem.sctItemLength())
                    {
                        IntPlayerSelectItem = PlayerItem.sctItemLength() - 1;
                    }
                    IntPlayerViewItem++;
                    if (IntPlayerViewItem >= (PlayerItem.sctItemLength() - (cintViewItemMax- 0)))
                    {
                        IntPlayerViewItem = (PlayerItem.sctItemLength() - (cintViewItemMax - 0));
                    }
                }
            }
        }
        void ShotItemSelect(Vector2i VecTouch)
        {
            // The selection also moves left whenever the current slot has category 0. This runs
            // every frame, so the selection slides back until it reaches a non-empty slot or index
            // 0.
            if (PlayerInput.ShotItemSelectLeft() || (int)PlayerShotItem.SctShotItem[IntPlayerSelectShotItem].ShotItemCategoryTyp == 0)
            {
                IntPlayerSelectShotItem--;
                if (IntPlayerSelectShotItem < 0)
                {
                    IntPlayerSelectShotItem = 0;
                }
                if (IntPlayerViewShotItem - IntPlayerSelectShotItem > 0)
                {
                    IntPlayerViewShotItem--;
                    if (IntPlayerViewShotItem < 0)
                    {
                        IntPlayerViewShotItem = 0;
                    }
                }
            }
            // Moving right needs a next slot inside the array whose category is not 0, so the
            // selection never lands on an empty slot by key.
            if ((IntPlayerSelectShotItem + 1 < PlayerShotItem.SctShotItem.Length) && PlayerInput.ShotItemSelectRight() && (int)PlayerShotItem.SctShotItem[IntPlayerSelectShotItem + 1].ShotItemCategoryTyp != 0)
            {
                IntPlayerSelectShotItem++;
                if (IntPlayerSelectShotItem >= PlayerShotItem.sctItemLength())
                {
                    IntPlayerSelectShotItem = PlayerShotItem.sctItemLength() - 1;
                }
                if (IntPlayerSelectShotItem - IntPlayerViewShotItem >= cintViewShotItemMax)
                {
                    IntPlayerViewShotItem++;
                    if (IntPlayerViewShotItem >= (PlayerShotItem.sctItemLength() - (cintViewShotItemMax - 0)))
                    {
                        IntPlayerViewShotItem = (PlayerShotItem.sctItemLength() - (cintViewShotItemMax - 0));
                    }
                }
            }
            // Touch areas lie in one row with Y between 465 and 529. The left arrow is at X
            // 640..704. Slots i = 0..2 follow at 704..768, 768..832 and 832..896, and the right
            // arrow is at 896..960.
            Vector2 pos = new Vector2(640, 529);
            //押したか押さなかったで処理分け
            if (VecTouch.X != 0 || VecTouch.Y != 0)
            {
                for (int intI = 0; intI < cintViewShotItemMax - 1; intI++)
                {
                    if (pos.X + (intI + 1) * 64 < VecTouch.X && pos.X + (intI + 1) * 64 + 64 > VecTouch.X
                    && pos.Y > VecTouch.Y && pos.Y + -64 < VecTouch.Y)
                    {
                        // A touched slot is chosen without checking its category. If it is empty,
                        // the category rule at the top moves it left on the next frame.
                        IntPlayerSelectShotItem = IntPlayerViewShotItem + intI;
                    }
                }
                if (pos.X < VecTouch.X && pos.X + 64 > VecTouch.X
                     && pos.Y > VecTouch.Y && pos.Y + -64 < VecTouch.Y)
                {
                    IntPlayerSelectShotItem--;
                    if (IntPlayerSelectShotItem < 0)
                    {
                        IntPlayerSelectShotItem = 0;
                    }
                    IntPlayerViewShotItem--;
                    if (IntPlayerViewShotItem < 0)
                    {
                        IntPlayerViewShotItem = 0;
                    }
                }
                if (pos.X + 64 * cintViewShotItemMax < VecTouch.X && pos.X + 64 * cintViewShotItemMax + 64 > VecTouch.X
                 && pos.Y > VecTouch.Y && pos.Y + -64 < VecTouch.Y)
                {
                    IntPlayerSelectShotItem++;
                    if (IntPlayerSelectShotItem >= PlayerShotItem.sctItemLength())
                    {
                        IntPlayerSelectShotItem = PlayerShotItem.sctItemLength() - 1;
                    }
                    IntPlayerViewShotItem++;
                    if (IntPlayerViewShotItem >= (PlayerShotItem.sctItemLength() - (cintViewShotItemMax - 0)))
                    {
                        IntPlayerViewShotItem = (PlayerShotItem.sctItemLength() - (cintViewShotItemMax - 0));
                    }
                }
            }
        }
        void ItemDraw()
        {

            // HUD anchor relative to the player's position. Every offset below is added to it.
            Vector2 posIto = (this.Position+new Vector2(-430.0f, 320.0f));
            // The bomb and both key slots are drawn only while the player owns that item.
            if (PlayerItem.IsHave(Item.ItemCategory.Bomb00))
            {
                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(32, -540), new Vector2i(0, 7));
                PlayerItem.ItemOneDraw(posIto + new Vector2(32, -540), Item.ItemCategory.Bomb00);
            }
            if (PlayerItem.IsHave(Item.ItemCategory.Key00))
            {
                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(288,-540), new Vector2i(0, 7));
                PlayerItem.ItemOneDraw(posIto + new Vector2(288, -540), Item.ItemCategory.Key00);
            }
            if (PlayerItem.IsHave(Item.ItemCategory.Key01))
            {
                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(160, -540), new Vector2i(0, 7));
                PlayerItem.ItemOneDraw(posIto + new Vector2(160, -540), Item.ItemCategory.Key01);
            }
            // The medal slot shows only while paused or while FlgMedalGet is set.
            if (Game.Instance.FlgPause || FlgMedalGet)
            {
                Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(32, -470), new Vector2i(0, 7));
                PlayerItem.ItemOneDraw(posIto + new Vector2(32, -470), Item.ItemCategory.Medal00);
            }

            // The frame at index select − view uses tile (1,7) to mark the selection. The others
            // use (0,7). With select 5 and view 3, frame 2 is lit, at X offset 690 + 128 − 96 =
            // 722.
            for (int intI = 0; intI < cintViewShotItemMax; intI++)
            {
                if (IntPlayerSelectShotItem - IntPlayerViewShotItem == intI)
                {
                    Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(690 + intI * 64 + -96, -96), new Vector2i(1, 7));
                }
                else
                {
                    Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(690 + intI * 64 + -96, -96), new Vector2i(0, 7));
                }
            }
            // Left and right arrow tiles sit just outside the 4 frames, at offsets 530 and 850.
            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(530, -96), new Vector2i(6, 7));
            Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, posIto + new Vector2(850, -96), new Vector2i(7, 7));

            // Icons start at 594, the same X as frame 0 (690 − 96), and show 4 entries from the
            // view index.
            PlayerShotItem.ShotItemDraw(posIto + new Vector2(594, -96), IntPlayerViewShotItem, cintViewShotItemMax);
        }

        /// <summary>
        /// Detaches the three sprites and calls Die before freeing their textures. The textures are
        /// unusable afterward, so the player must not be drawn or ticked again.
        /// </summary>
        public void Terminate()
        {
            base.RemoveChild(this.BodySprite, true);
            base.RemoveChild(this.TamaCursorSprite, true);
            base.RemoveChild(this.BarrierSprite, true);
            Die();
            this.BodySprite.TextureInfo.Dispose();
            this.TamaCursorSprite.TextureInfo.Dispose();
            this.BarrierSprite.TextureInfo.Dispose();
        }
        /// <summary>
        /// Returns the requested move plus the map push measured at the destination. Position
        /// itself is not changed.
        /// </summary>
        public Vector2 Move(Vector2 moveControllVector, Rectangle recAtari)
        {
            Vector2 moveVector = Map.MovMapChk(recAtari, new Vector2(this.Position.X + moveControllVector.X, this.Position.Y + moveControllVector.Y));
            return (new Vector2(
                moveControllVector.X + moveVector.X,
                moveControllVector.Y + moveVector.Y));
        }
        private Vector2 GetBodyCollisionCenter()
        {
            return GameEntity.GetCollisionCenter(BodySprite);
        }
        /// <summary>
        /// A fixed radius of 4, whatever the sprite size.
        /// </summary>
        private static float GetCollisionRadius()
        {
            return 4f;
        }
    }
}
