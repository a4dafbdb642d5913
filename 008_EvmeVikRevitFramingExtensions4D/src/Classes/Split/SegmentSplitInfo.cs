using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Split
{
    /// <summary>
    /// Where a plate is split: the split plane, and the offset of the cut from it.
    /// </summary>
    public class SegmentSplitInfo
    {
        public Plane SplitPlane { get; set; }

        public double SplitOffset { get; set; }
    }
}
