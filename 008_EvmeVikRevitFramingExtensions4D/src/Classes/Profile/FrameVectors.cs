using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Profile
{
    /// <summary>
    /// The directions of a frame: the normal of its host, left to right along the host and bottom
    /// to top on its face.
    /// </summary>
    public class FrameVectors : FrameVectorBase
    {
        public FrameVectors(FrameVectorBase vectors)
        {
            Normal = vectors.Normal;
            LeftToRight = vectors.LeftToRight;
            BottomToTop = vectors.BottomToTop;
        }

        /// <summary>
        /// The vectors of a host: a wall faces its exterior, a floor or roof faces up.
        /// </summary>
        public FrameVectors(HostObject host)
            : this(Get(host))
        {
        }
    }
}
