/*
 * Runs level switches as scheduled game entities that share six on/off flags. SwitchInit must run
 * at least once before SwitchAdd, because SwitchAdd adds to Switchs without creating it. Later
 * calls to SwitchInit kill every switch and reset the flags. SwitchAdd builds one switch, puts it
 * in Switchs, schedules its Tick and adds it to the world. Each unpaused Tick, input switches
 * toggle a shared flag when shot or stepped on. Output switches read that flag to open or close a
 * map cell, or to release a ghost or life item once, and the flag also picks which sprite is
 * drawn.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;

namespace TowerAndShooting2
{
	public class Switch : GameEntity
	{
		public static LinkedList<Switch> Switchs { get; set; }

		/// <summary>
		/// The first call only creates the list. Later calls kill every tracked switch, empty the
		/// list and set all six shared flags back to false.
		/// </summary>
		public static void SwitchInit()
		{
			if(Switchs == null)
			{
				Switchs = new LinkedList<Switch>();
			}
			else
			{
				foreach(Switch objSwitch in Switchs)
				{
					objSwitch.Die();
				}
				
				int intCount = Switchs.Count;
				for(int intIndex = 0; intIndex < intCount; intIndex++)
				{
					Switchs.RemoveFirst();
				}
				Switchs.Clear();
				
				for(int intIndex = 0; intIndex < FlgSwitchAB.Length; intIndex++)
				{
					FlgSwitchAB[intIndex] = false;
				}
			}
		}
		
		/// <summary>
		/// aintSwitchFlgABIndex selects one of the six shared flags and must be 0 to 5. Only an
		/// InSwitch00 sets that flag's starting value from aFlgSwitchAB. Other types use whatever
		/// value the flag already holds, so switches given the same index act together.
		/// </summary>
		public static void SwitchAdd(int aIndex, SwitchCategory aSwitchTyp, bool aFlipU, Vector2 aPosition, int aintSwitchFlgABIndex, bool aFlgSwitchAB = false)
		{
			var NewSwitch = new Switch();
			
			NewSwitch.index = aIndex;
			
			NewSwitch.Scale = new Vector2(1.0f);
			
			NewSwitch.StopAllActions();
			NewSwitch.UnscheduleAll();
			
			NewSwitch.SwitchTyp = aSwitchTyp;
			NewSwitch.FlipU = aFlipU;
			
			NewSwitch.Position = aPosition;
			NewSwitch.intSwitchFlgABIndex = aintSwitchFlgABIndex;
			
			if(SwitchCategory.InSwitch00 == aSwitchTyp)
			{
				FlgSwitchAB[NewSwitch.intSwitchFlgABIndex] = aFlgSwitchAB;
			}
			
			Switchs.AddFirst(NewSwitch);
			// An interval of 0 runs Tick on every frame.
			Scheduler.Instance.Schedule(NewSwitch, NewSwitch.Tick, 0f);
			Game.Instance.World.AddChild(NewSwitch);
		}
		
		/// <summary>
		/// Tile coordinates indexed by (int)SwitchCategory, used while the switch's flag is false.
		/// The eight entries match the eight categories.
		/// </summary>
		public static Vector2i[] vecSwitchAImg = new Vector2i[]
		{
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 2, Y = 6},
			new Vector2i(){X = 0, Y = 6},
			new Vector2i(){X = 1, Y = 6},
			new Vector2i(){X = 2, Y = 6},
			new Vector2i(){X = 2, Y = 4},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
		};
		/// <summary>
		/// Used while the flag is true. Only InSwitch00 has a sprite here, so other types draw
		/// nothing once their flag is set.
		/// </summary>
		public static Vector2i[] vecSwitchBImg = new Vector2i[]
		{
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 3, Y = 6},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
			new Vector2i(){X = 0, Y = 0},
		};
		
		/// <summary>
		/// Shared by all switches. Each switch reads and writes only the entry at its
		/// intSwitchFlgABIndex.
		/// </summary>
		public static bool[] FlgSwitchAB = new bool[6]{false, false, false, false, false, false};

		/// <summary>
		/// Hit radius. The hit circle's centre is Position plus vec2AtariOffset.
		/// </summary>
		public float fltAtariR = 24.0f;
		public Vector2 vec2AtariOffset = new Vector2(32.0f, 32.0f);
		
		public SwitchCategory SwitchTyp;
		
		public bool FlipU;
		
		public int index;
		
		public enum SwitchCategory
		{
			None,
			InSwitch00,
			OutSwitch00,
			OutSwitchUe00,
			InSwitchKoware00,
			InSwitchKowareFumi00,
			OutSwitchGhost00,
			OutSwitchLife00
		};
		
		public int intSwitchFlgABIndex;
		
		/// <summary>
		/// Ticks left before an InSwitch00 can toggle again. It only counts down on unpaused ticks.
		/// </summary>
		public int IntUnEnableTime;
		
		public Switch()
			: base()
		{
		}

		public override void Tick(float dt)
		{
			// While paused no state changes and the cooldown stops. The switch is only drawn, and
			// only inside the camera window.
			if(Game.Instance.FlgPause == true)
			{
				if(Visible == true)
				{
					var camera = (Camera2D)Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.CurrentScene.Camera;
					
					// The window is uneven: 600 left and 500 right of the camera centre, 400 below
					// and 300 above.
					if(	(camera.Center.X - 600.0f < this.Position.X)
						&&	(camera.Center.X + 500.0f > this.Position.X)
						&&	(camera.Center.Y - 400.0f < this.Position.Y)
						&&	(camera.Center.Y + 300.0f > this.Position.Y)
						)
					{
						// A (0,0) entry in the table means this state has no sprite, as below.
						if(FlgSwitchAB[intSwitchFlgABIndex] == false)
						{
							if(vecSwitchAImg[(int)SwitchTyp].X == 0 && vecSwitchAImg[(int)SwitchTyp].Y == 0)
							{
								return;
							}
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, this.Position, vecSwitchAImg[(int)SwitchTyp], FlipU);
						}
						else
						{
							if(vecSwitchBImg[(int)SwitchTyp].X == 0 && vecSwitchBImg[(int)SwitchTyp].Y == 0)
							{
								return;
							}
							Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, this.Position, vecSwitchBImg[(int)SwitchTyp], FlipU);
						}
					}
				}
				
				return;
			}
			
			if(IntUnEnableTime > 0) IntUnEnableTime--;
			
			if(Visible == true)
			{
				if((SwitchTyp == SwitchCategory.OutSwitch00) || (SwitchTyp == SwitchCategory.OutSwitchUe00))
				{
					if(FlgSwitchAB[intSwitchFlgABIndex] == false)
					{
						// Rewritten every tick, so the cell follows the flag: wall while false,
						// road while true. The column is X/64 and the row is flipped, so Position
						// (128, 64) with MapHeight 20 gives cell [2, 18].
						Map.pbytMap[((int)(this.Position.X)) / 64, Map.MapHeight - 1 - ((int)(this.Position.Y)) / 64] = (byte)LevelBackChip.Kabe;
					}
					else
					{
						Map.pbytMap[((int)(this.Position.X)) / 64, Map.MapHeight - 1 - ((int)(this.Position.Y)) / 64] = (byte)LevelBackChip.Road;
					}
				}				
				else if(SwitchTyp == SwitchCategory.OutSwitchGhost00)
				{
					if(FlgSwitchAB[intSwitchFlgABIndex] == true)
					{
						// One-shot: once the flag is set it spawns a ghost, then removes itself so
						// it cannot spawn another.
						new EnemyGhost(this.Position, 99, 0, false, EnemyGhost.AICategory.None);
						
						// Six explosions: two passes with second argument 5, 3 and 1.
						for(int intloop00 = 0; intloop00 < 2; intloop00++)
						{
							for(int intloop01 = 5; intloop01 > 0; intloop01 = intloop01 - 2)
							{
								new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intloop01, false, false);
							}
						}
						
						this.Die();
						Switchs.Remove(this);
					}
				}				
				else if(SwitchTyp == SwitchCategory.OutSwitchLife00)
				{
					if(FlgSwitchAB[intSwitchFlgABIndex] == true)
					{
						// Same one-shot release as the ghost switch, but it drops a life recovery
						// item.
						new DropItem(this.Position, Item.ItemCategory.LifeRecovery00, false);
						
						for(int intloop00 = 0; intloop00 < 2; intloop00++)
						{
							for(int intloop01 = 5; intloop01 > 0; intloop01 = intloop01 - 2)
							{
								new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intloop01, false, false);
							}
						}
						
						this.Die();
						Switchs.Remove(this);
					}
				}
				
				var camera = (Camera2D)Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.CurrentScene.Camera;
				
				if(	(camera.Center.X - 600.0f < this.Position.X)
					&&	(camera.Center.X + 500.0f > this.Position.X)
					&&	(camera.Center.Y - 400.0f < this.Position.Y)
					&&	(camera.Center.Y + 300.0f > this.Position.Y)
					)
				{
					if(SwitchTyp == SwitchCategory.InSwitch00)
					{
						if(	(PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(this.Position.X + vec2AtariOffset.X, this.Position.Y + vec2AtariOffset.Y)) == true)
							&&	(IntUnEnableTime <= 0)
							)
						{
							// Further shots are ignored for 60 ticks, so one hit toggles the flag
							// only once.
							IntUnEnableTime = 60;
							
							if(FlgSwitchAB[intSwitchFlgABIndex] == false)
							{
								FlgSwitchAB[intSwitchFlgABIndex] = true;
							}
							else
							{
								FlgSwitchAB[intSwitchFlgABIndex] = false;
							}
						}
					}				
					else if(SwitchTyp == SwitchCategory.InSwitchKoware00)
					{
						// Breakable switch: one shot toggles its flag and removes it for good. The
						// return skips drawing the removed switch.
						if(PlayerTama.PlayerTamaHantei(fltAtariR, new Vector2(this.Position.X + vec2AtariOffset.X, this.Position.Y + vec2AtariOffset.Y)) == true)
						{
							for(int intloop00 = 0; intloop00 < 2; intloop00++)
							{
								for(int intloop01 = 5; intloop01 > 0; intloop01 = intloop01 - 2)
								{
									new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intloop01, false, false);
								}
							}
							
							this.Die();
							Switchs.Remove(this);
							
							if(FlgSwitchAB[intSwitchFlgABIndex] == false)
							{
								FlgSwitchAB[intSwitchFlgABIndex] = true;
							}
							else
							{
								FlgSwitchAB[intSwitchFlgABIndex] = false;
							}
							
							return;
						}
					}				
					else if(SwitchTyp == SwitchCategory.InSwitchKowareFumi00)
					{
						// Stepped-on switch: it triggers when the player is closer to the hit
						// centre than 1.2 × 24 = 28.8 plus the player's fltDeviceAtariR.
						if(Game.Instance.Player.PlayerKyori(this.Position + vec2AtariOffset) < (fltAtariR * 1.2f) + Game.Instance.Player.fltDeviceAtariR)
						{
							for(int intloop00 = 0; intloop00 < 2; intloop00++)
							{
								for(int intloop01 = 5; intloop01 > 0; intloop01 = intloop01 - 2)
								{
									new EffectBakuhatu(new Vector2(this.Position.X + fltAtariR, this.Position.Y + fltAtariR), intloop01, false, false);
								}
							}
							
							this.Die();
							Switchs.Remove(this);
							
							if(FlgSwitchAB[intSwitchFlgABIndex] == false)
							{
								FlgSwitchAB[intSwitchFlgABIndex] = true;
							}
							else
							{
								FlgSwitchAB[intSwitchFlgABIndex] = false;
							}
							
							return;
						}
					}
					
					// Same drawing rule as the paused path: the A table while the flag is false,
					// the B table while it is true.
					if(FlgSwitchAB[intSwitchFlgABIndex] == false)
					{
						if(vecSwitchAImg[(int)SwitchTyp].X == 0 && vecSwitchAImg[(int)SwitchTyp].Y == 0)
						{
							return;
						}
						
						Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, this.Position, vecSwitchAImg[(int)SwitchTyp], FlipU);
					}
					else
					{
						if(vecSwitchBImg[(int)SwitchTyp].X == 0 && vecSwitchBImg[(int)SwitchTyp].Y == 0)
						{
							return;
						}
						
						Game.Instance.SpriteBatchMap.Register(SpriteBatchMapType.MapDevice, this.Position, vecSwitchBImg[(int)SwitchTyp], FlipU);
					}
				}
			}
		}
	}
}
