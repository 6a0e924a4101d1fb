/*
 * Starts the graphics context, the UI system and the GameEngine2D director, creates the single
 * Game instance and runs its scene, then loops forever over event checks, updates and rendering.
 * Game.store picks one of two paths each frame. While it is null, the gamepad, the director and
 * the game logic update and draw. Otherwise only UISystem takes touch input and draws, so the game
 * scene is neither updated nor rendered.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;



namespace TowerAndShooting2
{
	/// <summary>
	/// メインクラス
	/// </summary>
	public class AppMain
	{
		/// <summary>
		/// SpriteBatchの描画を高速化するためにグローバルにしておきます。
		/// </summary>
		public static GraphicsContext graphics;

		/// <summary>
		/// Managerクラスはシーンの管理 入力管理 モード管理を行います。
		/// </summary>
		private static Game game;

		/// <summary>
		/// 画面の幅を定義します
		/// </summary>
		public static float DispWidth = 960f;

		/// <summary>
		/// 画面の高さを定義します
		/// </summary>
		public static float DispHeight = 544f;

		/// <summary>
		/// AppMainのメイン
		/// </summary>
		/// <param name="args">args</param>
		public static void Main (string[] args)
		{
			// Directorの初期化
			Initialize ();

			// This loop has no exit condition, and system events are checked before each update.
			while (true) {
				// Systemのイベント（主に終了判定処理イベント）をチェックします
				SystemEvents.CheckEvents ();

				// Directorの更新
				Update ();

				// Directorの描画
				Render ();
			}
		}

		public static void Initialize ()
		{
			graphics = new GraphicsContext ();

			// UISystemの初期化
			UISystem.Initialize (graphics);

			// Director初期化
			Director.Initialize (4096, 400, graphics);

			// ManagerSceneInit
			Game.Instance = new Game ();
			// Game.Instance must be assigned before this read, and game.Scene must exist before
			// RunWithScene starts the director on it.
			game = Game.Instance;
            Director.Instance.RunWithScene(game.Scene, true);
		}

		public static void Update ()
		{
			// The gamepad is read only on the director path, and touch input only on the UI path.
			if (Game.store == null) {
				// GamePadの現在の入力状態をGamePadManagerに登録
				GamePad.GetData (0);

				// ブレンドはノーマルにしておく
				Director.Instance.GL.SetBlendMode (BlendMode.Normal);

				// Director更新
				Director.Instance.Update ();

				// ゲームの状態による画面更新
				game.FrameUpdate ();
			} else {
				// Touchボタンの現在の入力状態を取得
				List<TouchData> data = Touch.GetData (0);

				// UIの入力処理を行います
				UISystem.Update (data);
			}
		}

		public static void Render ()
		{
			if (Game.store == null) {
				Director.Instance.Render ();
				Director.Instance.GL.Context.SwapBuffers ();
				Director.Instance.PostSwap ();
			} else {
				// GraphicsContext更新
				graphics.SetClearColor (0.0f, 0.0f, 0.0f, 0.0f);
				// Clears to fully transparent black before the UI draws over it.
				graphics.Clear ();

				// UIの描画
				UISystem.Render ();

				// バックバッファとフロントバッファ表示の切り替え
				graphics.SwapBuffers ();
			}
		}
	}
}
