/*
 * Keeps one static list of map devices and answers queries over it: the position of the nearest
 * other transporter, and whether any transporter has its hit flag set. MapDevicesInit must run
 * before either query, because both loop over the list without checking it for null. A reset calls
 * Die on each device before emptying and replacing the list.
 */
namespace TowerAndShooting2
{
    using Sce.PlayStation.Core;
    using System.Collections.Generic;

    public partial class MapDevice : GameEntity
    {
        public MapDeviceCategory MapDeviceTyp;

        //ホントはオブジェクト指向らしくFlipUは継承をするべきだが面倒だから入れておく
        public bool FlipU = false;

        public int index = 0;

        // 時間
        public int IntStepAtariTime = 0;

        public bool flgTransporterAtari = false;

        //マップ番号
        public int IntStepMapNo = 0;


        /// <summary>
        /// Shared by every instance, and null until MapDevicesInit first runs.
        /// </summary>
        public static LinkedList<MapDevice> MapDevices { get; set; }

        //ワープ先
        public static Vector2 Transporter1banTikai(Vector2 vecPos, int aintJibunIndex)
        {
            // This starting bound sets a cutoff: a transporter at this distance or farther is
            // never picked. If nothing qualifies, the method returns (0,0). For example, with
            // distances 500 and 300 it returns the position of the one at 300.
            float fltMaxKyori = 80000;
            Vector2 vecMaxPos = new Vector2(0, 0);

            foreach (MapDevice objMapDevice in MapDevices)
            {
                //自分のindex以外
                if (aintJibunIndex != objMapDevice.index)
                {
                    if (objMapDevice.MapDeviceTyp == MapDeviceCategory.Transporter)
                    {
                        float fltTikai = objMapDevice.MapDeviceKyori(vecPos);
                        // With strict less-than, the first transporter found wins a tie.
                        if (fltTikai < fltMaxKyori)
                        {
                            fltMaxKyori = fltTikai;
                            vecMaxPos = objMapDevice.Position;
                        }
                    }
                }
            }

            return vecMaxPos;
        }
        

        public static bool FlgAllTransporter()
        {

            // Returns at the first flagged transporter. An empty list gives false.
            foreach (MapDevice objMapDevice in MapDevices)
            {
                if (objMapDevice.MapDeviceTyp == MapDeviceCategory.Transporter)
                {
                    if (objMapDevice.flgTransporterAtari == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void MapDevicesInit()
        {
            if (MapDevices == null)
            {
                MapDevices = new LinkedList<MapDevice>();
            }
            else
            {
                // モンスターの子機が含まれる
                foreach (MapDevice objMapDevice in MapDevices)
                {
                    objMapDevice.Die();
                }

                //リストを空にする
                int intCount = MapDevices.Count;
                for (int i = 0; i < intCount; i++)
                {
                    MapDevices.RemoveFirst();
                }

                MapDevices.Clear();

                // The old list object is emptied and then dropped, so any other reference to it
                // sees an empty list.
                MapDevices = new LinkedList<MapDevice>();
            }
        }
    }
}
