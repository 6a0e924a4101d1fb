/*
 * Spinning iron balls on chains. IronBallsAdd builds each ball, puts it at the head of the shared
 * static IronBalls list, schedules its Tick and adds it to the world. Each unpaused Tick advances
 * the swing angle DbItiOmega by a per-type step and turns it into the ball's offset from the
 * pivot, stored in vec2AtariOffset01. It then tests that circle through
 * PlayerTama.PlayerTamaHantei and draws the chain and ball when the pivot is near the camera.
 * While paused, Tick only redraws at the frozen angle. IronBallInit must run before the first
 * IronBallsAdd, because it is what creates the list.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	public class IronBall : GameEntity
	{
		/// <summary>
		/// Sets the chain radius, the swing direction and the angle step for each ball. The Re
		/// types turn the angle downward, and the Speed types use their own link and ball images.
		/// None keeps the default radius and its angle never moves.
		/// </summary>
		public enum IronBallCategory
		{
			None,
			/// <summary>
			/// 回転鉄球	0
			/// </summary>
			IronBall00,
			/// <summary>
			/// 回転鉄球	逆回転	0
			/// </summary>
			IronBallRe00,
			/// <summary>
			/// 回転鉄球	1
			/// </summary>
			IronBall01,
			/// <summary>
			/// 回転鉄球	逆回転	1
			/// </summary>
			IronBallRe01,
			/// <summary>
			/// 回転鉄球	高速	0
			/// </summary>
			IronBallSpeed00,
			/// <summary>
			/// 回転鉄球	逆回転 高速	0
			/// </summary>
			IronBallSpeedRe00,
		}
		public IronBallCategory IronBallType;
		// 円の半径
		public float fltAtariR = 32f;
		// 円の座標修正
		public Vector2 vec2AtariOffset00 = new Vector2(32f, 32f);
		// 円の回転半径
		public float fltKaitenR = 128f;
		// 円の回転座標修正
		public Vector2 vec2AtariOffset01 = new Vector2(32f, 42f);

		/// <summary>
		/// Passed to every sprite Register call for this ball, so it applies to both the chain
		/// links and the ball.
		/// </summary>
		public bool FlipU;


		public int index;
		/// <summary>
		/// Swing angle in radians, which Tick keeps between 0 and 2π. The X offset is its sine and
		/// the Y offset its cosine, so at angle 0 the ball sits fltKaitenR units along +Y from the
		/// pivot.
		/// </summary>
		private double DbItiOmega;
		/// <summary>
		/// Shared registry of live balls, newest first. It stays null until IronBallInit first
		/// runs.
		/// </summary>
		public static LinkedList<IronBall> IronBalls { get; set; }

		// 鉄球当たり判定
		public static bool IronBallHantei(float fltHantei, Vector2 vecPosition)
		{
			// Scans the balls newest first and stops at the first hit, so one call spawns at most
			// one explosion even if several balls overlap. Each ball's circle is centred at
			// Position + vec2AtariOffset00 + vec2AtariOffset01 with radius fltAtariR, the same
			// circle that Tick tests.
			foreach (IronBall objIronBall in IronBalls) {
				if (PlayerTama.TamaHantei(objIronBall.fltAtariR, new Vector2(objIronBall.Position.X + objIronBall.vec2AtariOffset00.X,
					                                                 objIronBall.Position.Y + objIronBall.vec2AtariOffset00.Y) +
				                                                                            objIronBall.vec2AtariOffset01,
					fltHantei, vecPosition)) {
					// The effect is placed fltAtariR further along both axes than the tested
					// circle centre, so with the defaults it lands 32 units off that centre on X
					// and on Y.
					new EffectBakuhatu(new Vector2(objIronBall.Position.X+objIronBall.fltAtariR,
						objIronBall.Position.Y+objIronBall.fltAtariR) + objIronBall.vec2AtariOffset00 +
					                  objIronBall.vec2AtariOffset01, 7);
					return true;
				}
			}
			return false;
		}
		public static void IronBallInit()
		{
			// The first call only allocates the list, since nothing can be in it yet.
			if (IronBalls == null) {
				IronBalls = new LinkedList<IronBall>();
				return;
			}
			// Die runs while IronBalls is being enumerated, so it has to leave the list unchanged,
			// because LinkedList enumeration throws if the list is modified.
			foreach (IronBall objIronBall in IronBalls) {
				objIronBall.Die();
			}
			// 手抜き
			for (int intcnt = IronBalls.Count, intcntA = 0; intcntA < intcnt; intcntA++) {
				IronBalls.RemoveFirst();
			}
			// Leaves the list empty for the next round of IronBallsAdd calls.
			IronBalls.Clear();
		}

		// 鉄球を生成
		public static void IronBallsAdd(int aIndex, IronBallCategory aIronBallTyp, bool aFlipU, Vector2 aPosition, double aDbItiOmega = 0)
		{
			var objIronBall = new IronBall();
			objIronBall.index = aIndex;
			objIronBall.Scale = new Vector2(1f);
			// Clears any actions and schedules before the single Tick schedule added below.
			objIronBall.StopAllActions();
			objIronBall.UnscheduleAll();

			objIronBall.IronBallType = aIronBallTyp;
			objIronBall.FlipU = aFlipU;

			objIronBall.Position = aPosition;
			// The 00 variants swing at radius 128 and the others at 256. None keeps the field
			// default of 128.
			if (objIronBall.IronBallType == IronBallCategory.IronBall00) {
				objIronBall.fltKaitenR = 128f;
			} else if (objIronBall.IronBallType == IronBallCategory.IronBall01) {
				objIronBall.fltKaitenR = 256f;
			} else if (objIronBall.IronBallType == IronBallCategory.IronBallRe00) {
				objIronBall.fltKaitenR = 128f;
			} else if (objIronBall.IronBallType == IronBallCategory.IronBallRe01) {
				objIronBall.fltKaitenR = 256f;
			} else if (objIronBall.IronBallType == IronBallCategory.IronBallSpeed00) {
				objIronBall.fltKaitenR = 256f;
			} else if (objIronBall.IronBallType == IronBallCategory.IronBallSpeedRe00) {
				objIronBall.fltKaitenR = 256f;
			}
			// Starting angle. For the reverse types, a start of 0 wraps to 2π on the first tick,
			// because 0 minus the step is not above 0.
			objIronBall.DbItiOmega = aDbItiOmega;

			// Added at the head, so IronBallHantei checks the newest ball first.
			IronBalls.AddFirst(objIronBall);
			// An interval of 0 runs Tick every frame.
			Scheduler.Instance.Schedule(objIronBall, objIronBall.Tick, 0f);
			Game.Instance.World.AddChild(objIronBall);
		}

		public IronBall()
		{

		}

		// 鉄球画像座標
		public static Vector2i[] vecIronBallImg =
			new[] { new Vector2i { X = 0, Y = 0 }, new Vector2i { X = 6, Y = 5 }, new Vector2i { X = 4, Y = 5 },
				new Vector2i { X = 1, Y = 3 }, new Vector2i { X = 0, Y = 3 }
		};
		// 鉄球表示、当たり判定処理
		public override void Tick(float dt)
		{
			// While paused, the ball is drawn at the frozen angle but the angle update and
			// collision are skipped. The visibility window also differs slightly: the right edge
			// is +600 instead of +650, and Y spans ±500 instead of -500/+450.
			if (Game.Instance.FlgPause) {
				// ポーズ中は衝突判定しない
				if (Visible) {
					Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
					// Only the pivot Position is tested against the camera window, not the swung
					// ball.
					if (camera.Center.X - 700f < Position.X && 
						camera.Center.X + 600f > Position.X && 
						camera.Center.Y - 500f < Position.Y && 
						camera.Center.Y + 500f > Position.Y)
					{
						if (IronBallType == IronBallCategory.IronBall01 || IronBallType == IronBallCategory.IronBallRe01) {
							for (int i = 0; i < 6; i++) {
								Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
									Position + new Vector2(
										(int)(FMath.Sin((float) DbItiOmega) * fltKaitenR / 7f * i),
										(int)(FMath.Cos((float) DbItiOmega) * fltKaitenR / 7f * i)),
									vecIronBallImg[1], FlipU);
							}
						} else if (IronBallType == IronBallCategory.IronBallSpeed00 || IronBallType == IronBallCategory.IronBallSpeedRe00) {
							for (int i = 0; i < 6; i++) {
								Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
									Position + new Vector2(
										(int)(FMath.Sin((float)DbItiOmega) * fltKaitenR / 7f * i),
										(int)(FMath.Cos((float)DbItiOmega) * fltKaitenR / 7f * i)),
									vecIronBallImg[3], FlipU);
							}
						} else {
							for (int i = 0; i < 4; i++) {
								Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
									Position + new Vector2(
										(int)(FMath.Sin((float)DbItiOmega) * fltKaitenR / 5f * i),
										(int)(FMath.Cos((float)DbItiOmega) * fltKaitenR / 5f * i)),
									vecIronBallImg[1], FlipU);
							}
						}
						if (IronBallType == IronBallCategory.IronBallSpeed00 || IronBallType == IronBallCategory.IronBallSpeedRe00) {
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position + new Vector2(
								(int) (FMath.Sin((float)DbItiOmega) * fltKaitenR),
								(int) (FMath.Cos((float)DbItiOmega) * fltKaitenR)),
								vecIronBallImg[4], FlipU);
						} else {
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position + new Vector2(
								(int) (FMath.Sin((float)DbItiOmega) * fltKaitenR),
								(int) (FMath.Cos((float)DbItiOmega) * fltKaitenR)),
								vecIronBallImg[2], FlipU);
						}
					}
				}

				return;
			}
			// A step of 0.0625 rad gives about 100 ticks per turn, 0.03125 about 201, and 1/24
			// about 151. Reaching 2π snaps the angle to exactly 0, and reverse types snap from 0
			// to 2π, so the overshoot is discarded.
			if (IronBallType == IronBallCategory.IronBall00) {
				DbItiOmega += 0.0625;
				if (DbItiOmega >= FMath.PI*2) {
					DbItiOmega = 0;
				}
			} else if (IronBallType == IronBallCategory.IronBall01) {
				DbItiOmega += 0.03125;
				if (DbItiOmega >= FMath.PI*2) {
					DbItiOmega = 0;
				}
			} else if (IronBallType == IronBallCategory.IronBallSpeed00) {
				DbItiOmega += 0.041666666666666664;
				if (DbItiOmega >= FMath.PI * 2) {
					DbItiOmega = 0;
				}
			} else if (IronBallType == IronBallCategory.IronBallRe00) {
				DbItiOmega -= 0.0625;
				if (DbItiOmega <= 0) {
					DbItiOmega = FMath.PI*2;
				}
			} else if (IronBallType == IronBallCategory.IronBallRe01) {
				DbItiOmega -= 0.03125;
				if (DbItiOmega <= 0) {
					DbItiOmega = FMath.PI*2;
				}
			} else if (IronBallType == IronBallCategory.IronBallSpeedRe00) {
				DbItiOmega -= 0.041666666666666664;
				if (DbItiOmega <= 0) {
					DbItiOmega = FMath.PI * 2;
				}
			}
			// Offsets are truncated to whole units. For example, R=128 at angle 0.0625 gives (7,
			// 127), and at π/2 gives (128, 0).
			vec2AtariOffset01 = new Vector2((int) (FMath.Sin((float) DbItiOmega) * fltKaitenR),
				(int) (FMath.Cos((float) DbItiOmega) * fltKaitenR));

			// 鉄球の判定
			PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(Position.X + vec2AtariOffset00.X,
				Position.Y + vec2AtariOffset00.Y) +
				vec2AtariOffset01);

			if (Visible) {
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if (camera.Center.X - 700f < Position.X && 
					camera.Center.X + 650f > Position.X && 
					camera.Center.Y - 500f < Position.Y && 
					camera.Center.Y + 450f > Position.Y) {
					// 来たとき
					if (IronBallType == IronBallCategory.IronBall01 || IronBallType == IronBallCategory.IronBallRe01) {
						// Links sit at i/7 of the radius for i from 0 to 5, so the first link
						// overlaps the pivot and the last stops short of the ball. With R=256 and
						// sine 1, they land 0, 36, 73, 109, 146 and 182 units out.
						for (int i = 0; i < 6;i++) {
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
								Position + new Vector2(
									(int) (FMath.Sin((float) DbItiOmega) * fltKaitenR /7f*i),
									(int) (FMath.Cos((float) DbItiOmega) * fltKaitenR/7f*i)),
								vecIronBallImg[1], FlipU);
						}
					} else if (IronBallType == IronBallCategory.IronBallSpeed00 || IronBallType == IronBallCategory.IronBallSpeedRe00) {
						for (int i = 0; i < 6;i++) {
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
								Position + new Vector2(
									(int) (FMath.Sin((float) DbItiOmega) * fltKaitenR /7f*i),
									(int) (FMath.Cos((float) DbItiOmega) * fltKaitenR/7f*i)),
								vecIronBallImg[3], FlipU);
						}
					} else {
						// Shorter chain of four links at i/5 of R. With R=128 and sine 1, that is
						// 0, 25, 51 and 76 units out.
						for (int i = 0; i < 4; i++) {
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice,
								Position + new Vector2(
									(int)(FMath.Sin((float)DbItiOmega) * fltKaitenR / 5f * i),
									(int)(FMath.Cos((float)DbItiOmega) * fltKaitenR / 5f * i)),
								vecIronBallImg[1], FlipU);
						}
					}
					// The ball sprite goes at full radius, the same point whose circle was tested
					// above. Speed types use image 4 and the others use image 2.
					if (IronBallType == IronBallCategory.IronBallSpeed00 || IronBallType == IronBallCategory.IronBallSpeedRe00) {
						Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position + new Vector2(
							(int) (FMath.Sin((float)DbItiOmega) * fltKaitenR),
							(int) (FMath.Cos((float)DbItiOmega) * fltKaitenR)),
							vecIronBallImg[4], FlipU);
					} else {
						Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position + new Vector2(
							(int) (FMath.Sin((float)DbItiOmega) * fltKaitenR),
							(int) (FMath.Cos((float)DbItiOmega) * fltKaitenR)),
							vecIronBallImg[2], FlipU);
					}
				}
			}
		}
	}
}
