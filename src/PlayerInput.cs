/*
 * Maps gamepad and touch input to game actions: stick movement and aim, shooting, item and menu
 * selection, and confirm or back. Each method either checks Input2 press and hold states or reads
 * a fresh GamePad.GetData(0) snapshot. The static MaeData holds an earlier snapshot, refreshed
 * only by MaePadState, so the menu stick checks can spot a threshold being crossed. The static
 * Data carries a Skip flag: AnyButton, BackButton, MenuStartButton and MenuEnter set it, and the
 * next MenuEnter call clears it. Static counters keep hold-to-repeat state between calls.
 */
using System.Linq;
using Sce.PlayStation.Core;                          // for Vector2
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace TowerAndShooting2
{
	public class PlayerInput
	{
		/// <summary>
		/// Baseline for the stick edge checks in the menu methods and for the no-buttons test in
		/// MenuEnter; it changes only when MaePadState runs.
		/// </summary>
		static public GamePadData MaeData = GamePad.GetData(0);
		/// <summary>
		/// Shared with MenuEnter, which returns false once and clears Skip when Skip is set, so a
		/// press already handled here is not confirmed again.
		/// </summary>
		static public GamePadData Data = GamePad.GetData(0);


		/// <summary>
		/// キースキャンによるスティックの不正確さを補正
		/// </summary>
		private static float FilterAnalogValue(float value, float deadzone)
		{
			// Takes the sign out, drops anything inside the deadzone and rescales the rest to
			// 0..1. Example: value -0.6 with deadzone 0.2 gives -1 * 0.4 / 0.8 = -0.5.
			float dir = ( value > 0.0f ) ? 1.0f : -1.0f;
			value *= dir;
			
			if( value < deadzone )
			{
			    return 0.0f;
			}
			return dir * ( value - deadzone ) / ( 1.0f - deadzone );
		}

		// 左スティックの移動量取得
		public static float MovX()
		{
			GamePadData Data = GamePad.GetData(0);

			// Ignores tilt within 0.1, then scales by 6 and truncates toward zero, so the result
			// is a whole number from -6 to 6. A tilt of 0.15 gives 0 and 0.5 gives 3.
			if ((Data.AnalogLeftX > 0.1) || (Data.AnalogLeftX < -0.1))
			{
				return (int)(Data.AnalogLeftX * 6);
			}
			return 0;
		}

		public static float MovY()
		{
			GamePadData Data = GamePad.GetData(0);

			if ((Data.AnalogLeftY > 0.1) || (Data.AnalogLeftY < -0.1))
			{
				// Negated so that pushing the stick up, which reads as negative Y, gives a
				// positive value.
				return (int)( Data.AnalogLeftY * - 6 );
			}
			return 0;
		}

		// 右スティックの押し傾けている方向取得
		public static float TurnR()
		{
		    var Data = GamePad.GetData(0);
			if ((Data.AnalogRightX > 0.1) || (Data.AnalogRightX < -0.1) || (Data.AnalogRightY > 0.1) || (Data.AnalogRightY < -0.1))
			{
				// X is passed first, so the angle is measured from the positive Y axis: stick down
				// gives 0 and stick right gives pi/2. A centred stick also returns 0.
				return FMath.Atan2(Data.AnalogRightX, Data.AnalogRightY);
			}
			return 0;
		}

		public static bool PauseButton()
		{
			if (Input2.GamePad0.Start.Press)
			{
				return true;
			}
			return false;
		}

		public static bool ShotButton()
		{
			if (Input2.GamePad0.Cross.Press)
			{
				return true;
			}
		    // Tilting the right stick past 0.1 also counts as shooting, so aiming fires too.
		    var Data = GamePad.GetData(0);
			if ((Data.AnalogRightX > 0.1) || (Data.AnalogRightX < -0.1) || (Data.AnalogRightY > 0.1) || (Data.AnalogRightY < -0.1))
			{
				return true;
			}
			return false;
		}

		public static bool BombEnter()
		{
			if (Input2.GamePad0.Circle.Press)
			{
				return true;
			}
			return false;
		}


		public static bool LifeEnter()
		{
			if (Input2.GamePad0.Circle.Press)
			{
				return true;
			}
			return false;
		}

		public static int IntItemSelectUpCount = 0;
		public static bool ItemSelectUp()
		{
			// The counter rises on each call while Up is held. After 36 held calls it returns true
			// and drops back to 31, so it repeats every 5 calls after that. The first step comes
			// from the Press check below.
			if (Input2.GamePad0.Up.Down)
			{
				IntItemSelectUpCount++;
				// 押し続けている場合の加速処理
				if (IntItemSelectUpCount > 35)
				{
					IntItemSelectUpCount = 31;
					return true;
				}
			}
			else
			{
				IntItemSelectUpCount = 0;
			}
			if (Input2.GamePad0.Up.Press)
			{
				return true;
			}
			return false;
		}

		public static int IntItemSelectDownCount = 0;
		public static bool ItemSelectDown()
		{
			if (Input2.GamePad0.Down.Down)
			{
				IntItemSelectDownCount++;
				// 押し続けている場合の加速処理
				if (IntItemSelectDownCount > 35)
				{
					IntItemSelectDownCount = 31;
					return true;
				}
			}
			else
			{
				IntItemSelectDownCount = 0;
			}
			if (Input2.GamePad0.Down.Press)
			{
				return true;
			}
			return false;
		}

		public static bool ItemEnter()
		{
			if (Input2.GamePad0.Right.Press)
			{
				return true;
			}
			return false;
		}

		public static bool ShotItemSelectRight()
		{
			if (Input2.GamePad0.R.Press)
			{
				return true;
			}
			return false;
		}

		public static bool ShotItemSelectLeft()
		{
			if (Input2.GamePad0.L.Press)
			{
				return true;
			}
			return false;
		}

		public static bool DropItem()
		{
			if (Input2.GamePad0.Left.Press)
			{
				return true;
			}
			return false;
		}


		public static bool AnyButton()
		{
			var aPadData = GamePad.GetData(0);
			// Tests the raw button bits, so this is true on every frame a listed button is held.
			// It sets Skip so MenuEnter ignores the same Enter. With no button held, a touch press
			// counts.
			if (((int)aPadData.Buttons & (int)(GamePadButtons.Square | GamePadButtons.Triangle | GamePadButtons.Circle | GamePadButtons.Cross | GamePadButtons.Start | GamePadButtons.Enter)) != 0)
			{
				Data.Skip = true;
				return true;
			}
			return AnyTouch();
		}

		public static bool BackButton()
		{
			var aPadData = GamePad.GetData(0);
			if (((int)aPadData.Buttons & (int)GamePadButtons.Start) != 0)
			{
                Data.Skip = true;
				return true;
			}
			return AnyTouch();
		}

		public static bool MenuStartButton()
		{
			var aPadData = GamePad.GetData(0);
			if (((int)aPadData.Buttons & (int)(GamePadButtons.Start | GamePadButtons.Enter)) != 0)
			{
                Data.Skip = true;
				return true;
			}
			return AnyTouch();
		}

		public static bool AnyTouch()
		{
			if (Input2.Touch00.Press)
			{
				return true;
			}
			return false;
		}

		public static Vector2i vec2Touch()
		{
			Vector2i vec2TouchTmp = new Vector2i(0, 0);
			foreach (TouchData touchData in Touch.GetData(0))
			{
				if (touchData.Status == TouchStatus.Down)
				{
					// Touch coordinates are centred on zero, so 0.5 is added before scaling to the
					// display. Y is flipped so it grows upward: the top edge, Y = -0.5, maps to
					// DispHeight. Only the first touch that is down is used. With none, the result
					// is (0, 0).
					vec2TouchTmp.X = (int)((touchData.X + 0.5f) * AppMain.DispWidth);
					vec2TouchTmp.Y = (int)((touchData.Y + 0.5f) * -1.0f * AppMain.DispHeight + AppMain.DispHeight);
					return vec2TouchTmp;
				}
			}
			return vec2TouchTmp;
		}


		public static int IntMenuSelectUpCount = 0;
		// aFlgCountUp:方向ボタン用の長押し判断処理させるかどうかのフラグ
		public static bool MenuUpButton(bool aFlgCountUp = false)
		{
			// When aFlgCountUp is true, both the D-pad and the stick get the same 35/31
			// hold-repeat. The stick uses IntMenuSelectAnalogUpCount.
			if (aFlgCountUp)
			{
				// 長押し判断処理
				if (Input2.GamePad0.Up.Down)
				{
					IntMenuSelectUpCount++;
					if (IntMenuSelectUpCount > 35)
					{
						IntMenuSelectUpCount = 31;
						return true;
					}
				}
				else
				{
					IntMenuSelectUpCount = 0;
				}
			}
			// 通常のパッドでの上処理
			if (Input2.GamePad0.Up.Press)
			{
				return true;
			}
			// アナログスティック用のフラグ処理と長押し判断処理
			var aPadData = GamePad.GetData(0);
			if (aFlgCountUp)
			{
				if (aPadData.AnalogLeftY <= -0.9f)
				{
					IntMenuSelectAnalogUpCount++;
					if (IntMenuSelectAnalogUpCount > 35)
					{
						IntMenuSelectAnalogUpCount = 31;
						return true;
					}
				}
				else
				{
					IntMenuSelectAnalogUpCount = 0;
				}
			}
			// アナログスティックを上に押したかどうか
			if ((MaeData.AnalogLeftY > -0.9f) && (aPadData.AnalogLeftY <= -0.9f))
			{
				return true;
			}
			return false;
		}


		public static int IntMenuSelectDownCount = 0;
		// aFlgCountUp:方向ボタン用の長押し判断処理させるかどうかのフラグ
		public static bool MenuDownButton(bool aFlgCountUp = false)
		{
			if (aFlgCountUp)
			{
				if (Input2.GamePad0.Down.Down)
				{
					IntMenuSelectDownCount++;
					if (IntMenuSelectDownCount > 35)
					{
						IntMenuSelectDownCount = 31;
						return true;
					}
				}
				else
				{
					IntMenuSelectDownCount = 0;
				}
			}
			// 通常のパッドでの下処理
			if (Input2.GamePad0.Down.Press)
			{
				return true;
			}
			// アナログスティック用のフラグ処理
			var aPadData = GamePad.GetData(0);
			if (aFlgCountUp)
			{
				if (aPadData.AnalogLeftY >= 0.9f)
				{
					IntMenuSelectAnalogDownCount++;
					if (IntMenuSelectAnalogDownCount > 35)
					{
						IntMenuSelectAnalogDownCount = 31;
						return true;
					}
				}
				else
				{
					IntMenuSelectAnalogDownCount = 0;
				}
			}
			// Mirrors the up case: true when the stick crosses 0.9 downward since the last
			// MaePadState.
			if ((MaeData.AnalogLeftY < 0.9f) && (aPadData.AnalogLeftY >= 0.9f))
			{
				return true;
			}
			return false;
		}

		public static int IntMenuSelectAnalogUpCount = 0;
		public static int IntMenuSelectAnalogDownCount = 0;


		public static bool MenuLeftButton()
		{
			if (Input2.GamePad0.Left.Press)
			{
				return true;
			}
			var aPadData = GamePad.GetData(0);
			if ((MaeData.AnalogLeftX > -0.9f) && (aPadData.AnalogLeftX <= -0.9f))
			{
				return true;
			}
			return false;
		}

		public static bool MenuRightButton()
		{
			if (Input2.GamePad0.Right.Press)
			{
				return true;
			}
			var aPadData = GamePad.GetData(0);
			if ((MaeData.AnalogLeftX < 0.9f) && (aPadData.AnalogLeftX >= 0.9f))
			{
				return true;
			}
			return false;
		}

		// このメソッドを呼ぶパッド情報をPlayerData.Dataに変換している場合は準の物動くが、
		// 呼ばなくなったら処理が、前の処理を引き継いでしまう場所が発生してしまう
		public static bool MenuEnter()
		{
			var aPadData = GamePad.GetData(0);
			// A pending Skip uses up this call. Otherwise Data is replaced with a fresh read,
			// which has Skip cleared. It returns true only if Enter is down and MaeData showed no
			// buttons at all, then sets Skip so the next call returns false.
			if (Data.Skip)
			{
				Data.Skip = false;
				return false;
			}
			Data = GamePad.GetData(0);
			if (((int)Data.Buttons & (int)GamePadButtons.Enter) != 0)
			{
				if (MaeData.Buttons == 0)
				{
					Data.Skip = true;
					return true;
				}
			}
			return false;
		}

		public static void MaePadState()
		{
			// Call once per frame after the menu checks so the next frame's edge tests compare
			// against this frame.
			MaeData = GamePad.GetData(0);
		}
	}
}
