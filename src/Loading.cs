using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    /// <summary>
    /// Holds the loading-screen sprite and a cursor sprite with its animation sequence.
    /// </summary>
    public class Loading : Node
    {
        public SpriteTile Sprite { get; set; }
        public SpriteTile CursorSprite { get; set; }
        public Sequence CursorSequence { get; set; }

        // The cursor walks 8 steps of 32 px under the 256x64 loading image, then starts again.
        private const int CursorStepMax = 8;
        private int IntCursorStep = 0;
        private Vector2 LoadingCenter = new Vector2(AppMain.DispWidth / 2, AppMain.DispHeight / 2);

        public Loading()
        {
            Sprite = Support.TiledSpriteFromFile("/Application/assets/Loading.png", 1, 1);
            CursorSprite = Support.TiledSpriteFromFile("/Application/assets/LoadingCursor.png", 1, 1);
            AddChild(Sprite);
            AddChild(CursorSprite);
            AllVisible(false);

            // While the loading screen stays up over several frames the cursor keeps walking.
            CursorSequence = new Sequence();
            CursorSequence.Add(new CallFunc((System.Action)(() => subLoadingAnime(LoadingCenter))));
            CursorSequence.Add(new DelayTime{ Duration = 0.125f});
            CursorSprite.RunAction(new RepeatForever{ InnerAction = CursorSequence });
        }

        public void AllVisible(bool flgVisible)
        {
            Sprite.Visible = flgVisible;
            CursorSprite.Visible = flgVisible;
        }

        /// <summary>
        /// One cursor step, with the loading image kept at the camera's centre. Inside Game's
        /// constructor the Director has no scene yet, so the last centre is kept.
        /// </summary>
        public void subLoadingAnime()
        {
            if(Director.Instance.CurrentScene != null)
            {
                LoadingCenter = ((Camera2D)Director.Instance.CurrentScene.Camera).Center;
            }
            subLoadingAnime(LoadingCenter);
        }

        public void subLoadingAnime(Vector2 vec2Center)
        {
            LoadingCenter = vec2Center;
            IntCursorStep = (IntCursorStep + 1) % CursorStepMax;
            Sprite.Position = vec2Center + new Vector2(-128.0f, -32.0f);
            CursorSprite.Position = vec2Center + new Vector2(-128.0f + IntCursorStep * 32, -72.0f);
        }
    }
}
