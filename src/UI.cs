/*
 * Builds and runs the heads-up display, and handles the move into and between stages. The
 * constructor creates every sprite and label hidden and parked off screen. It hooks Draw into the
 * node's drawing and schedules Tick every frame. Each Draw re-anchors all HUD elements to the
 * camera's top-left corner and refreshes their text from Game.Instance and the player, so they
 * stay fixed on screen while the camera moves. GameModeStageStart and GameModeContinueStage reset
 * every game subsystem through GameModeInit, load a map and its devices, then unpause, drop the
 * title node and show the HUD.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{

	public partial class UI:Node
	{
		/// <summary>
		/// Text that Draw copies into ItemGetCommentLabel while IntCommentCount is above zero.
		/// </summary>
		public String StrComment;
		/// <summary>
		/// Frames left to show the comment. Tick lowers it by one per unpaused frame, so setting it
		/// to 60 keeps the comment up for 60 unpaused ticks, after which Draw empties the text.
		/// </summary>
		public int IntCommentCount; 

		/// <summary>
		/// Map variant drawn in GameModeStage from 0 to 11, since Next's upper bound is exclusive,
		/// and passed to Map.MapsLoad.
		/// </summary>
		public int IntMapRnd;
		/// <summary>
		/// Drawn separately from IntMapRnd, so the device layout variant can differ from the map
		/// variant.
		/// </summary>
		public int IntMapDeviceRnd;

		/// <summary>
		/// Added as a child by TitleMode and removed with cleanup when a stage start or a continue
		/// begins.
		/// </summary>
		public Title Title { get; set; }

		public Label HPLabel { get; set; }
		public Label ScoreLabel{ get; set; }
		public Label HiScoreLabel{ get; set; }
		public Label StageLabel{ get; set; }

		public Label ItemGetCommentLabel{ get; set; }

		public Label PressStartBtnLabel{ get; set; }


		public SpriteTile BGSprite{ get; set; }
		public SpriteTile GameOverSprite{ get; set; }

		public SpriteTile GameClearSprite{ get; set; }

		/// <summary>
		/// Draw fills index 0 for Bomb00, 1 for Key00, 2 for Key01 and 3 for Medal00.
		/// </summary>
		public Label[] ItemCountLabel = new Label[4];//爆弾, Key00,key01,
		/// <summary>
		/// One label per visible slot. Draw maps slot i to SctShotItem[i + IntPlayerViewShotItem],
		/// so the four labels show a moving window over the player's shot items.
		/// </summary>
		public Label[] ShotItemCountLabel = new Label[4];

		public UI ()
		{
			// Draw runs whenever this node is drawn, and that is where the HUD is positioned and
			// its text refreshed.
			this.AdHocDraw += Draw;

			Title = new Title();

			// An interval of 0 makes Tick run every frame.
			Scheduler.Instance.Schedule(this, Tick, 0.0f, false, 0);

			//テキスト生成
			BGSprite = Support.TiledSpriteFromFile("/Application/assets/BGLabel00.png", 1, 1);
			GameOverSprite = Support.TiledSpriteFromFile("/Application/assets/GameOver.png", 1, 1);
			GameClearSprite = Support.TiledSpriteFromFile("/Application/assets/GameClear00.png", 1, 1);	

			//フォント倍率
			var ttfFont = new Sce.PlayStation.Core.Imaging.Font("/Application/assets/fonts/ume-tgo5.ttf",24);
			// All labels below share this one font map built from the 24-point font, so all HUD
			// text has the same size.
			var map = new FontMap( ttfFont , 512) ;

			BGSprite.Scale = new Vector2 (1.0f,1.0f);
			// Every element starts invisible at (-100,-100). Draw sets the real positions, and
			// AllVisible or other callers turn them on.
			BGSprite.Position = new Vector2 (-100.0f,-100.0f);
			BGSprite.Visible  = false;

			GameOverSprite.Scale = new Vector2 (1.0f,1.0f);
			GameOverSprite.Position = new Vector2 (-100.0f,-100.0f);
			GameOverSprite.Visible  = false;

			GameClearSprite.Scale = new Vector2 (1.0f,1.0f);
			GameClearSprite.Position = new Vector2 (-100.0f,-100.0f);
			GameClearSprite.Visible  = false;


			//テキスト生成
			HPLabel = new Label("HP ", map);
			HPLabel.Scale = new Vector2(1.0f);
			HPLabel.Position = new Vector2(-100.0f, -100.0f);
			HPLabel.Visible = false;

			HiScoreLabel = new Label("HighScore", map);
			HiScoreLabel.Scale = new Vector2(1.0f);
			HiScoreLabel.Position = new Vector2(-100.0f, -100.0f);
			HiScoreLabel.Visible = false;

			ScoreLabel = new Label("Score", map);
			ScoreLabel.Scale = new Vector2(1.0f);
			ScoreLabel.Position = new Vector2(-100.0f, -100.0f);
			ScoreLabel.Visible = false;

			StageLabel = new Label("Stage", map);
			StageLabel.Scale = new Vector2(1.0f);
			StageLabel.Position = new Vector2(-100.0f, -100.0f);
			StageLabel.Visible = false;

			for (int i = 0;i < ShotItemCountLabel.Length;i++)
			{
				ShotItemCountLabel[i] = new Label("", map);
				ShotItemCountLabel[i].Visible = false;
				// An alpha of 0.9 leaves the counts slightly see-through.
				ShotItemCountLabel[i].Color.A = 0.9f;
				ShotItemCountLabel[i].Scale = new Vector2(1.0f);
			}

			for (int i = 0;i < ItemCountLabel.Length;i++)
			{
				ItemCountLabel[i] = new Label("", map);
				ItemCountLabel[i].Visible = false;
				ItemCountLabel[i].Color.A = 0.9f;
				ItemCountLabel[i].Scale = new Vector2(1.0f);
			}
			ItemGetCommentLabel = new Label("Get", map);
			ItemGetCommentLabel.Scale = new Vector2(1.0f);
			ItemGetCommentLabel.Position = new Vector2(-100.0f, -100.0f);
			ItemGetCommentLabel.Visible = false;

			PressStartBtnLabel = new Label("Please Start Button", map);
			PressStartBtnLabel.Scale = new Vector2(1.0f);
			PressStartBtnLabel.Position = new Vector2(-100.0f, -100.0f);
			PressStartBtnLabel.Visible = false;

			AddChild(BGSprite);
			AddChild(GameOverSprite);
			AddChild(GameClearSprite);
			AddChild(PressStartBtnLabel);
			AddChild(HPLabel);
			AddChild(HiScoreLabel);
			AddChild(ScoreLabel);
			AddChild(StageLabel);

			for (int i = 0;i < ShotItemCountLabel.Length;i++)
			{
				AddChild(ShotItemCountLabel[i]);
			}
			for (int i = 0;i < ItemCountLabel.Length;i++)
			{
				AddChild(ItemCountLabel[i]);
			}
			// The count starts at 0, so no comment shows until a caller raises IntCommentCount.
			StrComment = "Get";
			IntCommentCount = 0;
			AddChild(ItemGetCommentLabel);

		}

		/// <summary>
		/// Shows or hides the in-game HUD. The game-over and clear sprites and the start-button
		/// label are left to Game.
		/// </summary>
		public void AllVisible(bool flgVisible)
		{
			BGSprite.Visible = flgVisible;
			HPLabel.Visible = flgVisible;
			ScoreLabel.Visible = flgVisible;
			HiScoreLabel.Visible = flgVisible;
			StageLabel.Visible = flgVisible;
			for (int i = 0;i < ItemCountLabel.Length;i++)
			{
				ItemCountLabel[i].Visible = flgVisible;
			}
			for (int i = 0;i < ShotItemCountLabel.Length;i++)
			{
				ShotItemCountLabel[i].Visible = flgVisible;
			}
			// The comment label is made visible along with the rest, but its text stays empty
			// unless IntCommentCount is positive.
			ItemGetCommentLabel.Visible = flgVisible;
		}

		public void TitleMode()
		{
			// The title node stays attached until GameModeStageStart or GameModeContinueStage
			// removes it.
			AddChild (Title);	

		}

		/// <summary>
		/// ゲームモード Stage0
		/// </summary>
		public void GameModeStageStart ()
		{
			// A new game always starts at stage 1 before the shared stage loader runs.
			Game.Instance.IntStage = 1;

			GameModeStage ();

			// Pause is lifted and the player shown only after GameModeStage has rebuilt the stage.
			// The title is then dropped and the HUD shown.
			Game.Instance.FlgPause = false;
			Game.Instance.Player.Visible = true;
			RemoveChild(Title,true);

			AllVisible(true);
		}

		public void GameModeInit ()
		{

			// The subLoadingAnime calls between batches of Init calls advance the loading
			// animation while the long reset runs.
			Game.Instance.LoadingNode.subLoadingAnime();
			Map.MapsInit ();
			DropItem.DropItemInit ();

			EnemyGenerator.EnemyGeneratorInit ();

			Switch.SwitchInit ();
			KowareKabe.KowareKabeInit ();
			MapDevice.MapDevicesInit ();
			IronBall.IronBallInit ();
			Needle.NeedlesInit ();

			DropShotItem.DropShotItemInit ();

			Game.Instance.LoadingNode.subLoadingAnime();

			PlayerTama.PlayerTamaInit ();
			EnemyTama00.EnemyTama00Init ();
			EnemyGhost.EnemyGhostInit ();
			EnemyAlienRobot.EnemyAlienRobotInit ();
			EnemyTower.EnemyTowerInit ();
			EnemyAlien.EnemyAlienInit ();
			EnemyGhostRed.EnemyGhostRedInit ();

			EnemySpider.EnemySpiderInit ();
			EnemySpiderRed.EnemySpiderRedInit ();
			EnemyInosisi.EnemyInosisiInit ();
			EnemyAmeba.EnemyAmebaInit ();
			EnemyAmebaSmall.EnemyAmebaSmallInit ();
			EnemyKillerTree.EnemyKillerTreeInit ();

			Game.Instance.LoadingNode.subLoadingAnime();

			EnemyKillerBee.EnemyKillerBeeInit ();
			EnemyKarakuri00.EnemyKarakuri00Init ();
			EnemyDeath.EnemyDeathInit ();
			EnemyRobot.EnemyRobotInit ();
			EnemyDangan.EnemyDanganInit ();
			EnemyDragon.EnemyDragonInit ();
			EnemyDragonRed.EnemyDragonRedInit ();
			EffectBakuhatu.EffectBakuhatuInit ();

		}

		/// <summary>
		/// ゲームモードStageEnd
		/// ステージ遷移
		/// </summary>
		public void GameModeStage ()
		{

			GameModeInit ();

			// New variants are drawn on every stage change, including stage 1 from
			// GameModeStageStart.
			IntMapRnd = Game.Instance.Random.Next (0, 12);
			IntMapDeviceRnd = Game.Instance.Random.Next (0, 12);

			Game.Instance.LoadingNode.subLoadingAnime();
			// GameModeContinueStage passes the same 96, 96 arguments, so both paths build maps the
			// same way.
			Map.MapsLoad (96, 96, Game.Instance.IntStage,IntMapRnd);
			Game.Instance.LoadingNode.subLoadingAnime();

			MapDevice.MapDevicesLoad (Game.Instance.IntStage,IntMapDeviceRnd);

			Game.Instance.LoadingNode.subLoadingAnime();

			// Save.ContinueSave runs only after IntStage and both variant fields hold the values
			// for the stage being entered.
			Save.ContinueSave ();

			//ラストステージ
			if (Game.Instance.IntStage == Game.CIntStageLast) {
				// On the last stage this sound plays once, before the music choice below.
				Support.SoundSystem.Instance.Play ("RankIn_B9_15262.WAV");
			}

			// Music changes only while the player has HP left. Stages 8, 9, 10, 14 and 15 get
			// C1_0626A and every other stage gets C1_0209A, so stage 9 plays C1_0626A and stage 11
			// plays C1_0209A.
			if (Game.Instance.Player.IntHP > 0) {
				if (Game.Instance.IntStage == 8 || Game.Instance.IntStage == 9 || Game.Instance.IntStage == 10 || Game.Instance.IntStage == 14
					|| Game.Instance.IntStage == 15) {
					Support.MusicSystem.Instance.PlayNoClobber ("C1_0626A.mp3");
				} else {
					Support.MusicSystem.Instance.PlayNoClobber ("C1_0209A.mp3");
				}
			} 
			//GC
			System.GC.Collect();
		}

		/// <summary>
		/// ゲームモードContinueStart
		/// </summary>
		public void GameModeContinueStage ()
		{
			//初期化からコンテニューまで一気に飛ばします		
			GameModeInit ();

			// This load must come before MapsLoad. The map and devices are built from IntStage,
			// IntMapRnd and IntMapDeviceRnd as they stand afterwards, and this path draws no new
			// random variants.
			Save.ContinueLoad ();


			Map.MapsLoad ( 96, 96, Game.Instance.IntStage, IntMapRnd);

			Game.Instance.LoadingNode.subLoadingAnime();

			MapDevice.MapDevicesLoad (Game.Instance.IntStage, IntMapDeviceRnd);

			Game.Instance.FlgPause = false;
			Game.Instance.Player.Visible = true;

			RemoveChild (Title, true);

			AllVisible (true);

			//ラストステージ
			if (Game.Instance.IntStage == Game.CIntStageLast) {
				Support.SoundSystem.Instance.Play ("RankIn_B9_15262.WAV");
			}

			// Uses the same last-stage sound and music rules as GameModeStage.
			if (Game.Instance.Player.IntHP > 0) {
				if (Game.Instance.IntStage == 8 || Game.Instance.IntStage == 9 || Game.Instance.IntStage == 10 || Game.Instance.IntStage == 14
					|| Game.Instance.IntStage == 15) {
					Support.MusicSystem.Instance.PlayNoClobber ("C1_0626A.mp3");
				} else {
					Support.MusicSystem.Instance.PlayNoClobber ("C1_0209A.mp3");
				}
			} 
			//GC
			System.GC.Collect();

		}

		/// <summary>
		/// サウンド前読み必要な物
		/// </summary>
		public void SoundLoad()
		{

			Game.Instance.LoadingNode.subLoadingAnime();

			// Each sound is put through CheckCache during loading, with loading animation steps
			// between groups, instead of on first play.
			Support.SoundSystem.Instance.CheckCache ("PortA1_15255.WAV");
			Support.SoundSystem.Instance.CheckCache("BakuhatuA1_08145.WAV");

			Support.SoundSystem.Instance.CheckCache("BakuhatuB9_02030.WAV");
			Support.SoundSystem.Instance.CheckCache("BombA1_04074.WAV");
			Support.SoundSystem.Instance.CheckCache("Cancel00.WAV");

			Support.SoundSystem.Instance.CheckCache("Hit00.WAV");
			Support.SoundSystem.Instance.CheckCache("Hit01.WAV");
			Game.Instance.LoadingNode.subLoadingAnime();

			Support.SoundSystem.Instance.CheckCache("Kettei00.WAV");
			Support.SoundSystem.Instance.CheckCache("KeyB9_21345.WAV");
			Support.SoundSystem.Instance.CheckCache("RankIn_B9_15262.WAV");

			Support.SoundSystem.Instance.CheckCache("StepA1_16261.WAV");			

			Support.SoundSystem.Instance.CheckCache("Tama03.WAV");
			Game.Instance.LoadingNode.subLoadingAnime();

			Support.SoundSystem.Instance.CheckCache("Tama04.WAV");
			Support.SoundSystem.Instance.CheckCache("Tama06.WAV");
			Support.SoundSystem.Instance.CheckCache("Tama07.WAV");

			Support.SoundSystem.Instance.CheckCache("TamaA1_14240.WAV");

			Game.Instance.LoadingNode.subLoadingAnime();


		}


		public void Tick(float dt)
		{


			// Tick does nothing before a player exists or while the game is paused, so the comment
			// timer freezes during pause.
			if (Game.Instance.Player == null)
				return;

			if (Game.Instance.FlgPause)
				return;



			// The count keeps falling below zero, and Draw only tests whether it is greater than
			// 0.
			IntCommentCount--;


		}
		public void Draw ()
		{
			if (Game.Instance.Player == null)
				return;

			// Point01 of the camera bounds is the top-left corner. Every offset below is added to
			// it, and a negative y moves down the screen.
			var bounds = Director.Instance.CurrentScene.Camera.CalcBounds ();
			var camLeftTopPos = bounds.Point01;

			BGSprite.Position = camLeftTopPos + new Vector2 (30.0f,-90.0f);


			//ライフ
			HPLabel.Text = "HP " + Game.Instance.Player.IntHP.ToString ();
			HPLabel.Position = camLeftTopPos + new Vector2 (50.0f,-80.0f);

			HiScoreLabel.Text = "HighScore " + ScoreRanking.LngHighScore;
			HiScoreLabel.Position = camLeftTopPos + new Vector2 (200.0f,-45.0f);

			ScoreLabel.Text = "Score     " + Game.Instance.Player.LngScore;
			ScoreLabel.Position = camLeftTopPos + new Vector2 (200.0f,-80.0f);

			StageLabel.Text = "Stage " + Game.Instance.IntStage;
			StageLabel.Position = camLeftTopPos + new Vector2 (50.0f,-45.0f);

			// These three are repositioned every frame even while hidden, so they appear in place
			// whenever they are shown.
			GameOverSprite.Position = camLeftTopPos + new Vector2 (350.0f,-250.0f);
			GameClearSprite.Position = camLeftTopPos + new Vector2 (350.0f,-150.0f);
			PressStartBtnLabel.Position = camLeftTopPos + new Vector2 (370.0f,-400.0f);

			//ゲットしたアイテムの数
			byte byteItemCount = 0;


			//爆弾
			byteItemCount = Game.Instance.Player.PlayerItem.HaveCount(Item.ItemCategory.Bomb00);		
				// A nonzero bomb count shows as, for example, "x3" at x 128. A zero count empties
				// the text and moves the label to 160.
				if (byteItemCount != 0) {
					ItemCountLabel [0].Text = "x" + byteItemCount.ToString ();
					ItemCountLabel [0].Position = camLeftTopPos + new Vector2 (128.0f, -508.0f);
				} else {
				ItemCountLabel [0].Text = "" ;
				ItemCountLabel [0].Position = camLeftTopPos + new Vector2 (160.0f, -508.0f);
				} 

			//カギ
			byteItemCount = Game.Instance.Player.PlayerItem.HaveCount(Item.ItemCategory.Key00);
			// The key labels keep the same position whether they show a count or are empty.
			if (byteItemCount != 0) {				
				ItemCountLabel [1].Text = "x" + byteItemCount.ToString ();
				ItemCountLabel [1].Position = camLeftTopPos + new Vector2 (384.0f, -508.0f);
			} else {
				ItemCountLabel [1].Text = "";
				ItemCountLabel [1].Position = camLeftTopPos + new Vector2 (384.0f, -508.0f);
			}

			//銃
			byteItemCount = Game.Instance.Player.PlayerItem.HaveCount(Item.ItemCategory.Key01);
			if ( byteItemCount != 0) {				
				ItemCountLabel [2].Text = "x" + byteItemCount.ToString ();
				ItemCountLabel [2].Position = camLeftTopPos + new Vector2 (256.0f, -508.0f);
			} else {
				ItemCountLabel [2].Text = "";
				ItemCountLabel [2].Position = camLeftTopPos + new Vector2 (256.0f, -508.0f);
			}

			//メダル
			byteItemCount = Game.Instance.Player.PlayerItem.HaveCount(Item.ItemCategory.Medal00);

			// The medal count shows only while paused or while FlgMedalGet is set, and then even
			// when it is zero, as "x0".
			if (Game.Instance.FlgPause || Game.Instance.Player.FlgMedalGet) {				
				ItemCountLabel[3].Text = "x" + byteItemCount.ToString();
				ItemCountLabel[3].Position = camLeftTopPos + new Vector2(128.0f, -438.0f);
			} else {
				ItemCountLabel[3].Text = "";
				ItemCountLabel [3].Position = camLeftTopPos + new Vector2 (160.0f, -438.0f);
			}



			//銃の弾を表示させる
			int i;
			// Slot x offsets are 710 + i*64 - 96, giving 614, 678, 742 and 806. A count of 999 or
			// more shows as "x999", so 1500 shows "x999", and a count of 0 or less shows nothing.
			for (i = 0; i < ShotItemCountLabel.Length; i++)
			{
				if (Game.Instance.Player.PlayerShotItem.SctShotItem[i + Game.Instance.Player.IntPlayerViewShotItem].IntCount >= 999)
				{
					ShotItemCountLabel[i].Text = "x" + "999";
					ShotItemCountLabel[i].Position = camLeftTopPos + new Vector2((float)(710 + i*64 + -96), -110.0f);
				}
				else if (Game.Instance.Player.PlayerShotItem.SctShotItem[i + Game.Instance.Player.IntPlayerViewShotItem].IntCount > 0)
				{
					ShotItemCountLabel[i].Text = "x" + Game.Instance.Player.PlayerShotItem.SctShotItem[i + Game.Instance.Player.IntPlayerViewShotItem].IntCount.ToString();
					ShotItemCountLabel[i].Position = camLeftTopPos + new Vector2((float)(710 + i*64 + -96), -110.0f);	
				}
				else
				{
					ShotItemCountLabel[i].Text ="";
					ShotItemCountLabel[i].Position = camLeftTopPos + new Vector2((float)(710 + i*64 + -96), -110.0f);	
				}
			}


			//コメント
			if (IntCommentCount > 0) {				
				// While the countdown is positive the latest StrComment is shown near the lower
				// right. Otherwise the text is emptied, but the label's visibility is left
				// unchanged.
				ItemGetCommentLabel.Text = StrComment;
				ItemGetCommentLabel.Position = camLeftTopPos + new Vector2 (650.0f,-520.0f);
			} else {
				ItemGetCommentLabel.Text = "";
			}
		}

	}
}
