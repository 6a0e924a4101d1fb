/*
 * Runs the game's top level: it builds a scene whose World layer holds gameplay nodes and whose
 * Interface layer holds the UI, loading overlay and ranking node, then moves between a title loop
 * and a play loop by swapping which tick method the Scheduler calls. TickTitle reads the flags on
 * UI.Title to decide which screen is active (rank-in name entry, press-any-button, main menu,
 * help/credit, ranking, customize) and handles pad and touch input for it. Choosing a new game or
 * continue creates a Player, adds the sprite batches to World, unschedules TickTitle and schedules
 * TickGame. TickGame keeps the camera on the player, counts down sound waits, ticks enemies and,
 * on game over or the last stage, saves, strips World and schedules TickTitle again. IntOneScan is
 * shared by both loops as a count of title ticks during which input is ignored after a screen
 * change.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using TowerAndShooting2;
using static Support;
using Color = Sce.PlayStation.Core.Graphics.Color;
using Rectangle = Sce.PlayStation.Core.Rectangle;
using Scene = Sce.PlayStation.HighLevel.GameEngine2D.Scene;

namespace TowerAndShooting2{
	public class Game
	{	
		/// <summary>
		/// Static handle used as Game.Instance even inside this class's own methods, so it must
		/// point at the running Game before TickTitle or TickGame are scheduled.
		/// </summary>
		public static Game Instance;
		
		/// <summary>
		/// Root scene; the constructor adds World before Interface to it and schedules both tick
		/// methods against it.
		/// </summary>
		public Scene Scene {get; set;}
		/// <summary>
		/// Holds the map, player, enemy and shot batches only while a game is running; TickGame
		/// removes them when it returns to the title.
		/// </summary>
		public Layer World {get; set;}
		public Layer Interface {get; set;}

		/// <summary>
		/// Created lazily on the first new game or continue and then kept for every later game.
		/// </summary>
		public Random Random {get; set;}
		
		public ScoreRanking ScoreRankingNode {get; set;}
		public Loading LoadingNode {get; set;}
		public Player Player { get; set; }
		public EntityCollider Collider { get; set; }
		public Support.TextureTileMapManager TextureTileMaps { get; set; }
		
		public SpriteBatchMap SpriteBatchMap;
		public SpriteBatchEnemy SpriteBatchEnemy;
		public SpriteBatchTama SpriteBatchTama;
		
		/// <summary>
		/// Replaced with a new MyStore each time the store entry is chosen from the title menu.
		/// </summary>
		public static MyStore store;
		
	//Title
		public bool FlgPause;
		/// <summary>
		/// Starts at 0, is reset to 1 whenever TickGame returns to the title, and triggers the
		/// clear screen when it equals CIntStageLast.
		/// </summary>
		public int IntStage;
		
		/// <summary>
		/// TickGame compares IntStage to this with ==, so a stage number that skips past 17 never
		/// shows the clear screen.
		/// </summary>
		public const int CIntStageLast = 17;

		/// <summary>
		/// One-shot request: TickGame clears it on the tick it sees it set, shows the loading
		/// overlay and refreshes the stage display.
		/// </summary>
		public bool FlgMapChange;
		
		public UI UI { get; set; }
		
		public Vector2 TitleCameraCenter { get; set; }
		/// <summary>
		/// Set each game tick to the player's collision center; the camera center is then snapped
		/// to it with no easing.
		/// </summary>
		public Vector2 CameraTarget { get; set; }

		public float WorldScale = 1;
		
		/// <summary>
		/// While above zero, TickTitle only pins the camera, decrements it and returns, so a press
		/// that closed one screen is not read again by the next. Every path back to the title sets
		/// it to 60 ticks.
		/// </summary>
		public int IntOneScan;	//Title画面で間が持っていてReturn 対策。
		
		public Customize ObjCustomize { get; set; }
		
		/// <summary>
		/// Setup order matters: the layers and overlay exist before the camera is placed, the title
		/// tick is scheduled before saved data is loaded, and the overlay is hidden last.
		/// </summary>
		public Game()
		{
			this.Scene = new Scene();
			ObjCustomize = new Customize();
			
			Interface = new Layer();
			UI = new UI();
			LoadingNode = new Loading();
			
			World = new Layer();
			Scene.AddChild(World);
			Scene.AddChild(Interface);
			
			Interface.AddChild( UI);
			Interface.AddChild(LoadingNode);
			
			// The loading overlay stays visible across the setup steps, and subLoadingAnime is
			// called between them.
			LoadingNode.AllVisible(true);

			LoadingNode.subLoadingAnime();
			
			Scene.Camera.SetViewFromViewport();
			
			
			LoadingNode.subLoadingAnime();
			var camera = Scene.Camera as Camera2D;
			Vector2 LoadParentSize = new Vector2(AppMain.DispWidth, AppMain.DispHeight);
			// Sets the view height to the display height and centers it on half the display size,
			// so one world unit equals one screen pixel with the origin at the bottom left; a
			// 960x544 display gives a center of (480, 272).
			camera.SetViewFromHeightAndCenter(LoadParentSize.Y , LoadParentSize / 2 );

			TitleCameraCenter = camera.Center;
			CameraTarget = TitleCameraCenter;
			
			LoadingNode.subLoadingAnime(TitleCameraCenter + new Vector2(0, 0));
			
			// ranking
			ScoreRankingNode = new ScoreRanking();
			Interface.AddChild(ScoreRankingNode);
			
			UI.TitleMode();
			
			// Interval 0 makes TickTitle run on every scheduler update of this scene.
			Scheduler.Instance.Schedule(this.Scene, TickTitle, (0.0f), false);
			World.AdHocDraw += DrawWorld;
		//Title
			FlgPause = false;
			IntStage = 0;
			
			// Save is initialised before ALLLoad fills ObjCustomize with the stored values.
			Save.SaveInit();
			Save.ALLLoad(ObjCustomize);
			
			// Load
			LoadingNode.subLoadingAnime(TitleCameraCenter);
				
			LoadingNode.AllVisible(false);
		}
		
		/// <summary>
		/// Title loop. The if/else chain is checked in order, so rank-in name entry takes priority
		/// over every menu state, and only one screen's input is handled per tick.
		/// </summary>
		public void TickTitle(float dt)
		{
		//Title Camera
			((Camera2D)this.Scene.Camera).Center = TitleCameraCenter;
			
			// This early return also skips the MaePadState call at the end of the method.
			if(0 < IntOneScan)
			{
				IntOneScan--;//Continue直後1回だけ読まれるのを防ぐ
				return ;
			}
			
			if(UI.Title.FlgRankInNameEdit)
			{
				RankingOpe();
			}
			else if(!UI.Title.FlgTitleMenu)
			{
				// Before the menu is open any button opens it; the cursor and touch handling below
				// starts on the next tick.
				if(PlayerInput.AnyButton() )
				{
					UI.Title.FlgTitleMenu = true;
					UI.Title.TitleMenuVisible();
				}
			}
			else if(UI.Title.FlgTitleMenu && !UI.Title.FlgHelpCredit && !UI.Title.FlgCustomize && !UI.Title.FlgRanking)
			{
			//Menu Button Push
				if(PlayerInput.MenuDownButton())
				{
					// The menu cursor is a grid with rows 0..MenuCursorItiYMax and columns
					// 0..MenuCursorItiXMax, and each direction wraps; with a maximum of 2,
					// pressing down on row 2 gives row 0 and pressing up on row 0 gives row 2.
					UI.Title.MenuCursorItiY ++;
					if(UI.Title.MenuCursorItiY>Title.MenuCursorItiYMax)
					{
						UI.Title.MenuCursorItiY = 0;
					}
				}
				
				if(PlayerInput.MenuUpButton())
				{
					UI.Title.MenuCursorItiY --;
					if(UI.Title.MenuCursorItiY<0)
					{
						UI.Title.MenuCursorItiY = Title.MenuCursorItiYMax;
					}
				}
				if(PlayerInput.MenuLeftButton())
				{
					UI.Title.MenuCursorItiX --;
					if(UI.Title.MenuCursorItiX<0)
					{
						UI.Title.MenuCursorItiX= Title.MenuCursorItiXMax;
					}
				}
				if(PlayerInput.MenuRightButton())
				{
					UI.Title.MenuCursorItiX ++;
					if(UI.Title.MenuCursorItiX>Title.MenuCursorItiXMax)
					{
						UI.Title.MenuCursorItiX = 0;
					}
				}
				
				//Menu Tash_Push
				Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i Teni = PlayerInput.vec2Touch();
				// Each menu entry fires on Enter at its (X, Y) cursor cell or on a touch inside
				// its label, whose box is Text.Length*14 wide and 40 high from the label position;
				// a 5-letter label at X 100 accepts touches with X from 101 to 169. Cell (0,0) is
				// label 0 (new game), (0,1) label 1 (continue), (0,2) label 2 (store), (1,0) label
				// 3 (ranking), (1,1) label 4 (customize) and (1,2) label 5 (help and credit).
				bool FlgEnter = PlayerInput.MenuEnter();
	// OK
				if( (FlgEnter && UI.Title.MenuCursorItiY==0 && UI.Title.MenuCursorItiX==0)||
				    ( UI.Title.TitleMenuLabels[0].Position.X < Teni.X 
				                    	    	  	  	  	  	  	  	 && Teni.X < UI.Title.TitleMenuLabels[0].Position.X + UI.Title.TitleMenuLabels[0].Text.Length*14 
				                    					   && UI.Title.TitleMenuLabels[0].Position.Y <Teni.Y  
				                    					   && Teni.Y < UI.Title.TitleMenuLabels[0].Position.Y + 40 ) )
				{
					/*
					 * NEW.ゲーム開始時の処理
					 */
					
					//Sound
					Support.SoundSystem.Instance.Play("Kettei00.WAV");
					
					//pr
					LoadingNode.AllVisible(true);
					
					LoadingNode.subLoadingAnime();
					
				// Player
					Player = new Player();
					// Only a new game applies the customize settings to the player; the continue
					// branch creates its Player without this call.
					Player.Customize();
					Player.Visible = false;
					
					LoadingNode.subLoadingAnime();

				// MapBatch
					if(SpriteBatchMap == null)
					{
						SpriteBatchMap = new SpriteBatchMap();
					}
					
					LoadingNode.subLoadingAnime();

				//Enemy
					if(SpriteBatchEnemy == null)
					{
						SpriteBatchEnemy = new SpriteBatchEnemy();
					}
					LoadingNode.subLoadingAnime();
					
					if(SpriteBatchTama == null)
					{
						SpriteBatchTama = new SpriteBatchTama();
					}
					LoadingNode.subLoadingAnime();

					// The four nodes are added in this order here and in the continue branch, and
					// TickGame removes the same four when it returns to the title.
					World.AddChild(SpriteBatchMap);
					World.AddChild(Player);
					World.AddChild(SpriteBatchEnemy);
					World.AddChild(SpriteBatchTama);
					
					Scheduler.Instance.Unschedule(this.Scene, TickTitle);
					// Swapping the tick methods is the switch from title to play; from the next
					// update only TickGame runs for this scene.
					Scheduler.Instance.Schedule(this.Scene, TickGame, (0.0f), false);
					
					// sound
					UI.SoundLoad();
					
					// Running one game tick right away puts the camera on the new player before
					// the stage start mode is set.
					TickGame(0.0f);
					
					// Player Rand Init
					if(Random == null)
					{
						// The seed is this title tick's dt in microseconds modulo 1000, so it lies
						// in 0..999; a dt of 0.016667 gives 16667 % 1000 = 667.
						Random = new Random( (int)(dt * 1000000)%1000);
					}
					// Mode
					UI.GameModeStageStart();
					/*
					 * ゲーム開始時処理
					 */
				}
				else if( ( (FlgEnter && UI.Title.MenuCursorItiY==1 && UI.Title.MenuCursorItiX==0)||
				    ( UI.Title.TitleMenuLabels[1].Position.X < Teni.X 
				        && Teni.X < UI.Title.TitleMenuLabels[1].Position.X + UI.Title.TitleMenuLabels[1].Text.Length*14 
				        &&  UI.Title.TitleMenuLabels[1].Position.Y <Teni.Y  
				        && Teni.Y < UI.Title.TitleMenuLabels[1].Position.Y + 40 ) )
				    && Save.IntContinueStage > 1 && Save.IntContinueStage < 16)
				{
					/*
					 * Continue
					 */
				//Sound
					Support.SoundSystem.Instance.Play("Kettei00.WAV");
					
				//pr
					LoadingNode.AllVisible(true);
					
				// Player
					Player = new Player();
					Player.Visible = false;

					World.AddChild(SpriteBatchMap);
					World.AddChild(Player);
					World.AddChild(SpriteBatchEnemy);
					World.AddChild(SpriteBatchTama);
					
					Scheduler.Instance.Unschedule(this.Scene, TickTitle);
					Scheduler.Instance.Schedule(this.Scene, TickGame, (0.0f), false);
					
					TickGame(0.0f);
					
					// Player Rand Init
					if(Random == null)
					{
						Random = new Random( (int)(dt * 1000000)%1000);
					}
					// Mode
					UI.GameModeContinueStage();
					
					/*
					 * Continue END
					 */
				}
				else if( (FlgEnter && UI.Title.MenuCursorItiY==2 && UI.Title.MenuCursorItiX==0)||
				    ( UI.Title.TitleMenuLabels[2].Position.X < Teni.X 
				        && Teni.X < UI.Title.TitleMenuLabels[2].Position.X + UI.Title.TitleMenuLabels[2].Text.Length*14 
				        &&  UI.Title.TitleMenuLabels[2].Position.Y <Teni.Y  
				        && Teni.Y < UI.Title.TitleMenuLabels[2].Position.Y + 40 ) )
				{
					/*
					 * ストア					 */
					
					//pr
					Game.Instance.LoadingNode.AllVisible(true);
					
					Game.Instance.LoadingNode.subLoadingAnime();
					
				// UISystem
					UISystem.Initialize(AppMain.graphics);

					Game.Instance.LoadingNode.subLoadingAnime();
					
					// store
					store = new MyStore(null, null);

					Game.Instance.LoadingNode.subLoadingAnime();

    				// The store is shown as a UISystem scene after UISystem has been initialised
    				// with the app's graphics context.
    				UISystem.SetScene(store, null);
    				
    				// pr
					Game.Instance.LoadingNode.AllVisible(false);
					/*
					 * ストア、終了
					 */
				}
				else if( (FlgEnter && UI.Title.MenuCursorItiY==0 && UI.Title.MenuCursorItiX==1)||
				    ( UI.Title.TitleMenuLabels[3].Position.X < Teni.X 
				        && Teni.X < UI.Title.TitleMenuLabels[3].Position.X + UI.Title.TitleMenuLabels[3].Text.Length*14 
				        &&  UI.Title.TitleMenuLabels[3].Position.Y <Teni.Y  
				        && Teni.Y < UI.Title.TitleMenuLabels[3].Position.Y + 40 ) )
				{
					//Ranking Mode
					UI.Title.FlgRanking = true;
					// Each submenu is entered by setting its flag, then calling TitleMenuVisible
					// and the submenu's own visibility and label setup.
					UI.Title.TitleMenuVisible();
					UI.Title.RankVisivle();
					UI.Title.RankLabel();
				}
				else if( (FlgEnter && UI.Title.MenuCursorItiY==1 && UI.Title.MenuCursorItiX==1 )
				    ||  (UI.Title.TitleMenuLabels[4].Position.X < Teni.X 
				        && Teni.X < UI.Title.TitleMenuLabels[4].Position.X + UI.Title.TitleMenuLabels[4].Text.Length*14 
				        &&  UI.Title.TitleMenuLabels[4].Position.Y <Teni.Y  
				        && Teni.Y < UI.Title.TitleMenuLabels[4].Position.Y + 40 ) )
				{
				//Customize Mode
					UI.Title.FlgCustomize = true;
					UI.Title.TitleMenuVisible();
					UI.Title.CustomizeVisible();
					UI.Title.CustomizeCursorItiInit();
					UI.Title.CustomizeInit();
					UI.Title.CustomizeLabel();
				}
				else if( (FlgEnter && UI.Title.MenuCursorItiY==2 && UI.Title.MenuCursorItiX==1 )
				    ||( UI.Title.TitleMenuLabels[5].Position.X < Teni.X 
				        && Teni.X < UI.Title.TitleMenuLabels[5].Position.X + UI.Title.TitleMenuLabels[5].Text.Length*14 
				        &&  UI.Title.TitleMenuLabels[5].Position.Y <Teni.Y  
				        && Teni.Y < UI.Title.TitleMenuLabels[5].Position.Y + 40 ) )
				{
				//Help & Credit
					UI.Title.FlgHelpCredit = true;
					UI.Title.TitleMenuVisible();
					UI.Title.HelpCreditVisible();
				}
				
			}
			else if(UI.Title.FlgTitleMenu && UI.Title.FlgHelpCredit)
			{
			//Help & Credit
				Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i Teni = PlayerInput.vec2Touch();
				bool FlgEnter = PlayerInput.MenuEnter();
				// && binds tighter than ||, so this closes on Enter or on a touch whose X and Y
				// are both non-zero; a reading with either coordinate 0 does not count as a touch.
				if(0!=Teni.X && 0 !=Teni.Y || FlgEnter)
				{
					// Closing also clears FlgTitleMenu, so the title goes back to waiting for any
					// button once the 60 skipped ticks have passed.
					IntOneScan = 60;
					UI.Title.FlgHelpCredit = false;
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.HelpCreditVisible();
				}
			}
			else if(UI.Title.FlgTitleMenu && UI.Title.FlgRanking)
			{
			//Ranking
				Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i Teni = PlayerInput.vec2Touch();
				bool FlgEnter = PlayerInput.MenuEnter();
				if(0!=Teni.X && 0 !=Teni.Y || FlgEnter)
				{
					IntOneScan = 60;
					UI.Title.FlgRanking = false;
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.RankVisivle();
				}
			}
			else if(UI.Title.FlgTitleMenu && UI.Title.FlgCustomize)
			{
			//Customize
				Sce.PlayStation.HighLevel.GameEngine2D.Base.Vector2i Teni = PlayerInput.vec2Touch();
				bool FlgEnter = PlayerInput.MenuEnter();
				
				// The customize cursor moves on rows 0..CustomizeCursorItiYMax and wraps like the
				// main menu; row 0 is OK, 1 cancel, 2 HP, 3 bombs and 4 laser.
				if(PlayerInput.MenuDownButton())
				{
					UI.Title.CustomizeCursorItiY ++;
					if(UI.Title.CustomizeCursorItiY>Title.CustomizeCursorItiYMax)
					{
						UI.Title.CustomizeCursorItiY = 0;
					}
				}
				
				if(PlayerInput.MenuUpButton())
				{
					UI.Title.CustomizeCursorItiY --;
					if(UI.Title.CustomizeCursorItiY<0)
					{
						UI.Title.CustomizeCursorItiY = Title.CustomizeCursorItiYMax;
					}
				}
				
				// These row checks are separate ifs, not an else chain, so one tick can both close
				// the screen and change a value.
				if(FlgEnter && UI.Title.CustomizeCursorItiY==0 ||
				    (UI.Title.CustomizeLabels[0].Position.X < Teni.X 
				     && Teni.X < UI.Title.CustomizeLabels[0].Position.X + UI.Title.CustomizeLabels[0].Text.Length*14 
				     &&  UI.Title.CustomizeLabels[0].Position.Y <Teni.Y  
				     && Teni.Y < UI.Title.CustomizeLabels[0].Position.Y + 40 ) )
				{
					IntOneScan = 60;
					
					// Only OK calls CustomizeOK and Save.CustomizeSave; the cancel row below
					// closes the same way without either call.
					UI.Title.CustomizeOK();
					UI.Title.FlgCustomize = false;
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.CustomizeVisible();
					UI.Title.CursorItiInit();
					
					Save.CustomizeSave();

				}
				if(FlgEnter && UI.Title.CustomizeCursorItiY==1 ||
				    (UI.Title.CustomizeLabels[1].Position.X < Teni.X 
				     && Teni.X < UI.Title.CustomizeLabels[1].Position.X + UI.Title.CustomizeLabels[1].Text.Length*14 
				     &&  UI.Title.CustomizeLabels[1].Position.Y <Teni.Y  
				     && Teni.Y < UI.Title.CustomizeLabels[1].Position.Y + 40 ) )
				{
					IntOneScan = 60;
					UI.Title.FlgCustomize = false;
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.CustomizeVisible();
					UI.Title.CursorItiInit();

				}
				if(PlayerInput.MenuRightButton() && UI.Title.CustomizeCursorItiY==2 || 
				    (UI.Title.CustomizeLabels[2].Position.X < Teni.X 
				     && Teni.X < UI.Title.CustomizeLabels[2].Position.X + UI.Title.CustomizeLabels[2].Text.Length*14 
				     &&  UI.Title.CustomizeLabels[2].Position.Y <Teni.Y  
				     && Teni.Y < UI.Title.CustomizeLabels[2].Position.Y + 40 ) )
				{
					
					// HP goes up in steps of 10 and is capped at IntHPUpMax; with a cap of 50, a
					// value of 45 becomes 55 and is clamped to 50. Touching this label only ever
					// raises it, because the decrease below is reached by the pad alone.
					UI.Title.IntHPUP +=10;
					if(Instance.ObjCustomize.IntHPUpMax < UI.Title.IntHPUP)
					{
						UI.Title.IntHPUP = Instance.ObjCustomize.IntHPUpMax;
					}
					UI.Title.CustomizeLabel();
				}
				if(PlayerInput.MenuLeftButton() && UI.Title.CustomizeCursorItiY==2 )
				{
					UI.Title.IntHPUP -=10;
					if(UI.Title.IntHPUP < 0)
					{
						UI.Title.IntHPUP = 0;
					}
					UI.Title.CustomizeLabel();
				}

				if(PlayerInput.MenuRightButton() && UI.Title.CustomizeCursorItiY==3 ||
				    (UI.Title.CustomizeLabels[3].Position.X < Teni.X 
				     && Teni.X < UI.Title.CustomizeLabels[3].Position.X + UI.Title.CustomizeLabels[3].Text.Length*14 
				     &&  UI.Title.CustomizeLabels[3].Position.Y <Teni.Y  
				     && Teni.Y < UI.Title.CustomizeLabels[3].Position.Y + 40 ) )
				{
					
					// The bomb count moves one at a time between 0 and BytBombCountUpMax.
					UI.Title.BytBombAdd ++;
					if(Instance.ObjCustomize.BytBombCountUpMax < UI.Title.BytBombAdd)
					{
						UI.Title.BytBombAdd = Instance.ObjCustomize.BytBombCountUpMax;
					}
					UI.Title.CustomizeLabel();
				}
				if(PlayerInput.MenuLeftButton() && UI.Title.CustomizeCursorItiY==3 )
				{
					if(UI.Title.BytBombAdd > 0)
					{
						UI.Title.BytBombAdd --;
					}
					UI.Title.CustomizeLabel();
				}
				
				if(PlayerInput.MenuRightButton() && UI.Title.CustomizeCursorItiY==4 || 
				    (UI.Title.CustomizeLabels[4].Position.X < Teni.X 
				     && Teni.X < UI.Title.CustomizeLabels[4].Position.X + UI.Title.CustomizeLabels[4].Text.Length*14 
				     &&  UI.Title.CustomizeLabels[4].Position.Y <Teni.Y  
				     && Teni.Y < UI.Title.CustomizeLabels[4].Position.Y + 40 ) )
				{
					// The laser value goes up in steps of 10, capped at IntLaser00CountUpMax, and
					// the left button takes off 10 while it is above 0.
					UI.Title.IntLaserUP +=10;
					if(Instance.ObjCustomize.IntLaser00CountUpMax < UI.Title.IntLaserUP)
					{
						UI.Title.IntLaserUP = Instance.ObjCustomize.IntLaser00CountUpMax;
					}
					UI.Title.CustomizeLabel();
				}
				if(PlayerInput.MenuLeftButton() && UI.Title.CustomizeCursorItiY==4 )
				{
					if(UI.Title.IntLaserUP > 0)
					{
						UI.Title.IntLaserUP -=10;
					}
					UI.Title.CustomizeLabel();
				}
				
			}
			
			// Records this tick's pad state so the next tick's button checks can be compared
			// against it.
			PlayerInput.MaePadState();
		}
		
		/// <summary>
		/// Name entry for a new ranking score. Until the ranking node reports the edit finished, up
		/// and down change the current character by +1 and -1, right or Enter moves to the next
		/// position and left moves back; after that, right or Enter commits the entry and left goes
		/// back into editing.
		/// </summary>
		private void RankingOpe()
		{
			// The edit label is redrawn every tick from the pending score and the current cursor
			// position.
			UI.Title.RankInEditLabel(ScoreRanking.strNewRankingScore,Game.Instance.ScoreRankingNode.GetIntNameIti(),true,true);
			
			if( !Game.Instance.ScoreRankingNode.IsNameEditEnd() )
			{
				if(PlayerInput.MenuDownButton(true) )
				{
					Game.Instance.ScoreRankingNode.NameEdit(-1);
				}
				
				if(PlayerInput.MenuUpButton(true) )
				{
					Game.Instance.ScoreRankingNode.NameEdit(+1);
				}
				
				if(PlayerInput.MenuRightButton() || PlayerInput.MenuEnter() )
				{
					Game.Instance.ScoreRankingNode.NameItiEdit(+1);
				}
				
				if(PlayerInput.MenuLeftButton() )
				{
					Game.Instance.ScoreRankingNode.NameItiEdit(-1);
				}
			}
			else
			{
				if(PlayerInput.MenuRightButton() || PlayerInput.MenuEnter() )
				{
				//Show Ranking
					IntOneScan = 60;
					
					UI.Title.FlgTitleMenu = false;
					UI.Title.FlgRankInNameEdit = false;
					UI.Title.TitleMenuVisible();
					UI.Title.RankInNameEditVisivle();
					
					// The pending score is parsed back from its string form and inserted with the
					// edited name before the ranking is saved.
					Game.Instance.ScoreRankingNode.ScoreSort(long.Parse(ScoreRanking.strNewRankingScore),Game.Instance.ScoreRankingNode.GetEditedName());
					
					Save.ScoreSave();
				}
				
				if(PlayerInput.MenuLeftButton() )
				{
					Game.Instance.ScoreRankingNode.NameItiEdit(-1);
				}
			}
		}
		
		
		/// <summary>
		/// Play loop. Order per tick: camera, sound waits, map, shots, enemy merge check, map
		/// change, then the game-over and clear checks that can switch back to the title.
		/// </summary>
		public void TickGame(float dt)	//dt は scheduler.updateで取得したタイマー値を格納して変数。描画とか座標とかいろいろ使える
		{
			// The camera is read from the Director's current scene; the one actually moved is
			// this.Scene's, and both are the same only while this scene is current.
			var camera = (Camera2D)(Director.Instance.CurrentScene.Camera);	//Cameraの座標が格納されてる。
			
			//Cameraの処理
			Vector2 vecPlayerCenter = GameEntity.GetCollisionCenter(Player.BodySprite);
			CameraTarget = new Vector2(vecPlayerCenter.X ,vecPlayerCenter.Y );
			var vecCameraVektor = CameraTarget - camera.Center;
			((Camera2D)this.Scene.Camera).Center = CameraTarget;
			
			//Wave
			if(EnemyTama00.IntTamaOtoWait > 0)
			{
				EnemyTama00.IntTamaOtoWait--;
			}
			if(EffectBakuhatu.IntBakuhatuOtoWait > 0)
			{
				EffectBakuhatu.IntBakuhatuOtoWait--;
			}
			if(EffectBakuhatu.IntHit00OtoWait > 0)
			{
				EffectBakuhatu.IntHit00OtoWait--;
			}
			if(EffectBakuhatu.IntHit01OtoWait > 0)
			{
				EffectBakuhatu.IntHit01OtoWait--;
			}
			
			Map.MapDraw();
			
			if(EnemyTama00.EnemyTama00s != null)
			{
				EnemyTama00.EnemyTama00s.Tick();
			}
			
			if(EnemyAmebaSmall.EnemyAmebaSmalls != null)
			{
				// The loop stops at the first small enemy for which AmebaGattai returns true, so
				// this check succeeds at most once per tick.
				foreach(EnemyAmebaSmall Ame in EnemyAmebaSmall.EnemyAmebaSmalls)
				{
					if(EnemyAmebaSmall.AmebaGattai(Ame.Position) )
					{
						break;
					}
					
				}
			}
			
			if(FlgMapChange)
			{
				FlgMapChange = false;
				LoadingNode.AllVisible(true);
				
				UI.GameModeStage();//表示時に最新の情報に更新
				
			}
			
			//GameOver
			if(Instance.Player.IntHP <= 0)
			{
				Instance.UI.GameOverSprite.Visible = true;
				Instance.UI.PressStartBtnLabel.Visible = true;
				MusicSystem.Instance.StopAll();
				if(PlayerInput.PauseButton())
				{
					// Leaving a finished game resets the stage to 1 rather than to the
					// constructor's 0.
					Instance.IntStage = 1;
				
					Instance.UI.AllVisible(false);
					LoadingNode.AllVisible(true);
					
					UI.GameModeInit();					

					Instance.UI.GameOverSprite.Visible = false;
					Instance.UI.PressStartBtnLabel.Visible = false;
					Scheduler.Instance.Unschedule(this.Scene, TickGame);
					Scheduler.Instance.Schedule(this.Scene, TickTitle, (0.0f), false);
					
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.CursorItiInit();
					
					UI.TitleMode();
					
					IntOneScan = 60;
					// Everything is saved before the player is torn down, and the score is copied
					// to a string before Player.Die runs.
					Save.AllSave();
					
					string StrScore =Player.LngScore.ToString();
					
					Player.Die();
					
					// false passes no cleanup, and the batch fields stay set, so the next new game
					// adds these same objects back to World.
					World.RemoveChild(SpriteBatchMap, false);
					World.RemoveChild(Player, false);
					World.RemoveChild(SpriteBatchEnemy, false);
					World.RemoveChild(SpriteBatchTama, false);

				// pr
					Instance.LoadingNode.AllVisible(true);

					Instance.LoadingNode.subLoadingAnime();
					
					Instance.LoadingNode.AllVisible(false);
					
				//ランキング登録判定
					if(Instance.ScoreRankingNode.IsRankIn(long.Parse(StrScore) ))
					{
						Instance.ScoreRankingNode.NameInit(StrScore);
						UI.Title.FlgRankInNameEdit = true;
						IntOneScan = 60;			//始めだけ課題にならないための時間稼ぎ
						UI.Title.TitleMenuVisible();
						UI.Title.RankInNameEditVisivle();
						UI.Title.RankInEditLabel(ScoreRanking.strNewRankingScore,Game.Instance.ScoreRankingNode.GetIntNameIti(),true,true);
					}
				}
			}
			
			// Runs after the game-over block in the same tick; because game over sets IntStage to
			// 1, the two screens cannot both act on one press.
			if(Instance.IntStage == CIntStageLast)
			{
				//ゲームクリア
				Instance.UI.GameClearSprite.Visible = true;
				Instance.UI.PressStartBtnLabel.Visible = true;
				if(PlayerInput.PauseButton())
				{
					// Unlike game over, the music here stops only when the button is pressed, and
					// the loading overlay is hidden without calling subLoadingAnime.
					Support.MusicSystem.Instance.StopAll();
					
					Instance.IntStage = 1;
					
					Instance.UI.AllVisible(false);
					LoadingNode.AllVisible(true);
					Instance.UI.GameModeInit();
					
					Instance.UI.GameClearSprite.Visible = false;
					Instance.UI.PressStartBtnLabel.Visible = false;
					Scheduler.Instance.Unschedule(this.Scene, TickGame);
					Scheduler.Instance.Schedule(this.Scene, TickTitle, (0.0f), false);
					
					UI.Title.FlgTitleMenu = false;
					UI.Title.TitleMenuVisible();
					UI.Title.CursorItiInit();
					
					UI.TitleMode();
					
					IntOneScan = 60;
					Save.AllSave();
					string StrScore = Player.LngScore.ToString();
					
					Player.Die();
					
					World.RemoveChild(SpriteBatchMap, false);
					World.RemoveChild(Player, false);
					World.RemoveChild(SpriteBatchEnemy, false);
					World.RemoveChild(SpriteBatchTama, false);

				// pr
					Instance.LoadingNode.AllVisible(false);
					
				//ランキング登録判定
					if(Instance.ScoreRankingNode.IsRankIn(long.Parse(StrScore) ))
					{
						Instance.ScoreRankingNode.NameInit(StrScore);
						
						UI.Title.FlgRankInNameEdit = true;
						IntOneScan = 60;			//始めだけ課題にならないための時間稼ぎ
						UI.Title.TitleMenuVisible();
						UI.Title.RankInNameEditVisivle();
						UI.Title.RankInEditLabel(ScoreRanking.strNewRankingScore,Game.Instance.ScoreRankingNode.GetIntNameIti(),true,true);
					}
				}
			}
		}
		
		public void FrameUpdate()
		{
		}
		/// <summary>
		/// Registered as World's AdHocDraw in the constructor; its body is empty, so it draws
		/// nothing extra for the layer.
		/// </summary>
		public void DrawWorld()
		{
		}
	}
}
