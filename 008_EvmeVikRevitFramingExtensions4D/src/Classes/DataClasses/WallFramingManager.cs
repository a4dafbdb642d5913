using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A frame together with its host while the frame is rebuilt.
    /// </summary>
    public class WallFramingManager
    {
        public WallFramingManager(FramingHost frameHost, TotalFrame frame)
        {
            FrameHost = frameHost;
            Frame = frame;
        }

        public FramingHost FrameHost { get; }

        public TotalFrame Frame { get; }

        /// <summary>
        /// Boxes (the openings') no join stud may be placed in while the frame is rebuilt.
        /// </summary>
        public List<BoundingBoxXYZ> ProtectionBounds { get; set; } = new List<BoundingBoxXYZ>();
    }
}
