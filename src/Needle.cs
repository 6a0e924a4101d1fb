using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
	/// <summary>
	/// Spikes placed by the N codes of the stage data. They come out for IntOnTime frames and go
	/// in for IntOffTime frames (an off time of 0 keeps them out), and move by their velocity,
	/// turning back every IntTurnTime frames, or at each switch when that is 0. Only spikes that
	/// are out hurt.
	/// </summary>
	public class Needle : GameEntity
	{
		public enum NeedleState
		{
			OnNeedle,
			OffNeedle,
			OnNeedleSpeed,
			OffNeedleSpeed
		}
		public NeedleState NeedleTyp;

		public float fltAtariR = 24f;
		public Vector2 vec2AtariOffset = new Vector2(32f, 32f);

		public bool FlipU;
		public int index;

		public Vector2 vec2Velocity;
		public int IntOnTime;
		public int IntOffTime;
		public int IntTurnTime;
		public int IntTime;
		public int IntTurnCount;

		public static LinkedList<Needle> Needles { get; set; }

		/// <summary>
		/// Indexed by (int)NeedleState.
		/// </summary>
		public static Vector2i[] vecNeedleImg = new Vector2i[] {
			new Vector2i{X = 2, Y = 3},
			new Vector2i{X = 3, Y = 3},
			new Vector2i{X = 4, Y = 3},
			new Vector2i{X = 5, Y = 3}};

		// 針当たり判定
		public static bool NeedleHantei(float fltHantei, Vector2 vecPosition)
		{
			foreach (Needle objNeedle in Needles)
			{
				if (objNeedle.NeedleTyp == NeedleState.OnNeedle || objNeedle.NeedleTyp == NeedleState.OnNeedleSpeed)
				{
					if (PlayerTama.TamaHantei(objNeedle.fltAtariR, objNeedle.Position + objNeedle.vec2AtariOffset, fltHantei, vecPosition))
					{
						new EffectBakuhatu(objNeedle.Position + objNeedle.vec2AtariOffset, 7);
						return true;
					}
				}
			}
			return false;
		}

		public static void NeedlesInit()
		{
			if (Needles == null)
			{
				Needles = new LinkedList<Needle>();
				return;
			}
			foreach (Needle objNeedle in Needles)
			{
				objNeedle.Die();
			}
			Needles.Clear();
		}

		/// <summary>
		/// The last three numbers are 0 at every caller and not used.
		/// </summary>
		public static void NeedlessAdd(int aIndex, bool aFlipU, Vector2 aPosition, NeedleState aNeedleTyp, Vector2 aVelocity,
			int aintOnTime, int aintOffTime, int aintTurnTime, int aintYobi0, int aintYobi1, int aintYobi2)
		{
			Needle objNeedle = new Needle();
			objNeedle.index = aIndex;
			objNeedle.FlipU = aFlipU;
			objNeedle.Position = aPosition;
			objNeedle.NeedleTyp = aNeedleTyp;
			objNeedle.vec2Velocity = aVelocity;
			objNeedle.IntOnTime = aintOnTime;
			objNeedle.IntOffTime = aintOffTime;
			objNeedle.IntTurnTime = aintTurnTime;

			Needles.AddFirst(objNeedle);
			Game.Instance.World.AddChild(objNeedle);
		}

		public override void Tick(float dt)
		{
			// While paused the spikes keep still but are drawn.
			if (!Game.Instance.FlgPause)
			{
				IntTime++;
				if (NeedleTyp == NeedleState.OnNeedle || NeedleTyp == NeedleState.OnNeedleSpeed)
				{
					if (IntOffTime > 0 && IntTime >= IntOnTime)
					{
						NeedleTyp = (NeedleTyp == NeedleState.OnNeedle) ? NeedleState.OffNeedle : NeedleState.OffNeedleSpeed;
						IntTime = 0;
						if (IntTurnTime == 0) vec2Velocity = new Vector2(-vec2Velocity.X, -vec2Velocity.Y);
					}
				}
				else if (IntTime >= IntOffTime)
				{
					NeedleTyp = (NeedleTyp == NeedleState.OffNeedle) ? NeedleState.OnNeedle : NeedleState.OnNeedleSpeed;
					IntTime = 0;
					if (IntTurnTime == 0) vec2Velocity = new Vector2(-vec2Velocity.X, -vec2Velocity.Y);
				}
				if (IntTurnTime > 0)
				{
					IntTurnCount++;
					if (IntTurnCount >= IntTurnTime)
					{
						vec2Velocity = new Vector2(-vec2Velocity.X, -vec2Velocity.Y);
						IntTurnCount = 0;
					}
				}
				Position += vec2Velocity;
			}

			if (Visible)
			{
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if (camera.Center.X - 600f < Position.X && camera.Center.X + 500f > Position.X
				 && camera.Center.Y - 400f < Position.Y && camera.Center.Y + 300f > Position.Y)
				{
					Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, Position, vecNeedleImg[(int)NeedleTyp], FlipU);
				}
			}
			base.Tick(dt);
		}
	}
}
