using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.StorageClasses
{
    /// <summary>
    /// A bound line kept as its two end points, so it can be stored in XML.
    /// </summary>
    public class LinePoints
    {
        public LinePoints()
        {
        }

        public LinePoints(XYZ startPoint, XYZ endPoint)
        {
            StartPoint = new XYZPoint(startPoint);
            EndPoint = new XYZPoint(endPoint);
        }

        public LinePoints(Curve curve) : this(curve.GetEndPoint(0), curve.GetEndPoint(1))
        {
        }

        public XYZPoint StartPoint { get; set; }
        public XYZPoint EndPoint { get; set; }

        /// <summary>
        /// The line between the two points; null when they are missing or coincide.
        /// </summary>
        public Line GetGeometryLine()
        {
            if (StartPoint == null || EndPoint == null)
                return null;
            XYZ start = StartPoint.GetXYZ(), end = EndPoint.GetXYZ();
            return start.IsAlmostEqualTo(end, 1e-9) ? null : Line.CreateBound(start, end);
        }
    }
}
