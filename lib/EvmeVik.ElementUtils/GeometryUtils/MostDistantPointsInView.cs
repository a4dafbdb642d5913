using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.GeometryUtils
{
    /// <summary>
    /// The extreme points of a set seen in a view: furthest left, right, down and up.
    /// </summary>
    public class MostDistantPointsInView
    {
        public XYZ Left { get; set; }
        public XYZ Right { get; set; }
        public XYZ Bottom { get; set; }
        public XYZ Top { get; set; }
    }
}
