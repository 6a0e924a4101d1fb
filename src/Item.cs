/*
 * Fixed-size item inventory in which each slot holds a category and a byte count. ItemAdd stacks
 * onto a slot of the same category or takes the first empty one. The use methods (ItemEnter, the
 * *Enter helpers and DropItem) apply an effect and decrement the count, and when it hits zero they
 * call ItemShift to close the gap. A bomb sets IntBomb00Time, which ItemKouka counts down once per
 * call. ItemAIShift and ItemAIReShift rotate the slots by one, and ItemDraw and ItemOneDraw
 * register icons looked up by category in vecItemImg.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class Item
	{
		/// <summary>
		/// Category values index vecItemImg directly, so the order matters and any new value needs
		/// a matching image entry.
		/// </summary>
		public enum ItemCategory
		{
			None,
			/// <summary>
			/// 小体力回復
			/// </summary>
			LifeRecovery00,
			/// <summary>
			/// 中体力回復
			/// </summary>
			LifeRecovery01,
			/// <summary>
			/// 大体力回復
			/// </summary>
			LifeRecovery02,
			/// <summary>
			/// 小魔力回復(MP+5,〜)
			/// </summary>
			MagicRecovery00,
			/// <summary>
			/// 中魔力回復(MP+15,〜)
			/// </summary>
			MagicRecovery01,
			/// <summary>
			/// 大魔力回復(MP+40,〜)
			/// </summary>
			MagicRecovery02,
			/// <summary>
			/// 小魔力回復(MP+15)
			/// </summary>
			MagicRecovery03,
			/// <summary>
			/// 大魔力回復(MP+40)
			/// </summary>
			MagicRecovery04,
			/// <summary>
			/// 毒消し(〜)
			/// </summary>
			MagicRecovery05,
			/// <summary>
			/// 小空腹回復(Hungry+50,〜)
			/// </summary>
			HungryRecovery00,
			/// <summary>
			/// 大空腹回復(Hungry+150)
			/// </summary>
			HungryRecovery01,
			BlueCapsul00,
			RedCapsul00,
			YellowCapsul00,
			VioletCapsul00,
			AquaBlueCapsul00,
			GreenCapsul00,
			/// <summary>
			/// 鍵
			/// </summary>
			Key00,
			/// <summary>
			/// 扉の鍵
			/// </summary>
			Key01,
			/// <summary>
			/// 爆弾
			/// </summary>
			Bomb00,
			/// <summary>
			/// 記念メダル
			/// </summary>
			Medal00,
		}
		/// <summary>
		/// An empty slot is category None with count 0. That is also the default struct value,
		/// since None is the first enum member.
		/// </summary>
		public struct structItem
		{
			public ItemCategory ItemCategoryTyp;
			public byte BytCount;
		}
		public structItem[] SctItem;

		/// <summary>
		/// Bomb effect countdown. It is set to 5 on use and lowered by one in each ItemKouka call
		/// until it reaches 0.
		/// </summary>
		public int IntBomb00Time;
		public const int IntBomb00Kyori = 550;
		/// <summary>
		/// The slot count is fixed here, and SctItemInit marks each slot empty.
		/// </summary>
		public Item(int intSctItemMax)
		{
			SctItem = new structItem[intSctItemMax];
			SctItemInit();
		}

		public void SctItemInit()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				SctItem[intcnt].BytCount = 0;
				SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
			}
		}

		public int sctItemLength()
		{
			return SctItem.Length;
		}
		/// <summary>
		/// Rotates left, moving slot 0 to the end, so [A,B,C] becomes [B,C,A]. It needs at least
		/// one slot, because it reads SctItem[0].
		/// </summary>
		public void ItemAIShift()
		{
			structItem sctFirstItem;
			sctFirstItem = SctItem[0];
			for (int intcnt = 0; intcnt < SctItem.Length - 1; intcnt++) {
				SctItem[intcnt] = SctItem[intcnt + 1];
			}
			SctItem[SctItem.Length - 1] = sctFirstItem;
		}
		/// <summary>
		/// Removes slot intSelectItem by moving each later slot down one and clearing the last. For
		/// example, [A,B,C,D] with index 1 becomes [A,C,D,empty].
		/// </summary>
		public void ItemShift(int intSelectItem)
		{
			for (int intcnt = intSelectItem; intcnt < SctItem.Length - 1; intcnt++) {
				SctItem[intcnt] = SctItem[intcnt + 1];
			}
			if (SctItem.Length > 0) {
				SctItem[SctItem.Length - 1] = new structItem();
			}
		}
		/// <summary>
		/// Rotates right, the inverse of ItemAIShift, so [A,B,C] becomes [C,A,B].
		/// </summary>
		public void ItemAIReShift()
		{
			structItem sctLastItem;
			sctLastItem = SctItem[SctItem.Length - 1];
			for (int intcnt = SctItem.Length - 1; intcnt > 0; intcnt--) {
				SctItem[intcnt] = SctItem[intcnt - 1];
			}
			SctItem[0] = sctLastItem; //一番下の要素を一番上へ
		}

		//アイテムを追加。空きがない場合はfalse
		public bool ItemAdd(ItemCategory aItemCategoryTyp, byte abytCount)
		{
			// Stacking matches on category alone. The byte sum wraps past 255, so 250 + 10 leaves
			// 4.
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].ItemCategoryTyp == aItemCategoryTyp) {
				// すでに持ってるアイテムにアイテム追加
					SctItem[intcnt].BytCount += abytCount;
					return true;
				}
			}
			// Only a slot that is both None and 0 counts as empty. A false result means no such
			// slot exists.
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount == 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.None) {
					SctItem[intcnt].BytCount = abytCount;
					SctItem[intcnt].ItemCategoryTyp = aItemCategoryTyp;
					return true;
				}
			}
			return false;
		}
		public bool IsHave(ItemCategory aItemTyp)
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == aItemTyp) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the count of the first matching slot only, or 0 if there is none.
		/// </summary>
		public byte HaveCount(ItemCategory aItemTyp)
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == aItemTyp) {
					return SctItem[intcnt].BytCount;
				}
			}
			return 0;
		}
		/// <summary>
		/// Uses one key from the first slot that holds any. At zero that slot is emptied and the
		/// later slots move up. When no key is held, it returns false and plays no sound.
		/// </summary>
		public bool Key00Enter()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.Key00) {
					Support.SoundSystem.Instance.Play("KeyB9_21345.WAV");
					SctItem[intcnt].BytCount -= 1;
					if (SctItem[intcnt].BytCount <= 0) {
						SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
						//並びを直す
						ItemShift(intcnt);
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Same flow as Key00Enter, but for Key01.
		/// </summary>
		public bool Key01Enter()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.Key01) {
					Support.SoundSystem.Instance.Play("KeyB9_21345.WAV");
					SctItem[intcnt].BytCount -= 1;
					if (SctItem[intcnt].BytCount <= 0) {
						SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
						//並びを直す
						ItemShift(intcnt);
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Adds 40 HP before consuming one LifeRecovery00. Life01Enter adds 100 after consuming,
		/// and the net result is the same either way.
		/// </summary>
		public bool Life00Enter()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.LifeRecovery00) {
					Game.Instance.Player.IntHP += 40;
					SctItem[intcnt].BytCount -= 1;
					if (SctItem[intcnt].BytCount <= 0) {
						SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
						//並びを直す
						ItemShift(intcnt);
					}
					return true;
				}
			}
			return false;

		}
		public bool Life01Enter()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.LifeRecovery01) {
					SctItem[intcnt].BytCount -= 1;
					if (SctItem[intcnt].BytCount <= 0) {
						SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
						//並びを直す
						ItemShift(intcnt);
					}
					Game.Instance.Player.IntHP += 100;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Unlike ItemEnter on a bomb slot, this also plays the sound and spawns six explosions
		/// around the player. They sit at fixed offsets such as (+200, -200) and (-300, -200) with
		/// differing second arguments.
		/// </summary>
		public bool Bomb00Enter()
		{
			for (int intcnt = 0; intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp == ItemCategory.Bomb00) {
					SctItem[intcnt].BytCount -= 1;
					Support.SoundSystem.Instance.Play("BombA1_04074.WAV");
					if (SctItem[intcnt].BytCount <= 0) {
						SctItem[intcnt].ItemCategoryTyp = ItemCategory.None;
						//並びを直す
						ItemShift(intcnt);
					}
					IntBomb00Time = 5;
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X+200, 
						Game.Instance.Player.Position.Y - 200), 3, true);
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X, 
						Game.Instance.Player.Position.Y + 100), 4, true);
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X -300, 
						Game.Instance.Player.Position.Y - 200), 5, true);
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X +250, 
						Game.Instance.Player.Position.Y + 250), 4, true);
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X -100, 
						Game.Instance.Player.Position.Y + 150), 5, true);
					new EffectBakuhatu(new Vector2(Game.Instance.Player.Position.X, 
						Game.Instance.Player.Position.Y -150), 5, true);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Applies effects only for LifeRecovery00, LifeRecovery01 and Bomb00, and any other
		/// category is just consumed. An index outside the array throws.
		/// </summary>
		public void ItemEnter(int intSelectItem)
		{
			if (SctItem[intSelectItem].BytCount > 0 && SctItem[intSelectItem].ItemCategoryTyp != ItemCategory.None) {
				switch (SctItem[intSelectItem].ItemCategoryTyp) {
				case ItemCategory.LifeRecovery00:
					Game.Instance.Player.IntHP += 40;
					break;
				case ItemCategory.LifeRecovery01:
					Game.Instance.Player.IntHP += 100;
					break;
				case ItemCategory.Bomb00:
					IntBomb00Time = 5;
					break;
				case ItemCategory.None:
					break;
				}

				SctItem[intSelectItem].BytCount -= 1;
				// No reset to None is needed here, because ItemShift overwrites this slot with the
				// next one or, for the last slot, clears it.
				if (SctItem[intSelectItem].BytCount <= 0) {
					//並びを直す
					ItemShift(intSelectItem);
				}
			}
		}
		/// <summary>
		/// Call once per step to wind down the bomb timer, which never goes below 0.
		/// </summary>
		public void ItemKouka()
		{
			if (IntBomb00Time > 0) {
				IntBomb00Time--;
			}
		}
		/// <summary>
		/// Static and slot-free. It grants 15, 45 or 5 HP for the three life categories, only while
		/// HP is above 0, and ignores other categories without touching any inventory.
		/// </summary>
		public static void ItemEnter(ItemCategory aItemTyp)
		{
			switch (aItemTyp) {
			case ItemCategory.LifeRecovery00:
				if (Game.Instance.Player.IntHP > 0) {
					Game.Instance.Player.IntHP += 15;
				}
				break;
			case ItemCategory.LifeRecovery01:
				if (Game.Instance.Player.IntHP > 0) {
					Game.Instance.Player.IntHP += 45;
				}
				break;
			case ItemCategory.LifeRecovery02:
				if (Game.Instance.Player.IntHP > 0) {
					Game.Instance.Player.IntHP += 5;
				}
				break;
			}
		}
		/// <summary>
		/// Spawns a pickup of the slot's category at vecPos, then consumes one from the slot just
		/// as a use would.
		/// </summary>
		public void DropItem(Vector2 vecPos, int intSelectItem)
		{
			if (SctItem[intSelectItem].BytCount > 0 && SctItem[intSelectItem].ItemCategoryTyp != ItemCategory.None) {
				new DropItem(vecPos, SctItem[intSelectItem].ItemCategoryTyp, false);
				SctItem[intSelectItem].BytCount -= 1;
				if (SctItem[intSelectItem].BytCount <= 0) {
					SctItem[intSelectItem].ItemCategoryTyp = ItemCategory.None;
					//並びを直す
					ItemShift(intSelectItem);
				}
			}
		}
		/// <summary>
		/// Holds one tile coordinate per ItemCategory in enum order, 22 in all, with None at index
		/// 0.
		/// </summary>
		public static Vector2i[] vecItemImg =
			new[] { new Vector2i { X = 0, Y = 0 },new Vector2i { X = 2, Y = 3 }, //未登録仕掛け追加
				new Vector2i { X = 3, Y = 3 }, new Vector2i { X = 5, Y = 3 },
				new Vector2i { X = 0, Y = 5 }, new Vector2i { X = 1, Y = 5 },
				new Vector2i { X = 2, Y = 5 }, new Vector2i { X = 3, Y = 5 },
				new Vector2i { X = 4, Y = 5 }, new Vector2i { X = 5, Y = 5 },
				new Vector2i { X = 0, Y = 3 }, new Vector2i { X = 1, Y = 3 },
				new Vector2i { X = 0, Y = 6 }, new Vector2i { X = 1, Y = 6 },
				new Vector2i { X = 2, Y = 6 }, new Vector2i { X = 3, Y = 6 },
				new Vector2i { X = 4, Y = 6 }, new Vector2i { X = 5, Y = 6 },
				new Vector2i { X = 6, Y = 6 }, new Vector2i { X = 7, Y = 6 },
				new Vector2i { X = 3, Y = 4 },
				new Vector2i { X = 4, Y = 3 },
		};

		/// <summary>
		/// Throws if the category has no entry in vecItemImg.
		/// </summary>
		public void ItemOneDraw(Vector2 vecPos, ItemCategory ItemCategoryTyp)
		{
			Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, vecPos, vecItemImg[(int)ItemCategoryTyp], false);
		}
		public void ItemDraw(Vector2 vecPos, int intItemDrawStart, int intItemMax)
		{
			// Draws up to intItemMax slots starting at intItemDrawStart and stops at the array
			// end. Each later slot sits 64 units further along -Y, so with a start of 2, slot 3
			// goes at vecPos - (0, 64). Empty slots are skipped but keep their spacing.
			for (int intcnt = intItemDrawStart; intcnt < intItemDrawStart + intItemMax && intcnt < SctItem.Length; intcnt++) {
				if (SctItem[intcnt].BytCount > 0 && SctItem[intcnt].ItemCategoryTyp != ItemCategory.None) {
					Game.Instance.SpriteBatchTama.Register(SpriteBatchTamaType.SelectItem, vecPos + new Vector2(0f, (intcnt - intItemDrawStart) * -64f), vecItemImg[(int)SctItem[intcnt].ItemCategoryTyp], false);
				}
			}
		}
	}
}
