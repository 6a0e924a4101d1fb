/*
 * Keeps the game's persistent data in static fields and moves it between the running game, the
 * ranking and three binary files. AllSave, CustomizeSave and ScoreSave each copy live values into
 * these fields and then write one file. ALLLoad reads all three files back, raises the ranking's
 * high score if the saved one is larger, and pushes customize values and the score table to their
 * owners. ContinueSave and ContinueLoad copy play state between the player and in-memory buffers
 * only. SaveInit must run before those two, since it creates the buffers.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.IO;

namespace TowerAndShooting2
{
	public class Save
	{
		/// <summary>
		/// Medal count taken from the player's items by AllSave; it is the first of the game file's
		/// nine bytes, followed by the eight-byte high score.
		/// </summary>
		static public byte BytMedal00 = 0;
		static public   long LngHiScore = 0;

		//スコア
		static public long[] LngScores = new long[5];
		/// <summary>
		/// Five-entry score table mirrored from ScoreRanking in rank order; ScoreSave needs every
		/// name to have at least five characters and stores only the first five.
		/// </summary>
		static public string[] strNames = new string[5];

		//セーブファイル名
		const string SAVE_FILE = "/Documents/GameData.dat";
		/// <summary>
		/// Layout: the bomb pair as two single bytes, then four-byte ints in pairs for HP, 3-way,
		/// homing, laser and cluster, each pair Max first, 42 bytes in all, read back by ALLLoad in
		/// the same order.
		/// </summary>
		const string SAVE_CUSTOMIZE_FILE = "/Documents/CutoMizeData.dat";
		/// <summary>
		/// Five records of an eight-byte score followed by five one-byte name characters, 65 bytes
		/// in all.
		/// </summary>
		const string SAVE_SCORE_FILE = "/Documents/ScoreData.dat";

		public Save ()
		{
		}

		/// <summary>
		/// The buffers are created with eight slots only when null, so repeat calls keep their
		/// contents. The local table is reset to 10000, 7800, 5600, 3400, 1200, all named AAAAA,
		/// while ScoreRanking's arrays are left untouched.
		/// </summary>
		static public void SaveInit()
		{
			if(ContinuePlayerItem == null){
				ContinuePlayerItem = new Item(8);
			}
			if(ContinuePlayerShotItem == null){
				ContinuePlayerShotItem = new ShotItem(8);
			}
			for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
				LngScores[intScorec]=10000 - intScorec * 2200;
				strNames[intScorec]="AAAAA";
			}
		}

		/// <summary>
		/// Writes the medal count and the ranking's current high score as nine bytes from the start
		/// of the game file.
		/// </summary>
		static public void AllSave()
		{
			//データ入力
			BytMedal00 = Game.Instance.Player.PlayerItem.HaveCount(Item.ItemCategory.Medal00);
			LngHiScore = ScoreRanking.LngHighScore;
			
			//ストリームの作成
			using (FileStream fs = File.Open(SAVE_FILE, FileMode.OpenOrCreate)) {
				byte[] data = new byte[1];
				byte[] data2 = new byte[8];
				//保存
				data = BitConverter.GetBytes((short)BytMedal00);
				// GetBytes on a short yields two bytes and only the first is written; on a
				// little-endian platform that byte holds the whole medal count, matching the
				// single byte ALLLoad reads.
				fs.Write(data, 0, 1);
				data2 = BitConverter.GetBytes(LngHiScore);
				fs.Write(data2, 0, 8);
				//close
				fs.Close();
			}
		}

		/// <summary>
		/// Copies the ranking's scores and names into this class first, then writes them as five
		/// 13-byte records. Each name character is cast to byte, keeping only its low eight bits.
		/// </summary>
		static public void ScoreSave()
		{
			//スコアの保存
			for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
				LngScores[intScorec]=  ScoreRanking.LngScores[intScorec];
				strNames[intScorec] = ScoreRanking.strNames[intScorec];
			}
			//ストリームの作成
			using (FileStream fs = File.Open(SAVE_SCORE_FILE, FileMode.OpenOrCreate)) {
				for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
					byte[] data3 = new byte[8];
					byte[] data4 = new byte[5];
					char[] chrCutouName = new char[5];
					data3 = BitConverter.GetBytes(LngScores[intScorec]);
					fs.Write(data3, 0, 8);
					chrCutouName = strNames[intScorec].ToCharArray();
					data4[0] = (byte)chrCutouName[0];
					data4[1] = (byte)chrCutouName[1];
					data4[2] = (byte)chrCutouName[2];
					data4[3] = (byte)chrCutouName[3];
					data4[4] = (byte)chrCutouName[4];
					fs.Write(data4, 0, 5);
				}
			}
		}
		/// <summary>
		/// Copies the twelve customize values, six Max and six current, from the game's Customize
		/// object into the static fields, then writes them in the layout ALLLoad expects.
		/// </summary>
		static public void CustomizeSave()
		{
			BytCustomizeBombCountUpMax= Game.Instance.ObjCustomize.BytBombCountUpMax;
			IntCustomizeHPUpMax = Game.Instance.ObjCustomize.IntHPUpMax;
			IntCustomize3Way00CountUpMax = Game.Instance.ObjCustomize.Int3Way00CountUpMax;
			IntCustomizeHoming00CountUpMax = Game.Instance.ObjCustomize.IntHoming00CountUpMax;
			IntCustomizeLaser00CountUpMax = Game.Instance.ObjCustomize.IntLaser00CountUpMax;
			IntCustomizeCluster00CountUpMax = Game.Instance.ObjCustomize.IntCluster00CountUpMax;

			BytCustomizeBombCountUp= Game.Instance.ObjCustomize.BytBombCountUp;
			IntCustomizeHPUp = Game.Instance.ObjCustomize.IntHPUp;
			IntCustomize3Way00CountUp = Game.Instance.ObjCustomize.Int3Way00CountUp;
			IntCustomizeHoming00CountUp = Game.Instance.ObjCustomize.IntHoming00CountUp;
			IntCustomizeLaser00CountUp = Game.Instance.ObjCustomize.IntLaser00CountUp;
			IntCustomizeCluster00CountUp = Game.Instance.ObjCustomize.IntCluster00CountUp;

			using (FileStream fs = File.Open(SAVE_CUSTOMIZE_FILE, FileMode.OpenOrCreate)) {
				byte[] data = new byte[1];
				byte[] data2 = new byte[4];
				data = BitConverter.GetBytes((short)BytCustomizeBombCountUpMax);
				fs.Write(data, 0, 1);
				data = BitConverter.GetBytes((short)BytCustomizeBombCountUp);
				fs.Write(data, 0, 1);

				data2 = BitConverter.GetBytes(IntCustomizeHPUpMax);
				fs.Write(data2, 0, 4);
				data2 = BitConverter.GetBytes(IntCustomizeHPUp);
				fs.Write(data2, 0, 4);

				data2 = BitConverter.GetBytes(IntCustomize3Way00CountUpMax);
				fs.Write(data2, 0, 4);
				data2 = BitConverter.GetBytes(IntCustomize3Way00CountUp);
				fs.Write(data2, 0, 4);

				data2 = BitConverter.GetBytes(IntCustomizeHoming00CountUpMax);
				fs.Write(data2, 0, 4);
				data2 = BitConverter.GetBytes(IntCustomizeHoming00CountUp);
				fs.Write(data2, 0, 4);

				data2 = BitConverter.GetBytes(IntCustomizeLaser00CountUpMax);
				fs.Write(data2, 0, 4);
				data2 = BitConverter.GetBytes(IntCustomizeLaser00CountUp);
				fs.Write(data2, 0, 4);

				data2 = BitConverter.GetBytes(IntCustomizeCluster00CountUpMax);
				fs.Write(data2, 0, 4);
				data2 = BitConverter.GetBytes(IntCustomizeCluster00CountUp);
				fs.Write(data2, 0, 4);
				//close
				fs.Close();
			}
		}
		/// <summary>
		/// Each file is read only if it exists. An exception while reading is caught and the file
		/// closed; fields read before it keep their new values and the rest keep what they held.
		/// Customize values and scores are pushed on even when files are missing, so a first run
		/// hands over the field defaults.
		/// </summary>
		static public void ALLLoad(Customize aObjCustomize)
		{
			if(File.Exists(SAVE_FILE)) {
				using (FileStream fs = File.Open(SAVE_FILE, FileMode.Open)) {
					if(fs != null){
						try{
							byte[] data0 = new byte[1];
							fs.Read(data0, 0, 1);
							BytMedal00 = data0[0];

							byte[] data = new byte[8];
							fs.Read(data, 0, 8);
							LngHiScore = BitConverter.ToInt64(data, 0);

							fs.Close();
						}catch{
							fs.Close();
						}
					}
				}
			}
			// The saved value replaces the ranking's high score only when larger; e.g. a saved
			// 15000 against the default 20000 leaves 20000.
			if(LngHiScore>ScoreRanking.LngHighScore){
				ScoreRanking.LngHighScore =  LngHiScore;
			}
			if(File.Exists(SAVE_CUSTOMIZE_FILE)) {
				using (FileStream fs = File.Open(SAVE_CUSTOMIZE_FILE, FileMode.Open)) {
					if(fs != null){
						try{
							byte[] data = new byte[1];
							fs.Read(data, 0, 1);
							BytCustomizeBombCountUpMax = data[0];
							fs.Read(data, 0, 1);
							BytCustomizeBombCountUp = data[0];

							byte[] data2 = new byte[4];
							fs.Read(data2, 0, 4);
							IntCustomizeHPUpMax = BitConverter.ToInt32(data2, 0);
							fs.Read(data2, 0, 4);
							IntCustomizeHPUp = BitConverter.ToInt32(data2, 0);

							fs.Read(data2, 0, 4);
							IntCustomize3Way00CountUpMax = BitConverter.ToInt32(data2, 0);
							fs.Read(data2, 0, 4);
							IntCustomize3Way00CountUp = BitConverter.ToInt32(data2, 0);

							fs.Read(data2, 0, 4);
							IntCustomizeHoming00CountUpMax = BitConverter.ToInt32(data2, 0);
							fs.Read(data2, 0, 4);
							IntCustomizeHoming00CountUp = BitConverter.ToInt32(data2, 0);

							fs.Read(data2, 0, 4);
							IntCustomizeLaser00CountUpMax = BitConverter.ToInt32(data2, 0);
							fs.Read(data2, 0, 4);
							IntCustomizeLaser00CountUp = BitConverter.ToInt32(data2, 0);

							fs.Read(data2, 0, 4);
							IntCustomizeCluster00CountUpMax = BitConverter.ToInt32(data2, 0);
							fs.Read(data2, 0, 4);
							IntCustomizeCluster00CountUp = BitConverter.ToInt32(data2, 0);

							fs.Close();
						}catch{
							fs.Close();
						}
					}
				}
			}
			aObjCustomize.BytBombCountUpMax = BytCustomizeBombCountUpMax;
			aObjCustomize.IntHPUpMax = IntCustomizeHPUpMax;
			aObjCustomize.Int3Way00CountUpMax = IntCustomize3Way00CountUpMax;
			aObjCustomize.IntHoming00CountUpMax = IntCustomizeHoming00CountUpMax;
			aObjCustomize.IntLaser00CountUpMax = IntCustomizeLaser00CountUpMax;
			aObjCustomize.IntCluster00CountUpMax = IntCustomizeCluster00CountUpMax;

			aObjCustomize.BytBombCountUp = BytCustomizeBombCountUp;
			aObjCustomize.IntHPUp = IntCustomizeHPUp;
			aObjCustomize.Int3Way00CountUp = IntCustomize3Way00CountUp;
			aObjCustomize.IntHoming00CountUp = IntCustomizeHoming00CountUp;
			aObjCustomize.IntLaser00CountUp = IntCustomizeLaser00CountUp;
			aObjCustomize.IntCluster00CountUp = IntCustomizeCluster00CountUp;
			if(File.Exists(SAVE_SCORE_FILE)) {
				using (FileStream fs = File.Open(SAVE_SCORE_FILE, FileMode.Open)) {
					if(fs != null){
						try{
							// Records are read in the order ScoreSave wrote them; each name byte
							// becomes one char, rebuilding a five-character name.
							for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
								byte[]data3 = new byte[8];
								byte[] data4 = new byte[5];
								char[] chrCutouName = new char[5];
								fs.Read(data3, 0, 8);
								LngScores[intScorec] = BitConverter.ToInt64(data3 , 0);
								fs.Read(data4, 0, 5);
								chrCutouName[0] = (char)data4[0];
								chrCutouName[1] = (char)data4[1];
								chrCutouName[2] = (char)data4[2];
								chrCutouName[3] = (char)data4[3];
								chrCutouName[4] = (char)data4[4];
								strNames[intScorec] = chrCutouName[0].ToString() + chrCutouName[1].ToString() + chrCutouName[2].ToString() + chrCutouName[3].ToString()+ chrCutouName[4].ToString();
							}
						}catch{
							fs.Close();
						}
					}
				}
			}
			// Overwrites ScoreRanking's table with the loaded or existing entries; a ScoreRanking
			// constructed after this resets those arrays to defaults again.
			for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
				ScoreRanking.LngScores[intScorec] = LngScores[intScorec];
				ScoreRanking.strNames[intScorec] = strNames[intScorec];
			}
		}
		//各プレイデータ格納用
		static public int IntContinueStage = 0;
		/// <summary>
		/// ContinueSave fills these fields and ContinueLoad writes them back into the running game;
		/// they are never written to a file.
		/// </summary>
		static public int IntContinueMapRnd = 0;
		static public int IntContinueMapDeviceRnd = 0;
		static public long LngContinueScore = 0;
		static public int IntContinueHP = 0;
		static public int IntContinueHpWaitTime = 0;
		//各強化値
		static public int IntCustomizeHPUpMax = 0;
		/// <summary>
		/// Each Max value is saved and restored next to its CountUp partner below, Max first.
		/// </summary>
		static public byte BytCustomizeBombCountUpMax = 0;
		static public int IntCustomize3Way00CountUpMax = 0;
		static public int IntCustomizeHoming00CountUpMax = 0;
		static public int IntCustomizeLaser00CountUpMax = 0;
		static public int IntCustomizeCluster00CountUpMax = 0;
		
		static public int IntCustomizeHPUp = 0;
		static public byte BytCustomizeBombCountUp = 0;
		static public int IntCustomize3Way00CountUp = 0;
		static public int IntCustomizeHoming00CountUp = 0;
		static public int IntCustomizeLaser00CountUp = 0;
		static public int IntCustomizeCluster00CountUp = 0;		
		/// <summary>
		/// Snapshots stage, map random values, HP, HP wait time, score and item slots. The loops
		/// run over the buffer lengths, eight after SaveInit, so the player's item arrays need at
		/// least that many entries.
		/// </summary>
		static public void ContinueSave()
		{
			//データ入力
			IntContinueStage = Game.Instance.IntStage;
			IntContinueMapRnd = Game.Instance.UI.IntMapRnd;
			IntContinueMapDeviceRnd = Game.Instance.UI.IntMapDeviceRnd;

			IntContinueHP = Game.Instance.Player.IntHP;
			IntContinueHpWaitTime = Game.Instance.Player.IntHpWaitTime;
			LngContinueScore = Game.Instance.Player.LngScore;
			for(int intItemc = 0; intItemc < ContinuePlayerItem.sctItemLength();intItemc ++){
				ContinuePlayerItem.SctItem[intItemc].BytCount= Game.Instance.Player.PlayerItem.SctItem[intItemc].BytCount;
				ContinuePlayerItem.SctItem[intItemc].ItemCategoryTyp= Game.Instance.Player.PlayerItem.SctItem[intItemc].ItemCategoryTyp;
			}
			for(int intItemc = 0; intItemc < ContinuePlayerShotItem.sctItemLength();intItemc ++){
				ContinuePlayerShotItem.SctShotItem[intItemc].IntCount= Game.Instance.Player.PlayerShotItem.SctShotItem[intItemc].IntCount;
				ContinuePlayerShotItem.SctShotItem[intItemc].ShotItemCategoryTyp= Game.Instance.Player.PlayerShotItem.SctShotItem[intItemc].ShotItemCategoryTyp;
			}
		}
		/// <summary>
		/// Mirror of ContinueSave; calling it before any ContinueSave restores the zero initial
		/// field values.
		/// </summary>
		static public void ContinueLoad()
		{
			Game.Instance.IntStage = IntContinueStage;
			Game.Instance.UI.IntMapRnd = IntContinueMapRnd;
			Game.Instance.UI.IntMapDeviceRnd = IntContinueMapDeviceRnd;
			
			Game.Instance.Player.IntHP = IntContinueHP;
			Game.Instance.Player.IntHpWaitTime = IntContinueHpWaitTime;
			Game.Instance.Player.LngScore = LngContinueScore;
			for(int intItemc = 0; intItemc < ContinuePlayerItem.sctItemLength();intItemc ++){
				Game.Instance.Player.PlayerItem.SctItem[intItemc].BytCount = ContinuePlayerItem.SctItem[intItemc].BytCount;
				Game.Instance.Player.PlayerItem.SctItem[intItemc].ItemCategoryTyp = ContinuePlayerItem.SctItem[intItemc].ItemCategoryTyp;
			}
			for(int intItemc = 0; intItemc < ContinuePlayerShotItem.sctItemLength();intItemc ++){
				Game.Instance.Player.PlayerShotItem.SctShotItem[intItemc].IntCount = ContinuePlayerShotItem.SctShotItem[intItemc].IntCount;
				Game.Instance.Player.PlayerShotItem.SctShotItem[intItemc].ShotItemCategoryTyp = ContinuePlayerShotItem.SctShotItem[intItemc].ShotItemCategoryTyp;
			}
		}
		//コンティニュー用の情報
		static public Item ContinuePlayerItem;
		/// <summary>
		/// Both continue methods need these non-null, so SaveInit has to run first.
		/// </summary>
		static public ShotItem ContinuePlayerShotItem;
	}
}
