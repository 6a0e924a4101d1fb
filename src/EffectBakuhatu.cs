/*
 * Runs one-shot explosion effects. Each instance plays one row of an 8 by 8 tile sheet, adds
 * itself to the shared static list and to the game world, and may play one of two sounds, gated by
 * a shared wait counter. Each tick, a visible effect whose corner lies inside a window around the
 * camera registers its current tile with the shared sprite batch, either as a bomb or as an
 * explosion. EffectBakuhatuInit must run before any constructor call, because the constructor adds
 * to the list it creates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using static Support;

namespace TowerAndShooting2
{
	public partial class EffectBakuhatu:GameEntity
	{
		//	static
		public static Random rnd = new Random(457);
		public static int IntHit00OtoWait = 0;
		public static int IntHit01OtoWait = 0;
		/// <summary>
		/// The constructor sets this to 5 after playing a sound and plays nothing while it is above
		/// zero.
		/// </summary>
		public static int IntBakuhatuOtoWait = 0;
		//	static property
		public static LinkedList<EffectBakuhatu> EffectBakuhatus{ get; set; }
		
		//	property
		public SpriteTile Sprite { get; set; }
		public AnimationAction Animation { get; set; }
		
		//	field
		public bool FlgBomb;
		
		//	constructor
		/// <summary>
		/// aVecPos is the centre; aIntKind picks the sheet row. aFlgOtoNasi keeps it silent.
		/// </summary>
		public EffectBakuhatu(Vector2 aVecPos, int aIntKind, bool aFlgBomb = false, bool aFlgOtoNasi = false)
		{
			FlgBomb = aFlgBomb;
			// Position is the corner of the 64 unit tile, as the camera window in Tick expects.
			Position = new Vector2(aVecPos.X - 32.0f, aVecPos.Y - 32.0f);
			// The sheet has eight rows, so aIntKind 0 to 7 selects a row; for example, kind 2
			// passes tiles 16 to 24.
			Sprite = Support.TiledSpriteFromFile("/Application/assets/Bakuhatu01.png", 8, 8);
			// One row of eight tiles, played once.
			Animation = new AnimationAction(Sprite, aIntKind * 8, aIntKind * 8 + 8, 1.0f/15.0f, 1, false, aIntKind * 8);
			Sprite.RunAction(Animation);
			
			EffectBakuhatus.AddFirst(this);
			Game.Instance.World.AddChild(this);
			
			if(!aFlgOtoNasi && IntBakuhatuOtoWait <= 0)
			{
				// rnd has a fixed seed of 457, so the sequence of sound choices repeats from run
				// to run.
				Support.SoundSystem.Instance.Play(rnd.Next(2) == 0 ? "BakuhatuA1_08145.WAV" : "BakuhatuB9_02030.WAV");
				IntBakuhatuOtoWait = 5;
			}
		}
		
		//	method
		public static void EffectBakuhatuInit()
		{
			if(EffectBakuhatus == null)
			{
				EffectBakuhatus = new LinkedList<EffectBakuhatu>();
				// On the first call, a silent effect on row 7 is built, ticked once and killed,
				// which leaves the new list empty.
				EffectBakuhatu effect = new EffectBakuhatu(new Vector2(0.0f, 0.0f), 7, false, true);
				effect.Tick(0.0f);
				effect.Die();
				EffectBakuhatus.Remove(effect);
				EffectBakuhatus.Clear();
			}
			else
			{
				foreach(EffectBakuhatu effect in EffectBakuhatus)
				{
					effect.Die();
				}
				// Every effect is killed before removal because removing entries inside the
				// foreach would throw; the count is captured in i before the loop because
				// RemoveFirst shrinks Count.
				for(int i=EffectBakuhatus.Count,j=0;j<i;j++)
				{
					EffectBakuhatus.RemoveFirst();
				}
				EffectBakuhatus.Clear();
			}
		}
		
		public override void Tick(float dt)
		{
			// While paused and visible, the effect registers with the shared sprite batch here and
			// not below.
			if(Game.Instance.FlgPause && this.Visible)
			{
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				// The window is uneven around the camera centre: 600 to the left, 500 to the
				// right, 400 below and 300 above.
				if( camera.Center.X-600.0f < Position.X && camera.Center.X+500.0f > Position.X
				&&  camera.Center.Y-400.0f < Position.Y && camera.Center.Y+300.0f > Position.Y )
				{
					if (FlgBomb)
					{
						Game.Instance.SpriteBatchTama.Register(
							SpriteBatchTamaType.Bomb,
							Position,
							Sprite.TileIndex2D,
							Sprite.FlipU,
							0.0f
						);
					}
					else
					{
						Game.Instance.SpriteBatchTama.Register(
							SpriteBatchTamaType.EffectBakuhatu,
							Position,
							Sprite.TileIndex2D,
							Sprite.FlipU,
							0.0f
						);
				   	}
				}
			}
			
			// When paused, the else branch is skipped, so a visible effect still registers only
			// once per tick.
			if (Animation.IsDefault())
			{
				Die();
			}
			else if (this.Visible && !Game.Instance.FlgPause)
			{
				Camera2D camera = (Camera2D)Director.Instance.CurrentScene.Camera;
				if( camera.Center.X-600.0f < Position.X && camera.Center.X+500.0f > Position.X
				&&  camera.Center.Y-400.0f < Position.Y && camera.Center.Y+300.0f > Position.Y )
				{
					if (FlgBomb)
					{
						Game.Instance.SpriteBatchTama.Register(
							SpriteBatchTamaType.Bomb,
							Position,
							Sprite.TileIndex2D,
							Sprite.FlipU,
							0.0f
						);
					}
					else
					{
						Game.Instance.SpriteBatchTama.Register(
							SpriteBatchTamaType.EffectBakuhatu,
							Position,
							Sprite.TileIndex2D,
							Sprite.FlipU,
							0.0f
						);
					}
				}
			}
			base.Tick(dt);
		}
	}
}
