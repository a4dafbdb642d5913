using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The six side directions of an element (and the machining sides named after them).
    /// </summary>
    public class PositionVectors
    {
        public XYZ Left { get; set; }
        public XYZ Right { get; set; }
        public XYZ Bottom { get; set; }
        public XYZ Top { get; set; }
        public XYZ Back { get; set; }
        public XYZ Front { get; set; }
        public XYZ FenceSide { get; set; }
        public XYZ FenceSideOp { get; set; }
        public XYZ TableSide { get; set; }
        public XYZ TopSide { get; set; }
    }
}
