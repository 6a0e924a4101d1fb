/*
 * Holds the high score and a five-entry score table in static fields shared with Save, and runs
 * the five-character name entry for a new ranked score. NameItiEdit moves a cursor, NameEdit
 * cycles the character under it, and moving past the last character ends entry; ScoreSort then
 * inserts the score and name.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace TowerAndShooting2
{
	public class ScoreRanking: Node
	{
		static public  long LngHighScore = 20000;
		static public  long[] LngScores = new long[5];
		static public string[] strNames = new string[5];
		private int intNameIti;
		private char[] chrName = new char[5];
		
		static public string strNewRankingScore = "";
		
		/// <summary>
		/// Resets the shared static table to 10000, 7800, 5600, 3400, 1200 named AAAAA, replacing
		/// anything ALLLoad put there.
		/// </summary>
		public ScoreRanking ()
		{
			for(int intScorec = 0;intScorec < LngScores.Length;intScorec++){
				LngScores[intScorec]=10000 - intScorec * 2200;
				strNames[intScorec]="AAAAA";
			}	
		}
		
		public void NameInit(string strScore)
		{
			intNameIti = 0;
			for(int intNamec = 0; intNamec < chrName.Length ;intNamec ++){
				chrName[intNamec] = 'A';
			}
			strNewRankingScore = strScore;
		}

		public void HighScore()
		{
			if(Game.Instance.Player.LngScore > LngHighScore){
				LngHighScore = Game.Instance.Player.LngScore;
			}
		}

		public void NameItiEdit(int intNameItiEdit)
		{
			intNameIti += intNameItiEdit;
			if(intNameIti < 0){
				intNameIti = 0;
			}
			// The cursor may rest at 5, one past the last character, which IsNameEditEnd and
			// strEditName treat as finished.
			if(intNameIti > chrName.Length ){
				intNameIti = chrName.Length;
			}
		}
		
		public void NameEdit(int intNameEdit)
		{
			chrName[intNameIti] += (char)intNameEdit;
			// Wraps within the printable range: '!' stepped down gives ' ' and becomes '~', while
			// '}' stepped up gives '~' and becomes ' '.
			if(chrName[intNameIti] <= ' '){
				chrName[intNameIti] = '~';
			}else if(chrName[intNameIti] >= '~'){
				chrName[intNameIti] = ' ';
			}
		}
		public bool IsNameEditEnd()
		{
			bool blIsEditEnd = false;
			
			//終了したらTrue
			if(intNameIti >= chrName.Length){
				//EndがOK
				blIsEditEnd = true;
			}
			return blIsEditEnd;
		}
		/// <summary>
		/// Shows characters up to and including the cursor, e.g. cursor 2 gives the first three,
		/// and appends " End" once the cursor is past the last.
		/// </summary>
		public string strEditName()
		{
			string strEditName = "";
			//文字列化
			for(int intNamec = 0; intNamec < chrName.Length ;intNamec ++){
				//現在入力中の文字が入力された文字を抜けたら
				if(intNamec > intNameIti){
					break;
				}
				strEditName = strEditName + chrName[intNamec].ToString();
			}
			if(intNameIti >= chrName.Length){
				strEditName = strEditName + " End" ;
			}
			return strEditName;
		}
		public int GetIntNameIti()
		{
			return intNameIti;
		}
		public string GetEditedName()
		{
			string strEditName = "";
			//文字列化
			for(int intNamec = 0; intNamec < chrName.Length ;intNamec ++){
				strEditName = strEditName + chrName[intNamec].ToString();
			}
			return strEditName;
		}

		public bool IsRankIn(long lngNewScore)
		{
			bool blIsRankIn = false;
			if(LngScores[LngScores.Length - 1] < lngNewScore){
				blIsRankIn = true;
			}
			return blIsRankIn;
		}
	
		public void ScoreSort(long lngNewScore, string strNewName)
		{
			if(LngScores[LngScores.Length -1] < lngNewScore){
				LngScores[LngScores.Length - 1] = lngNewScore;
				strNames[strNames.Length - 1] = strNewName;
			}else{
				return;
			}

			// The new score first replaces the last entry only if strictly larger, then bubbles
			// up; e.g. 6000 into 10000, 7800, 5600, 3400, 1200 gives 10000, 7800, 6000, 5600,
			// 3400. Equal scores do not swap, so a tie ranks below the existing entry.
			for(int intLngScorec = LngScores.Length - 2; intLngScorec >= 0; intLngScorec --){
				// 小さかったら抜ける
				if(LngScores[intLngScorec + 1] <= LngScores[intLngScorec]){
					break;
				}
				//交換して
				long lngSwapScore = LngScores[intLngScorec];
				LngScores[intLngScorec] =  LngScores[intLngScorec + 1];
				LngScores[intLngScorec + 1] = lngSwapScore;
				//名前も同様
				string strSwapName = strNames[intLngScorec];
                strNames[intLngScorec] = strNames[intLngScorec + 1];
            	strNames[intLngScorec + 1] = strSwapName;
			}	
		}
		
	}
}
