/*
 * Builds and drives the title screen node: one set of sprites and labels is created once, and
 * their visibility is switched for each screen state. Callers set the Flg fields and then call the
 * visibility methods. Those methods read the flags to show or hide the press-any-key prompt, the
 * menu, help and credits, customization, the ranking and ranking name entry. A repeating action
 * hosted on TitleSprite moves the cursor and reads the cursor index fields on every tick, so
 * changing those fields moves it. Customize values are edited in working copies that CustomizeInit
 * loads, CustomizeLabel draws and CustomizeOK stores.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace TowerAndShooting2
{
	public class Title : Node
	{
		public SpriteTile TitleSprite { get; set; }

		public SpriteTile CopSprite { get; set; }

		public SpriteTile CursorSprite { get; set; }

		public Label PressAnyKeyLabel { get; set; }
		
		public Label RankInScoreLabel { get; set; }
		public Label RankInEditNameLabel { get; set; }
		public Label RankInPlusKeyLabel { get; set; }
		public Label RankInMinusKeyLabel { get; set; }

		public Label PleaseDLCLabel { get; set; }
		
		public Sequence CursorSequence { get; set; }

		public SpriteTile CreditSprite { get; set; }
		public SpriteTile HelpSprite { get; set; }
		public SpriteTile HelpKeySprite { get; set; }
		public SpriteTile HelpItemSprite { get; set; }
		public SpriteTile RuleSprite { get; set; }

		/// <summary>
		/// Menu label i sits at column i / 3 and row i % 3, so the label beside the cursor is
		/// MenuCursorItiX * 3 + MenuCursorItiY; for X 1 and Y 1 that is 4, Customize.
		/// </summary>
		public Label[] TitleMenuLabels;
		public Label[] CustomizeLabels;
		public Label[] RankLabels;
		
		/// <summary>
		/// Largest cursor indices: menu rows 0 to 2 and columns 0 to 1 cover the six menu labels,
		/// and customize rows 0 to 4 cover the five customize labels.
		/// </summary>
		public const int MenuCursorItiYMax = 2;
		public const int MenuCursorItiXMax = 1;
		public const int CustomizeCursorItiYMax = 4;

		/// <summary>
		/// TitleMenuVisible checks these in a fixed order: help and credit, customize, ranking,
		/// name entry, then title menu. With all of them false, the press-any-key screen shows.
		/// </summary>
		public bool FlgTitleMenu;
		public bool FlgHelpCredit;
		public bool FlgCustomize;
		public bool FlgRanking;
		public bool FlgRankInNameEdit;
		
		public int MenuCursorItiY;
		public int MenuCursorItiX;
		
		public int CustomizeCursorItiY;

		/// <summary>
		/// Base position for menu row 0, column 0; the cursor action reads it on every tick, so a
		/// new value moves the cursor at once.
		/// </summary>
		public Vector2 MenuCursorOffset;
		
		/// <summary>
		/// Working copies edited on the customize screen; ObjCustomize keeps its own values until
		/// CustomizeOK copies these back.
		/// </summary>
		public int IntHPUP;
		public byte BytBombAdd;
		public int IntLaserUP;
		
		/// <summary>
		/// Bob phase in radians, kept at or below 2π by subCoursolIti.
		/// </summary>
		private double DblCoursolItiOmega = 0;
		
		/// <summary>
		/// Runs inside Game's constructor, before Game.Instance is set, so nothing here reads it.
		/// Positions are in the title camera's space (960x544, y up), the space vec2Touch returns.
		/// </summary>
		public Title()
		{
			TitleSprite = Support.TiledSpriteFromFile("/Application/assets/Title.png", 1, 1);
			TitleSprite.Position = new Vector2(160.0f, 320.0f);
			CopSprite = Support.TiledSpriteFromFile("/Application/assets/Copyright.png", 1, 1);
			CopSprite.Position = new Vector2(288.0f, 0.0f);
			CursorSprite = Support.TiledSpriteFromFile("/Application/assets/TitleCursor.png", 1, 1);
			
			HelpSprite = Support.TiledSpriteFromFile("/Application/assets/Help.png", 1, 1);
			HelpSprite.Position = new Vector2(288.0f, 472.0f);
			RuleSprite = Support.TiledSpriteFromFile("/Application/assets/Rule.png", 1, 1);
			RuleSprite.Position = new Vector2(16.0f, 336.0f);
			HelpKeySprite = Support.TiledSpriteFromFile("/Application/assets/HelpKey.png", 1, 1);
			HelpKeySprite.Position = new Vector2(16.0f, 72.0f);
			HelpItemSprite = Support.TiledSpriteFromFile("/Application/assets/HelpItem.png", 1, 1);
			HelpItemSprite.Position = new Vector2(496.0f, 208.0f);
			CreditSprite = Support.TiledSpriteFromFile("/Application/assets/Credit.png", 1, 1);
			CreditSprite.Position = new Vector2(496.0f, 72.0f);
			
			// The title labels share one FontMap, built as UI builds its own; TextTerm disposes it.
			var ttfFont = new Sce.PlayStation.Core.Imaging.Font("/Application/assets/fonts/ume-tgo5.ttf",24);
			var map = new FontMap( ttfFont , 512) ;
			
			// Each label sits 40 px right of its cursor spot (the cursor is 32 px square) and 4 px
			// up, so its touch box (Text.Length*14 wide, 40 high from Position) covers the text.
			PressAnyKeyLabel = NewLabel("Press Any Key", map, 390.0f, 140.0f);
			
			// The menu cursor starts at (250, 200): columns 250 px apart, rows 50 px down.
			string[] strMenu = {"New Game", "Continue", "Store", "Ranking", "Customize", "Help & Credit"};
			TitleMenuLabels = new Label[strMenu.Length];
			for(int i = 0; i < TitleMenuLabels.Length; i++)
			{
				// For i = 4, Customize, this gives x 290 + 1 * 250 = 540 and y 204 - 1 * 50 = 154,
				// which is 40 right of and 4 above the cursor spot (500, 150).
				TitleMenuLabels[i] = NewLabel(strMenu[i], map, 290.0f + i / 3 * 250, 204.0f - i % 3 * 50);
			}
			
			// The customize cursor is at x 250, rows from y 400 down by 50; CustomizeLabel writes 2 to 4.
			CustomizeLabels = new Label[5];
			for(int i = 0; i < CustomizeLabels.Length; i++)
			{
				// Row i matches customize cursor row i: 404 - i * 50 against the cursor's 400 - i
				// * 50.
				CustomizeLabels[i] = NewLabel("", map, 290.0f, 404.0f - i * 50);
			}
			CustomizeLabels[0].Text = "OK";
			CustomizeLabels[1].Text = "Cancel";
			PleaseDLCLabel = NewLabel("Raise the maximums with upgrades from the Store", map, 150.0f, 130.0f);
			
			// Below the title image, which stays shown with the ranking and the name entry.
			RankLabels = new Label[5];
			for(int i = 0; i < RankLabels.Length; i++)
			{
				RankLabels[i] = NewLabel("", map, 330.0f, 260.0f - i * 45);
			}
			
			// The +/- markers are padded past "Name Edit : ", so they share its x.
			RankInScoreLabel = NewLabel("", map, 250.0f, 250.0f);
			RankInPlusKeyLabel = NewLabel("", map, 250.0f, 195.0f);
			RankInEditNameLabel = NewLabel("", map, 250.0f, 165.0f);
			RankInMinusKeyLabel = NewLabel("", map, 250.0f, 135.0f);
			
			AddChild(TitleSprite);
			AddChild(CopSprite);
			AddChild(HelpSprite);
			AddChild(RuleSprite);
			AddChild(HelpKeySprite);
			AddChild(HelpItemSprite);
			AddChild(CreditSprite);
			AddChild(CursorSprite);
			AddChild(PressAnyKeyLabel);
			for(int i = 0; i < TitleMenuLabels.Length; i++)
			{
				AddChild(TitleMenuLabels[i]);
			}
			for(int i = 0; i < CustomizeLabels.Length; i++)
			{
				AddChild(CustomizeLabels[i]);
			}
			AddChild(PleaseDLCLabel);
			for(int i = 0; i < RankLabels.Length; i++)
			{
				AddChild(RankLabels[i]);
			}
			AddChild(RankInScoreLabel);
			AddChild(RankInPlusKeyLabel);
			AddChild(RankInEditNameLabel);
			AddChild(RankInMinusKeyLabel);
			
			// All flags are false here, so this is the press-any-key screen with the rest hidden.
			TitleMenuVisible();
			// Each of these only reads flags and sets visibility, so their order here does not
			// matter.
			HelpCreditVisible();
			CustomizeVisible();
			RankVisivle();
			RankInNameEditVisivle();
			
			// Starts the cursor animation and makes the cursor visible.
			CursorItiInit();
		}
		
		private static Label NewLabel(string strText, FontMap map, float x, float y)
		{
			var label = new Label(strText, map);
			label.Scale = new Vector2(1.0f);
			label.Position = new Vector2(x, y);
			return label;
		}
				
		/// <summary>
		/// Puts the menu cursor on column 0, row 0, which is New Game.
		/// </summary>
		public void Init()
		{
			MenuCursorItiY = 0;
			MenuCursorItiX = 0;
		}
		
		/// <summary>
		/// Runs once per cycle of the cursor action; 13 steps of 0.5 pass one full sine period.
		/// </summary>
		private void subCoursolIti()
		{
			// The phase grows by 0.5 radians each tick and wraps by a full turn once it passes 2π.
			// The value goes to FMath.Sin unchanged.
			DblCoursolItiOmega = DblCoursolItiOmega + 0.5;
			if(DblCoursolItiOmega > 2 * Math.PI)
			{
				// Subtracting instead of zeroing keeps the overshoot, so 6.5 becomes about 0.217
				// and the bob does not jump.
				DblCoursolItiOmega -= 2 * Math.PI;
			}
		}
		
		/// <summary>
		/// Sets the title image, prompt, cursor and menu labels for the current flags, checked in
		/// order. The first flag that is true decides the result and later flags are ignored.
		/// </summary>
		public void TitleMenuVisible()
		{
			if(FlgHelpCredit)
			{
				PressAnyKeyLabel.Visible = false;
				CursorSprite.Visible = false;
				for(int i = 0; i < TitleMenuLabels.Length; i++)
				{
					TitleMenuLabels[i].Visible = false;
				}
				TitleSprite.Visible = false;
			}
			else
			{
				// Customize leaves the cursor alone, because CustomizeCursorItiInit reuses
				// CursorSprite for its own rows.
				if(FlgCustomize)
				{
					PressAnyKeyLabel.Visible = false;
					for(int i = 0; i < TitleMenuLabels.Length; i++)
					{
						TitleMenuLabels[i].Visible = false;
					}
					TitleSprite.Visible = false;
				}
				else
				{	
					// Ranking and name entry leave TitleSprite's visibility as the previous state
					// set it.
					if(FlgRanking)
					{
						PressAnyKeyLabel.Visible = false;
						CursorSprite.Visible = false;
						for(int i = 0; i < TitleMenuLabels.Length; i++)
						{
							TitleMenuLabels[i].Visible = false;
						}
					}
					else
					{
						if(FlgRankInNameEdit)
						{
							PressAnyKeyLabel.Visible = false;
							CursorSprite.Visible = false;
							for(int i = 0; i < TitleMenuLabels.Length; i++)
							{
								TitleMenuLabels[i].Visible = false;
							}
						}
						else
						{
							if(FlgTitleMenu)
							{
								TitleSprite.Visible = true;
								PressAnyKeyLabel.Visible = false;
				
								// Anchor for menu column 0, row 0; Init then zeroes the indices so
								// the cursor starts on New Game.
								MenuCursorOffset = new Vector2(250, 200);
			
								for(int i = 0; i < TitleMenuLabels.Length; i++)
								{
									TitleMenuLabels[i].Visible = true;
								}
					
								Init();
							}
							else
							{
								TitleSprite.Visible = true;
								PressAnyKeyLabel.Visible = true;
								CursorSprite.Visible = true;
				
								// With a 960x544 display this is (350, 136), 40 px left of and 4
								// px below the Press Any Key label.
								MenuCursorOffset = new Vector2(AppMain.DispWidth / 8f * 3f + 50 - 60, AppMain.DispHeight / 4f);
			
								Init();
							
								for(int i = 0; i < TitleMenuLabels.Length; i++)
								{
									TitleMenuLabels[i].Visible = false;
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The five help and credit sprites always share FlgHelpCredit's state.
		/// </summary>
		public void HelpCreditVisible()
		{
			if(FlgHelpCredit)
			{
				HelpSprite.Visible = true;
				HelpKeySprite.Visible = true;
				HelpItemSprite.Visible = true;
				CreditSprite.Visible = true;
				RuleSprite.Visible = true;
			}
			else
			{
				HelpSprite.Visible = false;
				HelpKeySprite.Visible = false;
				HelpItemSprite.Visible = false;
				CreditSprite.Visible = false;
				RuleSprite.Visible = false;
			}
		}
		
		/// <summary>
		/// The customize rows and the store hint show or hide together with FlgCustomize.
		/// </summary>
		public void CustomizeVisible()
		{
			if(FlgCustomize)
			{
				for(int i = 0; i < CustomizeLabels.Length; i++)
				{
					CustomizeLabels[i].Visible = true;
				}
				PleaseDLCLabel.Visible = true;
			}
			else
			{
				for(int i = 0; i < CustomizeLabels.Length; i++)
				{
					CustomizeLabels[i].Visible = false;
				}
				PleaseDLCLabel.Visible = false;
			}
		}
		
		public void RankVisivle()
		{
			if(FlgRanking)
			{	
				for(int i = 0; i < RankLabels.Length; i++)
				{
					RankLabels[i].Visible = true;
				}
			}
			else
			{	
				for(int i = 0; i < RankLabels.Length; i++)
				{
					RankLabels[i].Visible = false;
				}
			}
		}
		
		/// <summary>
		/// The score line, the name line and both markers follow FlgRankInNameEdit; RankInEditLabel
		/// can then hide the markers one at a time.
		/// </summary>
		public void RankInNameEditVisivle()
		{
			if(FlgRankInNameEdit)
			{
				RankInScoreLabel.Visible = true;
				RankInEditNameLabel.Visible = true;
				RankInPlusKeyLabel.Visible = true;
				RankInMinusKeyLabel.Visible = true;
			}
			else
			{
				RankInScoreLabel.Visible = false;
				RankInEditNameLabel.Visible = false;
				RankInPlusKeyLabel.Visible = false;
				RankInMinusKeyLabel.Visible = false;
			}
		}

		/// <summary>
		/// Resets the customize cursor to row 0, OK, and loads the stored values. Because it reads
		/// Game.Instance, it cannot run from the constructor.
		/// </summary>
		public void CustomizeInit()
		{
			CustomizeCursorItiY = 0;
			
			IntHPUP = Game.Instance.ObjCustomize.IntHPUp;
			BytBombAdd = Game.Instance.ObjCustomize.BytBombCountUp;
			IntLaserUP = Game.Instance.ObjCustomize.IntLaser00CountUp;
		}
		
		/// <summary>
		/// Writes rows 2 to 4 as current / maximum, so IntHPUP 2 with IntHPUpMax 5 reads "HP UP 2 /
		/// 5". The maximums are read from ObjCustomize on each call.
		/// </summary>
		public void CustomizeLabel()
		{	
			CustomizeLabels[2].Text = "HP UP " 
										+ IntHPUP.ToString() 
										+ " / " + Game.Instance.ObjCustomize.IntHPUpMax.ToString();

			CustomizeLabels[3].Text = "Bomb Add " 
										+ BytBombAdd.ToString() 
										+ " / " + Game.Instance.ObjCustomize.BytBombCountUpMax.ToString();
										
			CustomizeLabels[4].Text = "Laser Add " 
										+ IntLaserUP.ToString() 
										+ " / " + Game.Instance.ObjCustomize.IntLaser00CountUpMax.ToString();
									
		}
		
		/// <summary>
		/// Copies the working values into ObjCustomize exactly as they are, with no range check
		/// here.
		/// </summary>
		public void CustomizeOK()
		{
			Game.Instance.ObjCustomize.IntHPUp = IntHPUP;
			Game.Instance.ObjCustomize.BytBombCountUp = BytBombAdd;
			Game.Instance.ObjCustomize.IntLaser00CountUp = IntLaserUP;
		}
	
		/// <summary>
		/// Fills one label per ranking entry, so LngScores may hold at most five entries, the
		/// length of RankLabels, and strNames needs at least as many. A first-place score of 1234
		/// gives "1 :     1234 : " followed by the name. PadLeft right-aligns scores of up to 8
		/// digits and leaves longer ones whole.
		/// </summary>
		public void RankLabel()
		{
			for(int i = 0; i < ScoreRanking.LngScores.Length; i++)
			{
				RankLabels[i].Text = (i + 1).ToString()
										+ " : "
										+ ScoreRanking.LngScores[i].ToString().PadLeft(8)
										+ " : "
										+ ScoreRanking.strNames[i].ToString();
			}
		}
		
		public void RankInEditLabel(string strScore, int intEditIti, bool flgPlusKey, bool flgMinusKey)
		{
			RankInScoreLabel.Text = "Ranking In New Score : " + strScore;
			RankInEditNameLabel.Text = "Name Edit : " + Game.Instance.ScoreRankingNode.strEditName();
			
			// The flags set the markers' visibility even after editing ends and their text is
			// blanked.
			RankInPlusKeyLabel.Visible = flgPlusKey;
			RankInMinusKeyLabel.Visible = flgMinusKey;
			
			if(Game.Instance.ScoreRankingNode.IsNameEditEnd())
			{
				RankInPlusKeyLabel.Text = "            ";
				RankInMinusKeyLabel.Text = "            ";
			}
			else
			{
				// Twelve spaces match the length of "Name Edit : ", and PadLeft adds intEditIti
				// spaces before the sign. For intEditIti 2 the text is 14 spaces and then "+",
				// which places the sign two characters into the name.
				RankInPlusKeyLabel.Text = "            " + "+".PadLeft(intEditIti + 1);
				RankInMinusKeyLabel.Text = "            " + "-".PadLeft(intEditIti + 1);
			}
		}

		
		/// <summary>
		/// Restarts the menu cursor animation. The old action on TitleSprite is stopped first so
		/// that two sequences do not both move CursorSprite.
		/// </summary>
		public void CursorItiInit()
		{
			CursorSprite.Visible = true;
			
			MenuCursorOffset = new Vector2(AppMain.DispWidth / 8f * 3f + 50 - 60, AppMain.DispHeight / 4f);
			
			TitleSprite.StopAllActions();
			CursorSequence = new Sequence();
			CursorSequence.Add(new CallFunc((Action)(delegate
			{		
				// MenuCursorItiX * 500 / 2 is integer math, 250 px per column; each row moves 50
				// px down, and the sine adds a bob of up to 13 px, truncated to whole pixels.
				// Column 1, row 2 on offset (250, 200) gives (500, 100) plus the bob.
				CursorSprite.Position = new Vector2(MenuCursorOffset.X 
													+ MenuCursorItiX * 500 / 2,
													MenuCursorOffset.Y 
													- MenuCursorItiY * 50 
													+ (int)(FMath.Sin((float)DblCoursolItiOmega) * 13));
			})));
			// Each cycle sets the position, waits 1/128 s, then advances the phase.
			CursorSequence.Add(new DelayTime{ Duration = 0.0078125f});
			CursorSequence.Add(new CallFunc((Action)subCoursolIti));
            var seq1 = new RepeatForever
            {
                InnerAction = CursorSequence
            };
            // The action runs on TitleSprite, so calling StopAllActions on TitleSprite also stops
            // the cursor.
            TitleSprite.RunAction(seq1);
		}
		
		/// <summary>
		/// Same animation for the customize rows. It ignores MenuCursorOffset: x stays at 250, and
		/// y runs from 400 for row 0 to 200 for row 4.
		/// </summary>
		public void CustomizeCursorItiInit()
		{
			CursorSprite.Visible = true;
				
			TitleSprite.StopAllActions();
			CursorSequence = new Sequence();
			CursorSequence.Add(new CallFunc((Action)(() =>
			{		
				CursorSprite.Position = new Vector2(250, 
												(400
												- CustomizeCursorItiY * 50 
												+ (int)(FMath.Sin((float)DblCoursolItiOmega) * 13)));
			})));
			CursorSequence.Add(new DelayTime{ Duration = 0.0078125f});
			CursorSequence.Add(new CallFunc((Action)subCoursolIti));
            var seq1 = new RepeatForever
            {
                InnerAction = CursorSequence
            };
            TitleSprite.RunAction(seq1);
		}

		public void Term()
		{
			TitleSprite.TextureInfo.Dispose();
			CopSprite.TextureInfo.Dispose();	
			CursorSprite.TextureInfo.Dispose();			
		}
	/// <summary>
	/// Every title label was built on this one FontMap, so disposing it through one label releases
	/// it for all of them.
	/// </summary>
	public void TextTerm()
		{
			PressAnyKeyLabel.FontMap.Dispose();
		}
	}
}
