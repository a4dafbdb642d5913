using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// An end point of a curve in a list: the point, the curve's index and the end's (0 start, 1
    /// end).
    /// </summary>
    public class EndPoint
    {
        public EndPoint(XYZ point, int curveIndex, int endIndex)
        {
            Point = point;
            CurveIndex = curveIndex;
            EndIndex = endIndex;
        }

        public XYZ Point { get; }

        public int CurveIndex { get; }

        public int EndIndex { get; }
    }
}
