/*
 * Builds the player's body, barrier and aiming cursor sprites, its animation table and hit sizes,
 * then fires shots and takes hits. AttackType turns the selected shot item into one or more
 * PlayerTama objects, each category with its own speed, count, cooldown in IntTamaWaitTaime and
 * sound. It then spends the item, and plays the sound only while IntTamaOtoWsit allows it. Damage
 * asks each enemy, enemy shot and device class's static hit test about a circle of radius
 * fltAtariR around the body's centre. It takes HP for the first hit, and the damage animation it
 * starts holds off further tests.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using static Support;

namespace TowerAndShooting2
{
    public partial class Player
    {
        public Player()
        {
            // The sheet is 8 tiles wide and 5 high, so tile n sits at column n % 8 and row n / 8.
            // For example, 27 is column 3 of the up row and 32 is column 0 of the fifth row.
            BodySprite = Support.TiledSpriteFromFile("/Application/assets/Player00.png", 8, 5);
            TamaCursorSprite = Support.TiledSpriteFromFile("/Application/assets/TamaCursor00.png", 1, 1);
            BarrierSprite = Support.TiledSpriteFromFile("/Application/assets/Barrier00.png", 1, 1);
            // The cursor turns about the body's centre.
            TamaCursorSprite.Position = new Vector2(32.0f, 32.0f);
            this.AddChild(BodySprite);
            this.AddChild(BarrierSprite);
            this.AddChild(TamaCursorSprite);

            // Rows as the enemies' sheets: right, left, down, up; Dead is the first tile of a fifth row.
            var animationTable = new Dictionary<string, AnimationAction>();
            // In every non-looping entry the last number is the idle tile of its row (24, 16, 8, 0
            // or 32), and the looping walk entries pass 0 there.
            animationTable.Add("UpIdle",      new AnimationAction(BodySprite, 24, 24, 0.5f,      1, false, 24));
            animationTable.Add("UpWalk",      new AnimationAction(BodySprite, 25, 27, 1.0f/3.0f, 0, true,  0));
            animationTable.Add("UpAttack",    new AnimationAction(BodySprite, 27, 30, 0.25f,     1, false, 24));
            animationTable.Add("UpDamage",    new AnimationAction(BodySprite, 29, 32, 0.1f,      2, false, 24));
            animationTable.Add("DownIdle",    new AnimationAction(BodySprite, 16, 16, 0.5f,      1, false, 16));
            animationTable.Add("DownWalk",    new AnimationAction(BodySprite, 17, 19, 1.0f/3.0f, 0, true,  0));
            animationTable.Add("DownAttack",  new AnimationAction(BodySprite, 19, 22, 0.25f,     1, false, 16));
            animationTable.Add("DownDamage",  new AnimationAction(BodySprite, 21, 24, 0.1f,      2, false, 16));
            animationTable.Add("LeftIdle",    new AnimationAction(BodySprite, 8, 8,   0.5f,      1, false, 8));
            animationTable.Add("LeftWalk",    new AnimationAction(BodySprite, 9, 11,  1.0f/3.0f, 0, true,  0));
            animationTable.Add("LeftAttack",  new AnimationAction(BodySprite, 11, 14, 0.25f,     1, false, 8));
            animationTable.Add("LeftDamage",  new AnimationAction(BodySprite, 13, 16, 0.1f,      2, false, 8));
            animationTable.Add("RightIdle",   new AnimationAction(BodySprite, 0, 0,   0.5f,      1, false, 0));
            animationTable.Add("RightWalk",   new AnimationAction(BodySprite, 1, 3,   1.0f/3.0f, 0, true,  0));
            animationTable.Add("RightAttack", new AnimationAction(BodySprite, 3, 6,   0.25f,     1, false, 0));
            animationTable.Add("RightDamage", new AnimationAction(BodySprite, 5, 8,   0.1f,      2, false, 0));
            animationTable.Add("Dead",        new AnimationAction(BodySprite, 32, 32, 0.5f,      1, false, 32));
            AnimationTable = animationTable;
            // A direction's animation can be chosen only after AnimationTable is assigned; the
            // player starts facing down and idle.
            SetAnimation("DownIdle");

            // The same box as the enemies' 64 unit bodies; MapDevice places the player 4 above
            // its cell for it.
            RecAtari = new Rectangle(4.0f, -4.0f, 56.0f, 52.0f);
            // fltAtariR is the radius Damage passes to every hit test. fltDeviceAtariR is not read
            // in this file.
            fltAtariR = 16.0f;
            fltDeviceAtariR = 24.0f;
            // With a fixed seed the Thunder scatter follows the same sequence of offsets on every
            // run.
            rnd = new Random(829);

            Init();
        }
        /// <summary>
        /// Distance from Position, measured as the enemies' own Kyori methods do.
        /// </summary>
        public float PlayerKyori(Vector2 vecEntity)
        {
            // For example, Position (100, 100) and an entity at (103, 104) give a difference of
            // (-3, -4) and a distance of 5.
            Vector2 vecKyori = new Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);
            return FMath.Sqrt(vecKyori.X * vecKyori.X + vecKyori.Y * vecKyori.Y);
        }
        /// <summary>
        /// Fires the selected shot item toward the cursor, spends one of it, sets the cooldown and
        /// plays the shot sound.
        /// </summary>
        public void AttackType()
        {
            ShotItem.ShotItemCategory ShotTyp = PlayerShotItem.SctShotItem[IntPlayerSelectShotItem].ShotItemCategoryTyp;
            // Shots leave from the centre of the body's content, not from Position, which is the
            // node's origin.
            Vector2 vecPos = GetBodyCollisionCenter();
            // fltMaeR is Atan2(stick X, stick Y) with the stick's Y growing downward, so the
            // direction in the world is (sin, -cos), the one Laser00 draws along for fltR.
            Vector2 vecMae = new Vector2(FMath.Sin(fltMaeR), -FMath.Cos(fltMaeR));
            string strOto;
            switch (ShotTyp)
            {
                case ShotItem.ShotItemCategory.Normal00:
                    new PlayerTama(false, vecPos, vecMae * 8.0f, PlayerTama.PlayerTamaCategory.Normal00, fltMaeR);
                    IntTamaWaitTaime = 6;
                    strOto = "Tama03.WAV";
                    break;
                case ShotItem.ShotItemCategory.Way3_00:
                    // A fan of three, 0.25 radian apart.
                    for (int intI = -1; intI <= 1; intI++)
                    {
                        // intI of -1, 0 and 1 give angles fltMaeR - 0.25, fltMaeR and fltMaeR +
                        // 0.25, each with speed 8.
                        float fltR = fltMaeR + intI * 0.25f;
                        new PlayerTama(false, vecPos, new Vector2(FMath.Sin(fltR), -FMath.Cos(fltR)) * 8.0f, PlayerTama.PlayerTamaCategory.Normal00, fltR);
                    }
                    IntTamaWaitTaime = 10;
                    strOto = "Tama04.WAV";
                    break;
                case ShotItem.ShotItemCategory.Homing00:
                    new PlayerTama(false, vecPos, vecMae * 4.0f, PlayerTama.PlayerTamaCategory.Homing00, fltMaeR);
                    IntTamaWaitTaime = 12;
                    strOto = "Tama06.WAV";
                    break;
                case ShotItem.ShotItemCategory.Laser00:
                    // The laser stays where it was fired: 20 segments of 16 for 10 ticks.
                    new PlayerTama(false, vecPos, new Vector2(0.0f, 0.0f), PlayerTama.PlayerTamaCategory.Laser00, fltMaeR, 10, 20);
                    IntTamaWaitTaime = 20;
                    strOto = "Tama07.WAV";
                    break;
                case ShotItem.ShotItemCategory.Cluster00:
                    new PlayerTama(false, vecPos, vecMae * 5.0f, PlayerTama.PlayerTamaCategory.Cluster00, fltMaeR);
                    IntTamaWaitTaime = 20;
                    strOto = "Tama04.WAV";
                    break;
                case ShotItem.ShotItemCategory.Thunder:
                    // Four bolts ahead, 64 apart and a little scattered, for 20 ticks.
                    for (int intI = 0; intI < 4; intI++)
                    {
                        // rnd.Next(-16, 17) yields -16 to 16 inclusive on each axis, and the bolts
                        // sit 64, 128, 192 and 256 units along the aim. Bolts 0 and 2 use
                        // Thunder00, and bolts 1 and 3 use Thunder01.
                        Vector2 vecThunder = vecPos + vecMae * (64.0f * (intI + 1)) + new Vector2(rnd.Next(-16, 17), rnd.Next(-16, 17));
                        new PlayerTama(false, vecThunder, new Vector2(0.0f, 0.0f), (intI % 2 == 0) ? PlayerTama.PlayerTamaCategory.Thunder00 : PlayerTama.PlayerTamaCategory.Thunder01, fltMaeR, 20);
                    }
                    IntTamaWaitTaime = 30;
                    strOto = "Tama07.WAV";
                    break;
                case ShotItem.ShotItemCategory.SLaser00:
                    // SLaser00 to SLaser09 in a line ahead, 32 apart, for 30 ticks.
                    for (int intI = 0; intI < 10; intI++)
                    {
                        // Adding intI to SLaser00 needs SLaser00 to SLaser09 to be consecutive
                        // values of PlayerTamaCategory.
                        new PlayerTama(false, vecPos + vecMae * (32.0f * (intI + 1)), new Vector2(0.0f, 0.0f), PlayerTama.PlayerTamaCategory.SLaser00 + intI, fltMaeR, 30);
                    }
                    IntTamaWaitTaime = 40;
                    strOto = "Tama07.WAV";
                    break;
                case ShotItem.ShotItemCategory.SHoming:
                    new PlayerTama(false, vecPos, vecMae * 5.0f, PlayerTama.PlayerTamaCategory.SHoming00, fltMaeR);
                    IntTamaWaitTaime = 30;
                    strOto = "Tama06.WAV";
                    break;
                // An unlisted category returns before ShotItemEnter and before setting the
                // cooldown or sound wait, so it fires nothing and costs nothing.
                default:
                    return;
            }
            PlayerShotItem.ShotItemEnter(ShotTyp, 1);
            // The sound wait is set to 5 after a play, so shots fired while it is above 0 make no
            // sound of their own.
            if (IntTamaOtoWsit <= 0)
            {
                Support.SoundSystem.Instance.Play(strOto);
                IntTamaOtoWsit = 5;
            }
        }
        /// <summary>
        /// Tests the body against enemies, their shots and the devices that hurt. The first hit
        /// found takes HP and starts the damage animation; while that plays no hit is tested.
        /// </summary>
        void Damage()
        {
            if (Anime.ISDamage(CurrentAnimation) && !AnimationTable[CurrentAnimation].IsDefault())
            {
                return;
            }
            Vector2 vecPos = GetBodyCollisionCenter();
            int intDamage = 0;
            // The || chain stops at the first test that returns true, so later classes are not
            // tested that frame and their side effects do not happen. For example,
            // Needle.NeedleHantei spawns an explosion only when it is reached and hits. Body
            // contact is tested before shots, so touching both costs 5, not 8.
            if (EnemyGhost.EnemyGhostHantei(fltAtariR, vecPos)
                || EnemyGhostRed.EnemyGhostRedHantei(fltAtariR, vecPos)
                || EnemyInosisi.EnemyInosisiHantei(fltAtariR, vecPos)
                || EnemyKarakuri00.EnemyKarakuri00Hantei(fltAtariR, vecPos)
                || EnemyDangan.EnemyDanganHantei(fltAtariR, vecPos)
                || EnemyKillerBee.EnemyKillerBeeHantei(fltAtariR, vecPos)
                || EnemyKillerTree.EnemyKillerTreeHantei(fltAtariR, vecPos)
                || EnemySpider.EnemySpiderHantei(fltAtariR, vecPos)
                || EnemySpiderRed.EnemySpiderRedHantei(fltAtariR, vecPos)
                || EnemyAmeba.EnemyAmebaHantei(fltAtariR, vecPos)
                || EnemyAmebaSmall.EnemyAmebaSmallHantei(fltAtariR, vecPos)
                || EnemyRobot.EnemyRobotHantei(fltAtariR, vecPos)
                || EnemyAlien.EnemyAlienHantei(fltAtariR, vecPos)
                || EnemyAlienRobot.EnemyAlienRobotHantei(fltAtariR, vecPos)
                || EnemyDragon.EnemyDragonHantei(fltAtariR, vecPos)
                || EnemyDragonRed.EnemyDragonRedHantei(fltAtariR, vecPos)
                || EnemyTower.EnemyTowerHantei(fltAtariR, vecPos))
            {
                intDamage = 5;
                // These sound waits are static fields of EffectBakuhatu, so hits close together
                // share one Hit00 sound every 10 counts of the wait.
                if (EffectBakuhatu.IntHit00OtoWait <= 0)
                {
                    Support.SoundSystem.Instance.Play("Hit00.WAV");
                    EffectBakuhatu.IntHit00OtoWait = 10;
                }
            }
            else if (EnemyTama00.EnemyTama00Hantei(fltAtariR, vecPos)
                || IronBall.IronBallHantei(fltAtariR, vecPos)
                || Needle.NeedleHantei(fltAtariR, vecPos))
            {
                intDamage = 3;
                if (EffectBakuhatu.IntHit01OtoWait <= 0)
                {
                    Support.SoundSystem.Instance.Play("Hit01.WAV");
                    EffectBakuhatu.IntHit01OtoWait = 10;
                }
            }
            if (intDamage > 0)
            {
                // HP is reduced by the full amount here, and no lower bound is applied in this
                // method.
                IntHP -= intDamage;
                // The damage animation replaces the current one, so the Anime.ISDamage check at
                // the top makes the following frames skip every test until that animation ends.
                SetAnimation(Anime.DamageAnime(CurrentAnimation));
            }
        }
    }
}
