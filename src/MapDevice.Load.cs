/*
 * Builds the live objects of one map from a text layout. MapDevicesLoad gets rows of two-character
 * codes from MapDeviceData for a map number and variant, walks them cell by cell, and turns each
 * code into an enemy, generator, switch, needle, iron ball, breakable wall, item or map device, or
 * moves the player. The text's row and column become world positions in 64-unit cells, with row
 * order flipped against Map.MapHeight. A separate counter for each family hands out slot indices
 * 0, 1, 2, ... to the matching Add method, in scan order from the first row to the last and left
 * to right. Codes for boxes, cages and breakable walls also write Kabe into Map.pbytMap, so that
 * terrain array must already exist for this map when the method runs.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core;

namespace TowerAndShooting2
{
    public partial class MapDevice : GameEntity
    {
        /// <summary>
        /// Both arguments go straight to MapDeviceData.strMapDeviceData, which supplies the layout
        /// rows. Nothing is returned: every result is a side effect on Map.pbytMap, on
        /// Game.Instance.Player, or on whatever the Add methods and the constructors called here
        /// register. The counters restart at zero on each call, so a second call for the same map
        /// passes the same slot indices to the Add methods again. What that does depends on how
        /// those methods treat a slot that is already filled.
        /// </summary>
        public static void MapDevicesLoad(int aintMapNo, int aintMapDeviceRnd)
        {
            // x is a character offset into the current row and always advances by 2, so the cell
            // column is x / 2. y is the row index in the data array.
            int x;
            int y;
            // World coordinates of the current cell's origin, both multiples of 64. Every object
            // placed for the cell is positioned from these, sometimes with +32 or +4 offsets.
            int x_mapPoint;
            int y_mapPoint;

            // Each counter is the next free slot index for one family of Add calls. intStep is
            // shared by every MapDevicesAdd category (Step, KeyBox, Box, Kage, KeyKage,
            // Transporter, Kusa00, Kusa01, BlindKabe), so those devices are numbered together in
            // one sequence.
            int intStep;
            int intEnemyGenerator;
            int intSwitch;
            // Counts KowareKabe slots only. Switch codes mixed in with the W wall codes use
            // intSwitch instead.
            int intKowareKabe;
            int intNeedle;
            // An iron ball code can use one slot or two, so this count may exceed the number of B
            // codes read.
            int intIronBall;

            // One string per map row. Index 0 gets the highest world y after the flip below, so
            // the array reads top of the map first when drawn with y upward.
            string[] strRows = new MapDeviceData().strMapDeviceData(aintMapNo, aintMapDeviceRnd);

            // Starting every counter at 0 makes slot numbering depend only on where codes sit in
            // the layout, not on any earlier load.
            intStep = 0;
            intEnemyGenerator = 0;
            intSwitch = 0;
            intKowareKabe = 0;
            intNeedle = 0;
            intIronBall = 0;

            // Rows are processed in array order, so any slot index reflects the row a code sits in
            // first, then its column.
            for (y = 0; y < strRows.Length; y++)
            {
                // Flips the data row into world y. For example, if Map.MapHeight were 20, row y =
                // 0 gives (20 - 0 - 1) * 64 = 1216 and row y = 19 gives 0. The terrain writes
                // further down still use the unflipped y.
                y_mapPoint = (Map.MapHeight - y - 1) * 64;
                // Each row is read as two-character codes until the first "Qx" pair found at an
                // even offset; that pair ends the row and nothing after it is read. The Substring
                // test is evaluated before the length test, so each row needs that marker at an
                // even position.
                for (x = 0; strRows[y].Substring(x, 2) != "Qx" && x < strRows[y].Length; x += 2)
                {
                    // Converts the character offset to a cell column and then to world x. For
                    // example, x = 6 gives column 3 and x_mapPoint = 192.
                    x_mapPoint = (x / 2) * 64;

                    // String switch matching is exact and case-sensitive, so "Ea" and "EA" are
                    // different codes, and unknown pairs fall through to the single-character
                    // default below.
                    switch (strRows[y].Substring(x, 2))
                    {
                        case "Qx":
                            break;
                        // These codes place nothing and touch no counter. "00" must stay listed
                        // because otherwise the default branch would see a leading "0" and create
                        // a Step device. The L codes would be ignored by the default branch
                        // anyway, since "L" is not one of its cases.
                        case "L0":
                            break;
                        case "00":
                            break;
                        case "LC":
                        case "L1":
                        case "L2":
                        case "L3":
                        case "L9":
                            break;
                        // The E codes create enemies directly. Ghost-style enemies (E0-E2, Eb-Ef,
                        // Em, En, Eq) sit at the cell origin with y + 4; the rest are placed 32
                        // units into the cell on both axes, most also with + 4 on y.
                        case "E0":
                            // The new instance is not stored anywhere in this method. Anything
                            // that keeps the enemy in play has to happen inside its constructor.
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, false, EnemyGhost.AICategory.None);
                            break;
                        case "E1":
                            new EnemyGhostRed(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, false);
                            break;
                        case "E2":
                            new EnemyDeath(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0);
                            break;
                        case "E3":
                            // E3 and E5 use the +32 centre offset without the extra 4 on y, unlike
                            // E4 and E6-E9.
                            new EnemyInosisi(new Vector2(x_mapPoint + 32, (y_mapPoint + 32)), 99);
                            break;
                        case "E4":
                            new EnemyKarakuri00(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99, EnemyKarakuri00.AICategory.None);
                            break;
                        case "E5":
                            new EnemyDangan(new Vector2(x_mapPoint + 32, (y_mapPoint + 32)), 99, 0);
                            break;
                        case "E6":
                            new EnemyKillerBee(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "E7":
                            new EnemyKillerTree(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "E8":
                            // E8 and E9 differ only in AICategory, MovYp against MovYm. Both pass
                            // 1800 as the third argument.
                            new EnemyTower(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99, 1800, EnemyTower.AICategory.MovYp);
                            break;
                        case "E9":
                            new EnemyTower(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99, 1800, EnemyTower.AICategory.MovYm);
                            break;
                        case "Ea":
                            // Ea is a switch even though it sits among the enemy codes. It draws
                            // from intSwitch, the same counter as the Ie, S and Wa-Wm codes, so
                            // switch slots follow scan order across all those letters.
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchGhost00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "Eb":
                            // Eb matches E0 except for the third argument, 450 instead of 0. Ec
                            // (600) and Ed (900) relate to E1 and E2 the same way, and Eq uses
                            // 1350 for the ghost.
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 450, false, EnemyGhost.AICategory.None);
                            break;
                        case "Ec":
                            new EnemyGhostRed(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 600, false);
                            break;
                        case "Ed":
                            new EnemyDeath(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 900);
                            break;
                        case "Ee":
                            // Ee and Ef repeat E0 and E1 with the boolean argument set to true.
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, true, EnemyGhost.AICategory.None);
                            break;
                        case "Ef":
                            new EnemyGhostRed(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, true);
                            break;
                        case "Eg":
                            // Eg and Eh use the same Karakuri class as E4 but choose the Tama2 and
                            // Tama5 AI categories, and are placed without the extra 4 on y.
                            new EnemyKarakuri00(new Vector2(x_mapPoint + 32, (y_mapPoint + 32)), 99, EnemyKarakuri00.AICategory.Tama2);
                            break;
                        case "Eh":
                            new EnemyKarakuri00(new Vector2(x_mapPoint + 32, (y_mapPoint + 32)), 99, EnemyKarakuri00.AICategory.Tama5);
                            break;
                        case "Ei":
                            new EnemySpider(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "Ej":
                            new EnemySpiderRed(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "Ek":
                            new EnemyAmeba(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "El":
                            new EnemyAmebaSmall(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99, EnemyAmebaSmall.AICategory.None);
                            break;
                        case "Em":
                            // Em and En are plain E0 ghosts with the MovR and MovL AI categories.
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, false, EnemyGhost.AICategory.MovR);
                            break;
                        case "En":
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0, false, EnemyGhost.AICategory.MovL);
                            break;
                        case "Eo":
                            new EnemyRobot(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "Ep":
                            new EnemyAlien(new Vector2(x_mapPoint + 32, (y_mapPoint + 32 + 4)), 99);
                            break;
                        case "Eq":
                            new EnemyGhost(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 1350, false, EnemyGhost.AICategory.None);
                            break;
                        // The G codes place the larger enemies at the cell origin with y + 4.
                        // Dragon appears with third argument 0, 1500 or 2100 (G0, G1, G5),
                        // AlienRobot with the same three values (G2, G3, G6), and DragonRed only
                        // with 0 (G4).
                        case "G0":
                            new EnemyDragon(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0);
                            break;
                        case "G1":
                            new EnemyDragon(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 1500);
                            break;
                        case "G2":
                            new EnemyAlienRobot(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0);
                            break;
                        case "G3":
                            new EnemyAlienRobot(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 1500);
                            break;
                        case "G4":
                            new EnemyDragonRed(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 0);
                            break;
                        case "G5":
                            new EnemyDragon(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 2100);
                            break;
                        case "G6":
                            new EnemyAlienRobot(new Vector2(x_mapPoint, (y_mapPoint + 4)), 99, 2100);
                            break;
                        // G7, G8 and G9 are accepted but create nothing and consume no slot.
                        case "G7":
                            break;
                        case "G8":
                            break;
                        case "G9":
                            break;
                        // Generator codes pass intEnemyGenerator as the slot and then advance it.
                        // A row reading "J0J3", for example, fills slots 0 and 1 with Generator00
                        // and Generator01. The letter-to-category mapping is not in numeric order:
                        // J1 gives Generator04, J9 Generator02 and Ja Generator03.
                        case "J0":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator00, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J1":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator04, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        // J2 creates no generator and, unlike its neighbours, does not advance the
                        // counter, so the next generator code reuses the same slot number.
                        case "J2":
                            break;
                        case "J3":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator01, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        // J4 to J8 map in order to Generator08 through Generator12.
                        case "J4":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator08, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J5":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator09, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J6":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator10, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J7":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator11, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J8":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator12, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "J9":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator02, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "Ja":
                            EnemyGenerator.EnemyGeneratorsAdd(intEnemyGenerator, EnemyGenerator.EnemyGeneratorCategory.Generator03, false, new Vector2(x_mapPoint, y_mapPoint));
                            intEnemyGenerator += 1;
                            break;
                        case "I0":
                            new DropItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), Item.ItemCategory.Key00, false);
                            break;
                        case "I1":
                            new DropItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), Item.ItemCategory.Key01, false);
                            break;
                        case "I2":
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 4 + 32), Item.ItemCategory.LifeRecovery00, false);
                            break;
                        case "I3":
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 4 + 32), Item.ItemCategory.LifeRecovery01, false);
                            break;
                        case "I4":
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 4 + 32), Item.ItemCategory.Bomb00, false);
                            break;
                        case "I5":
                            // Shot items use DropShotItem and ShotItemCategory rather than
                            // DropItem. I5, I6, I7 and I9 use the origin + 4 placement, while I8
                            // is centred like the recovery items.
                            new DropShotItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), ShotItem.ShotItemCategory.Normal00, false);
                            break;
                        case "I6":
                            new DropShotItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), ShotItem.ShotItemCategory.Way3_00, false);
                            break;
                        case "I7":
                            new DropShotItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), ShotItem.ShotItemCategory.Homing00, false);
                            break;
                        case "I8":
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 4 + 32), ShotItem.ShotItemCategory.Laser00, false);
                            break;
                        case "I9":
                            new DropShotItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), ShotItem.ShotItemCategory.Cluster00, false);
                            break;
                        case "Ia":
                            // Ia through Id, and If below, are centred at +32 on both axes without
                            // the extra 4 on y.
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery02, false);
                            break;
                        case "Ib":
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Thunder, false);
                            break;
                        case "Ic":
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SLaser00, false);
                            break;
                        case "Id":
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SHoming, false);
                            break;
                        case "Ie":
                            // Ie creates a switch rather than an item and takes the next intSwitch
                            // slot.
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchLife00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "If":
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.Medal00, false);
                            break;
                        // S0 to S5 create InSwitchKoware00 switches whose fifth argument runs 0 to
                        // 5 in step with the code digit. For example, S3 passes 3.
                        case "S0":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "S1":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 1, false);
                            intSwitch += 1;
                            break;
                        case "S2":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 2, false);
                            intSwitch += 1;
                            break;
                        case "S3":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 3, false);
                            intSwitch += 1;
                            break;
                        case "S4":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 4, false);
                            intSwitch += 1;
                            break;
                        case "S5":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKoware00, false, new Vector2(x_mapPoint, y_mapPoint), 5, false);
                            intSwitch += 1;
                            break;
                        // S6 to Sb repeat the same 0 to 5 sequence for the InSwitchKowareFumi00
                        // category, so S6 pairs with S0's value, S7 with S1's, and so on.
                        case "S6":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "S7":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 1, false);
                            intSwitch += 1;
                            break;
                        case "S8":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 2, false);
                            intSwitch += 1;
                            break;
                        case "S9":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 3, false);
                            intSwitch += 1;
                            break;
                        case "Sa":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 4, false);
                            intSwitch += 1;
                            break;
                        case "Sb":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.InSwitchKowareFumi00, false, new Vector2(x_mapPoint, y_mapPoint), 5, false);
                            intSwitch += 1;
                            break;
                        // N codes add needles through NeedlessAdd, using intNeedle as the slot. N0
                        // is the only one that passes 10 and leaves the sixth argument at 0.
                        case "N0":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, 0), 10, 0, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N1":
                            // N1 and N2 pass the same numbers and differ only in the starting
                            // state, OnNeedle against OffNeedle.
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, 0), 180, 180, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N2":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OffNeedle, new Vector2(0, 0), 180, 180, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        // N3 to Na carry a vector of length 3 along one axis: N3 and N4 are -x and
                        // +x, N7 and N8 are -y and +y. N5, N6, N9 and Na repeat those directions
                        // but move the second 64 from the sixth argument to the seventh.
                        case "N3":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(-3, 0), 64, 64, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N4":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(3, 0), 64, 64, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N5":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(-3, 0), 64, 0, 64, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N6":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(3, 0), 64, 0, 64, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N7":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, -3), 64, 64, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N8":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, 3), 64, 64, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "N9":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, -3), 64, 0, 64, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Na":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedle, new Vector2(0, 3), 64, 0, 64, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        // Nb and Nc mirror N1 and N2 with the Speed states and 120 in place of
                        // 180.
                        case "Nb":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(0, 0), 120, 120, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Nc":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OffNeedleSpeed, new Vector2(0, 0), 120, 120, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        // Nd to Nk follow the same direction and argument layout as N3 to Na,
                        // using a vector of length 6, the value 32 in place of 64, and the
                        // OnNeedleSpeed state.
                        case "Nd":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(-6, 0), 32, 32, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Ne":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(6, 0), 32, 32, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Nf":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(-6, 0), 32, 0, 32, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Ng":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(6, 0), 32, 0, 32, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Nh":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(0, -6), 32, 32, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Ni":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(0, 6), 32, 32, 0, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Nj":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(0, -6), 32, 0, 32, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        case "Nk":
                            Needle.NeedlessAdd(intNeedle, false, new Vector2(x_mapPoint, y_mapPoint), Needle.NeedleState.OnNeedleSpeed, new Vector2(0, 6), 32, 0, 32, 0, 0, 0);
                            intNeedle += 1;
                            break;
                        // Nl to No are accepted codes that create nothing and leave intNeedle
                        // unchanged.
                        case "Nl":
                            break;
                        case "Nm":
                            break;
                        case "Nn":
                            break;
                        case "No":
                            break;
                        // B codes add iron balls with intIronBall as the slot. The last argument
                        // is either 0.0 or Math.PI cast to float; B0 to B5 all pass 0.0 and differ
                        // only in category.
                        case "B0":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall00, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B1":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe00, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B2":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall01, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B3":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe01, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B4":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallSpeed00, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B5":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallSpeedRe00, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B6":
                            // B6 and B7 repeat the B2 and B3 categories with Math.PI instead of
                            // 0.0.
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall01, false, new Vector2(x_mapPoint, y_mapPoint), (float)Math.PI);
                            intIronBall += 1;
                            break;
                        case "B7":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe01, false, new Vector2(x_mapPoint, y_mapPoint), (float)Math.PI);
                            intIronBall += 1;
                            break;
                        // B8, B9 and Ba each add two balls at the same cell, the first with
                        // Math.PI and the second with 0.0, and take two consecutive slots. If B0
                        // came first and then B8, the slots used would be 0, 1 and 2.
                        case "B8":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall01, false, new Vector2(x_mapPoint, y_mapPoint), (float)Math.PI);
                            intIronBall += 1;
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall01, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        case "B9":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe01, false, new Vector2(x_mapPoint, y_mapPoint), (float)Math.PI);
                            intIronBall += 1;
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe01, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        // Ba mixes categories: the Math.PI ball is IronBall01 and the 0.0 ball is
                        // IronBallRe01.
                        case "Ba":
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBall01, false, new Vector2(x_mapPoint, y_mapPoint), (float)Math.PI);
                            intIronBall += 1;
                            IronBall.IronBallsAdd(intIronBall, IronBall.IronBallCategory.IronBallRe01, false, new Vector2(x_mapPoint, y_mapPoint), 0.0);
                            intIronBall += 1;
                            break;
                        // The T codes place a key box and mark the cell as Kabe in the terrain so it
                        // blocks like solid ground. The map is indexed by column x / 2 and by the
                        // data row y, not by the flipped world row. The item is created at the
                        // same time, centred in the box.
                        case "T0":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            // The terrain index is [column, data row], the reverse order of the
                            // world vector. For x = 6 and y = 2 this writes pbytMap[3, 2].
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.Key00, false);
                            break;
                        // T1 is the only T code that creates a key box with nothing inside it.
                        case "T1":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            break;
                        case "T2":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery00, false);
                            break;
                        case "T3":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery01, false);
                            break;
                        case "T4":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.Bomb00, false);
                            break;
                        case "T5":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Normal00, false);
                            break;
                        case "T6":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Way3_00, false);
                            break;
                        case "T7":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Homing00, false);
                            break;
                        case "T8":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Laser00, false);
                            break;
                        case "T9":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Cluster00, false);
                            break;
                        case "Ta":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery02, false);
                            break;
                        case "Tb":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Thunder, false);
                            break;
                        case "Tc":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SLaser00, false);
                            break;
                        case "Td":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SHoming, false);
                            break;
                        // The U codes mirror the T codes one for one, but create
                        // MapDeviceCategory.Box instead of KeyBox. Each still marks the cell as
                        // Kabe and takes an intStep slot.
                        case "U0":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.Key00, false);
                            break;
                        case "U1":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            // U1 drops Key01 at the cell origin with y + 4, not centred like the
                            // other box contents, and its key differs from U0's Key00.
                            new DropItem(new Vector2(x_mapPoint, (y_mapPoint + 4)), Item.ItemCategory.Key01, false);
                            break;
                        case "U2":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery00, false);
                            break;
                        case "U3":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery01, false);
                            break;
                        case "U4":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.Bomb00, false);
                            break;
                        case "U5":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Normal00, false);
                            break;
                        case "U6":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Way3_00, false);
                            break;
                        case "U7":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Homing00, false);
                            break;
                        case "U8":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Laser00, false);
                            break;
                        case "U9":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Cluster00, false);
                            break;
                        case "Ua":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), Item.ItemCategory.LifeRecovery02, false);
                            break;
                        case "Ub":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.Thunder, false);
                            break;
                        case "Uc":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SLaser00, false);
                            break;
                        case "Ud":
                            MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            new DropShotItem(new Vector2(x_mapPoint + 32, y_mapPoint + 32), ShotItem.ShotItemCategory.SHoming, false);
                            break;
                        // Breakable walls also mark the cell as Kabe, so they are solid in the
                        // terrain as well as drawn.
                        case "W0":
                            // W0 and W1 pass 0 as the last argument, while the Jigen variants
                            // below pass a value written as n * 60. The Ue categories always sit
                            // on the odd-numbered or second code of each pair.
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.KowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W1":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.KowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W2":
                            // 12 * 60 evaluates to 720. W4/W5 give 1800, W6/W7 2700, W8/W9 3600.
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 12 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W3":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 12 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W4":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 30 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W5":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 30 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W6":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 45 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W7":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 45 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W8":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 60 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "W9":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 60 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        // Wa to Wm are switches, not walls: they take intSwitch slots and leave
                        // the terrain unchanged. They alternate OutSwitch00 and OutSwitchUe00 with
                        // the fifth argument going 0, 0, 1, 1 up to 5, 5. The sequence skips Wl,
                        // which is a wall code below.
                        case "Wa":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "Wb":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 0, false);
                            intSwitch += 1;
                            break;
                        case "Wc":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 1, false);
                            intSwitch += 1;
                            break;
                        case "Wd":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 1, false);
                            intSwitch += 1;
                            break;
                        case "We":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 2, false);
                            intSwitch += 1;
                            break;
                        case "Wf":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 2, false);
                            intSwitch += 1;
                            break;
                        case "Wg":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 3, false);
                            intSwitch += 1;
                            break;
                        case "Wh":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 3, false);
                            intSwitch += 1;
                            break;
                        case "Wi":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 4, false);
                            intSwitch += 1;
                            break;
                        case "Wj":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 4, false);
                            intSwitch += 1;
                            break;
                        case "Wk":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitch00, false, new Vector2(x_mapPoint, y_mapPoint), 5, false);
                            intSwitch += 1;
                            break;
                        case "Wm":
                            Switch.SwitchAdd(intSwitch, Switch.SwitchCategory.OutSwitchUe00, false, new Vector2(x_mapPoint, y_mapPoint), 5, false);
                            intSwitch += 1;
                            break;
                        case "Wn":
                            // Wn and Wl pass 75 * 60 = 4500; Wo uses 8 * 60 = 480 and exists only
                            // for the Ue category.
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabe00, false, new Vector2(x_mapPoint, y_mapPoint), 75 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "Wl":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 75 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        case "Wo":
                            KowareKabe.KowareKabesAdd(intKowareKabe, KowareKabe.KowarekabeCategory.JigenKowareKabeUe00, false, new Vector2(x_mapPoint, y_mapPoint), 8 * 60);
                            intKowareKabe += 1;
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            break;
                        // F0 and F1 add Kage and KeyKage devices from the shared intStep sequence
                        // and mark the cell solid, the same way boxes do.
                        case "F0":
                            MapDevicesAdd(intStep, MapDeviceCategory.Kage, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            break;
                        case "F1":
                            MapDevicesAdd(intStep, MapDeviceCategory.KeyKage, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                            intStep += 1;
                            break;
                        // F2 to F9 are accepted and create nothing.
                        case "F2":
                            break;
                        case "F3":
                            break;
                        case "F4":
                            break;
                        case "F5":
                            break;
                        case "F6":
                            break;
                        case "F7":
                            break;
                        case "F8":
                            break;
                        case "F9":
                            break;
                        // X0 to X3 add devices from the intStep sequence but leave Map.pbytMap
                        // unchanged, so the terrain itself does not block these cells.
                        case "X0":
                            MapDevicesAdd(intStep, MapDeviceCategory.Transporter, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intStep += 1;
                            break;
                        case "X1":
                            MapDevicesAdd(intStep, MapDeviceCategory.Kusa00, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intStep += 1;
                            break;
                        case "X2":
                            MapDevicesAdd(intStep, MapDeviceCategory.Kusa01, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intStep += 1;
                            break;
                        case "X3":
                            MapDevicesAdd(intStep, MapDeviceCategory.BlindKabe, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                            intStep += 1;
                            break;
                        // X4 to X9 are accepted no-ops.
                        case "X4":
                            break;
                        case "X5":
                            break;
                        case "X6":
                            break;
                        case "X7":
                            break;
                        case "X8":
                            break;
                        case "X9":
                            break;
                        case "@@":
//主人公君(player)出現位置
                            Game.Instance.Player.Position = new Vector2(x_mapPoint, (y_mapPoint + 4));
                            break;
                        // Reached for any pair not listed above. Only the first character is then
                        // inspected, so unknown pairs whose first character is not 0, 1, 2, 3, 9,
                        // T or U are skipped silently.
                        default:
                            switch (strRows[y].Substring(x, 1))
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                case "9":
                                    // The whole pair is parsed as the Step value, so "12" gives 12
                                    // and "05" gives 5. The second character must be a digit, or
                                    // int.Parse throws FormatException. "00" never gets here
                                    // because it is matched above.
                                    MapDevicesAdd(intStep, MapDeviceCategory.Step, false, new Vector2(x_mapPoint, y_mapPoint), int.Parse(strRows[y].Substring(x, 2)));
                                    intStep += 1;
                                    break;
                                // Catches T pairs not listed above, such as "Te". These still
                                // create a solid key box, but with no item inside.
                                case "T":
                                    MapDevicesAdd(intStep, MapDeviceCategory.KeyBox, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                                    Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                                    intStep += 1;
                                    break;
                                // The same fallback for U pairs: an empty Box that marks the cell
                                // solid and takes the next intStep slot.
                                case "U":
                                    MapDevicesAdd(intStep, MapDeviceCategory.Box, false, new Vector2(x_mapPoint, y_mapPoint), 0);
                                    Map.pbytMap[x / 2, y] = (byte)LevelBackChip.Kabe;
                                    intStep += 1;
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }
}
