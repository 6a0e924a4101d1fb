using System.Xml.Serialization;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace TowerAndShooting2
{
    public partial class MapDeviceData
    {
        /// <summary>
        /// Public and parameterless, which is the form of constructor XmlSerializer requires for
        /// any type it deserializes.
        /// </summary>
        public MapDeviceData ()
        {
        }
    }
}
