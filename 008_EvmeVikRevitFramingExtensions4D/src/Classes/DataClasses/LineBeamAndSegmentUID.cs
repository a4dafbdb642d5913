using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A frame segment's line with the member placed on it, by the segment's id.
    /// </summary>
    public class LineBeamAndSegmentUID
    {
        public Line SegmentLine { get; set; }
    }
}
