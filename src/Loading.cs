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
    }
}
