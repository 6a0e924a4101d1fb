/*
 * Manages a fixed number of shot-item slots, each a category and a count, kept packed from the
 * front. ShotItemAdd merges into a slot of the same category or takes the first empty one;
 * ShotItemEnter subtracts from the matching slot and, at zero or less, shifts later slots down.
 * ShotItemDraw registers one icon per filled slot in a window of slots, spaced 64 apart; e.g. with
 * start 2, slot 3 sits 64 right of vecPos.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;


namespace TowerAndShooting2
{
	public class ShotItem
	{
		
		//ショットアイテムの種類
		public enum ShotItemCategory
		{
			None = 0,
			Way3_00 = 1,
			Homing00 = 2,
			Normal00,
			Laser00,
			Cluster00,
			Thunder,
			SLaser00,
			SHoming,
		};
		/// <summary>
		/// Icon cell per category, indexed by the category's int value, so its nine entries must
		/// stay in enum order.
		/// </summary>
		static public Vector2i[] vecShotItemImg = new Vector2i[] {
			new Vector2i(0,0),				//　なし
			new Vector2i(0, 4),				//　散弾
			new Vector2i(1, 4),			//　ホーミング
			new Vector2i(2, 4),		//　ノーマル弾				
			new Vector2i(4, 4),			//　レーザー
			new Vector2i(6, 4),			//　クラスター
			new Vector2i(7, 4),		//　サンダー
			new Vector2i(6, 3),		//　SLaser
			new Vector2i(7, 3),		//　SHorming
        };
		
		//アイテムの構造体
		public struct structShotItem{
			public ShotItemCategory ShotItemCategoryTyp;
			public int IntCount;
		};
		//アイテム配列
		public structShotItem[] SctShotItem;
		
		
		//コンストラクト
		public ShotItem (int intSctShotItemMax)
		{
			//　配列の大きさを決める
			SctShotItem = new structShotItem[intSctShotItemMax];
		}
		
		//配列を初期化
		public void SctShotItemInit()
		{
			for(int intItemc = 0; intItemc < SctShotItem.Length;intItemc ++){
				SctShotItem[intItemc].IntCount = 0;
				SctShotItem[intItemc].ShotItemCategoryTyp = ShotItemCategory.None;
			}
		}
		
		//配列の大きさを返す
		public int sctItemLength()
		{
			return SctShotItem.Length;
		}
		
		//ショットを移動
		public void ShotItemShift (int intSelectShotItem)
		{
			//　ショットを移動します
			for (int intItemc = intSelectShotItem; intItemc < SctShotItem.Length - 1; intItemc ++){
				//　1つずつ詰める
				SctShotItem[intItemc] = SctShotItem[intItemc + 1];
			}
			//　最後のショットが消える
			SctShotItem[SctShotItem.Length - 1].IntCount = 0;
			// The loop has copied each later slot one place down, e.g. A,B,C shifted at 0 gives
			// B,C,C, so clearing the last slot leaves B,C,empty.
			SctShotItem[SctShotItem.Length - 1].ShotItemCategoryTyp = ShotItemCategory.None;
		}
		
		//ショットを追加
		
		public bool ShotItemAdd(ShotItemCategory aShotItemCategoryTyp, int aintCount)
		{
			//	変な数は除外
			if(aintCount <= 0) {
				// Non-positive counts are refused without changing any slot.
				return false;
			}
			
			//　代入する配列を決める like Item
			for(int intItemc = 0; intItemc < SctShotItem.Length; intItemc ++){
				//　合うのあったよ
				if(SctShotItem[intItemc].ShotItemCategoryTyp == aShotItemCategoryTyp){
					//ショット足します
					SctShotItem[intItemc].IntCount += aintCount;
					
					// A slot of the same category takes the whole count; the empty-slot search
					// runs only when none exists.
					return true;
				}
			}
			//　全部調べたけど合うのはなかった
			for(int intItemc = 0; intItemc < SctShotItem.Length; intItemc ++){
				//　空っぽ配列を見つけた
				if(SctShotItem[intItemc].IntCount == 0 
					&& SctShotItem[intItemc].ShotItemCategoryTyp == ShotItemCategory.None ){
					//就職です。
					SctShotItem[intItemc].IntCount = aintCount;
					SctShotItem[intItemc].ShotItemCategoryTyp = aShotItemCategoryTyp;
					// An empty slot needs both count 0 and category None; false is returned when
					// every slot is taken.
					return true;
				}
			}
			//ばつ
			return false;
		}
		
		//アイテムを使用
		public bool ShotItemEnter(ShotItemCategory aShotItemCategoryTyp, int aintTukattaKazu)
		{
			//　代入する配列を決める sub
			for(int intItemc = 0; intItemc < SctShotItem.Length; intItemc ++){
				
				//　合うのあったよ
				if(SctShotItem[intItemc].ShotItemCategoryTyp == aShotItemCategoryTyp){
						//　そのカウント分を使います
						SctShotItem[intItemc].IntCount -= aintTukattaKazu;
						
						//　品切れしたら・・・
						if(SctShotItem[intItemc].IntCount <= 0){
							SctShotItem[intItemc].ShotItemCategoryTyp = ShotItemCategory.None;
							// Clearing then shifting keeps the filled slots contiguous from index
							// 0.
							ShotItemShift(intItemc);
						}
						return true;
				}
		
			}
			//　アイテムないよ？？
			return false;
		}
		
		
		
		//アイテムを表示
		public void ShotItemDraw (Vector2 vecPos, int intItemDrawStart, int intItemMax)
		{
			//引数
			//vecPos	: 表示する位置
			//intItemDrawStart	: 表示する位置上限 - 表示アイテム数 = 表示開始位置
			//intItemMax : 表示アイテム数
			
			//アイテム種類の数だけ繰り返す;
			for(int intItemc = intItemDrawStart; (intItemc < intItemDrawStart + intItemMax) && (intItemc < SctShotItem.Length); intItemc ++){ 
				
				//　1種類でも入ってたら{
				if(SctShotItem[intItemc].IntCount > 0 &&						//　個数で判定
					SctShotItem[intItemc].ShotItemCategoryTyp != ShotItemCategory.None){	//　種類で判定
				
					//　設定する場所に
					//　アイテム種類に合わせた絵を位置しします
					Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem,
								vecPos + new Vector2((intItemc - intItemDrawStart) * 64, 0), vecShotItemImg[(int)SctShotItem[intItemc].ShotItemCategoryTyp],
								false,
								0f);
				}
			}
		}
		
	}
}
