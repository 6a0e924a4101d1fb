/*
 * Places interactive map objects and updates them each frame. MapDevicesAdd builds a device, puts
 * it at the front of the MapDevices list, schedules its Tick and adds it to the world. While the
 * device is visible, Tick first tests the player against transporters anywhere on the map. It then
 * handles only devices inside a window around the camera: a step pad changes the stage, and boxes
 * and locked obstacles rewrite their Map.pbytMap cell and remove themselves. Devices that remain
 * inside the window register a sprite with the shared map sprite batch.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    //マップデバイスクラス
    public partial class MapDevice : GameEntity
    {
        /// <summary>
        /// Each value cast to int indexes vecMapDeviceImg, so the order here must stay in step with
        /// that array's twelve entries.
        /// </summary>
        public enum MapDeviceCategory
        {
            None,           //０：なし
            Step,           //１：スッテプ
            Kage,           //２：影
            KeyKage,        //３：キー影
            Box,            //４：箱
            KeyBox,         //５：キー箱
            KageTate,       //６：Kage
            KeyKageTate,    //７：KeyKage
            Transporter,    //８：トランスポーター
            Kusa00,			//９：草00
            Kusa01,			//10：草01
            BlindKabe       //１１：辺位壁
        }

        //マップデバイスを追加する
        //index:配列次部の番号
        //aMapDeviceType:マップデバイスのタイプ
        //aPosition:マップデバイスの座標
        public static void MapDevicesAdd(int aIndex, MapDeviceCategory aMapDeviceType, bool aFlipU, Vector2 aPosition, int aintStepMapNo = 0)
        {
            MapDevice mapDevice = new MapDevice();
            mapDevice.index = aIndex;
            mapDevice.Scale = new Vector2(1);
            mapDevice.StopAllActions();
            mapDevice.UnscheduleAll();
            mapDevice.MapDeviceTyp = aMapDeviceType;
            mapDevice.FlipU = aFlipU;
            mapDevice.Position = aPosition;

            mapDevice.IntStepMapNo = aintStepMapNo;

            // AddFirst puts the newest device at the front of the list.
            MapDevices.AddFirst(mapDevice);
            // Scheduling Tick is what makes the device react and draw every frame.
            Scheduler.Instance.Schedule(mapDevice, mapDevice.Tick);
            Game.Instance.World.AddChild(mapDevice);
        }
        //マップデバイスとの距離
        public float MapDeviceKyori(Vector2 vecEntity)
        {
            Vector2 kyori = new Vector2(Position.X - vecEntity.X, Position.Y - vecEntity.Y);
            // Plain Euclidean distance: a device at (3,4) and an entity at (0,0) give 5.
            return (FMath.Sqrt(kyori.X * kyori.X + kyori.Y * kyori.Y));
        }
        /// <summary>
        /// Collision radius. Most checks below test the player against the point Position +
        /// (40,40), within 40 plus the player's fltDeviceAtariR.
        /// </summary>
        public float fltAtariR = 40;

        public MapDevice()
        {
        }

        /// <summary>
        /// Image cell per category, passed to SpriteBatchMap.Register through (int)MapDeviceTyp;
        /// None maps to (0,0).
        /// </summary>
        public static Vector2i[] vecMapDeviceImg = new Vector2i[] {
            new Vector2i{X = 0,Y = 0},
            new Vector2i{X = 0,Y = 7},
            new Vector2i{X = 1,Y = 7},
            new Vector2i{X = 2,Y = 7},
            new Vector2i{X = 3,Y = 7},
            new Vector2i{X = 4,Y = 7},
            new Vector2i{X = 5,Y = 7},
            new Vector2i{X = 6,Y = 7},
            new Vector2i{X = 7,Y = 7},
            new Vector2i{X = 0,Y = 4},
            new Vector2i{X = 1,Y = 4},
            new Vector2i{X = 3,Y = 5}};

        //マップデバイスの状態を更新をする
        public override void Tick(float dt)
        {
            // Invisible devices skip every check and all drawing but still reach base.Tick.
            if (Visible == true)
            {
                //==============================================================================
                if (MapDeviceTyp == MapDeviceCategory.Transporter)                  //テレポートとの判定
                {
                    // Transporters test a tighter zone than other devices: with a radius of 40 the
                    // point is Position + (32,32) and the limit is 24 + fltDeviceAtariR. This runs
                    // before the camera window check, so it happens even off screen.
                    if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR - 8, fltAtariR - 8)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR - 16)
                    {
                        // The player is moved only when FlgAllTransporter reports false.
                        // flgTransporterAtari is set after that in either case and cleared once
                        // the player leaves the zone.
                        if (FlgAllTransporter() == false)
                        {
                            // The destination comes from Transporter1banTikai for this position
                            // and index, raised 4 pixels.
                            Game.Instance.Player.Position = Transporter1banTikai(Position, index) + new Vector2(0, 4);
                            Support.SoundSystem.Instance.Play("PortA1_15255.WAV");
                        }
                        flgTransporterAtari = true;
                    }
                    else
                    {
                        flgTransporterAtari = false;
                    }
                }
                //==============================================================================
                Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
                // The window is lopsided. With the camera centre at (1000,800), X must lie in
                // (400,1500) and Y in (400,1100); devices outside it are neither tested nor drawn.
                if (camera.Center.X - 600 < Position.X && camera.Center.X + 500 > Position.X
                  && camera.Center.Y - 400 < Position.Y && camera.Center.Y + 300 > Position.Y)
                {
                    if (MapDeviceTyp == MapDeviceCategory.Step)
                    {
                        if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                        {
                            // Counts consecutive ticks of overlap with the pad.
                            IntStepAtariTime++;
                            // The player must stay on the pad for more than 20 ticks in a row,
                            // alive; leaving it resets the count below.
                            if (IntStepAtariTime > 20 && Game.Instance.Player.IntHP > 0)
                            {
                                Support.MusicSystem.Instance.StopAll();//停止
                                Support.SoundSystem.Instance.Play("StepA1_16261.WAV");
                                // The bonus uses the stage being left, before it is replaced:
                                // leaving stage 3 adds 150.
                                Game.Instance.Player.LngScore += Game.Instance.IntStage * 50;
                                Game.Instance.IntStage = IntStepMapNo;
                                // Raising FlgMapChange hands the stage switch on, and the return
                                // skips drawing and base.Tick for this frame.
                                Game.Instance.FlgMapChange = true;
                                return;
                            }
                        }
                        else
                        {
                            IntStepAtariTime = 0;
                        }
                    }
                    else if (MapDeviceTyp == MapDeviceCategory.Box)
                    {
                        if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                        {
                            // The map row is flipped. Position (128,192) with MapHeight 20 gives
                            // cell [2, 16], since the cast to int comes before the division by 64.
                            Map.pbytMap[(int)Position.X / 64, Map.MapHeight - 1 - (int)Position.Y / 64] = (byte)LevelBackChip.Road;//マップチップを変更
                            Die();
                            // The device is dropped from MapDevices after Die, and the return
                            // stops it from registering a sprite.
                            MapDevices.Remove(this);
                            return;
                        }
                    }
                    else if (MapDeviceTyp == MapDeviceCategory.KeyBox)
                    {
                        if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                        {
                            // Without Key01 the box stays in place and is still drawn below.
                            if (Game.Instance.Player.PlayerItem.IsHave(Item.ItemCategory.Key01))//持ってる？
                            {
                                Map.pbytMap[(int)Position.X / 64, Map.MapHeight - 1 - (int)Position.Y / 64] = (byte)LevelBackChip.Road;//マップチップを変更
                                // Key01 is spent only when the box actually opens.
                                Game.Instance.Player.PlayerItem.Key01Enter();
                                Die();
                                MapDevices.Remove(this);
                                return;
                            }
                        }
                    }
                    else if (MapDeviceTyp == MapDeviceCategory.KeyKage)
                    {
                        if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                        {
                            if (Game.Instance.Player.PlayerItem.IsHave(Item.ItemCategory.Key00))//持ってる
                            {
                                // KeyKage spends Key00 and turns its cell into road.
                                Game.Instance.Player.PlayerItem.Key00Enter();
                                Map.pbytMap[(int)Position.X / 64, Map.MapHeight - 1 - (int)Position.Y / 64] = (byte)LevelBackChip.Road;//マップチップを変更
                                Die();
                                MapDevices.Remove(this);
                                return;
                            }
                        }
                    }
                    else if (MapDeviceTyp == MapDeviceCategory.KeyKageTate)
                    {
                        if (Game.Instance.Player.PlayerKyori(Position + new Vector2(fltAtariR, fltAtariR)) < fltAtariR + Game.Instance.Player.fltDeviceAtariR)
                        {
                            if (Game.Instance.Player.PlayerItem.IsHave(Item.ItemCategory.Key00))//持ってる
                            {
                                Game.Instance.Player.PlayerItem.Key00Enter();
                                // Unlike KeyKage, this writes a Videapace chip instead of Road.
                                Map.pbytMap[(int)Position.X / 64, Map.MapHeight - 1 - (int)Position.Y / 64] = (byte)LevelBackChip.Videapace;//マップチップを変更
                                Die();
                                MapDevices.Remove(this);
                                return;
                            }
                        }
                    }


                    // Step pads waiting for the count, unopened boxes, and the Kage, KageTate,
                    // Transporter, Kusa and BlindKabe types reach here and are only drawn.
                    Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position, vecMapDeviceImg[(int)MapDeviceTyp], FlipU);
                }
            }
            // Reached by every device that did not return above, visible or not.
            base.Tick(dt);
        }
    }
}
