using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The corner points of an outline named by the frame's left/right and bottom/top.
    /// </summary>
    public class BoundaryPointsByFrame
    {
        public XYZ BottomLeft { get; set; }
        public XYZ BottomRight { get; set; }
        public XYZ TopLeft { get; set; }
        public XYZ TopRight { get; set; }
    }
}
