using Autodesk.Revit.DB;

namespace EvmeVik.Common.Tools
{
    /// <summary>
    /// Two points, such as the ends of an edge or of an element's axis.
    /// </summary>
    public class PointsPair
    {
        public PointsPair()
        {
        }

        public PointsPair(XYZ point0, XYZ point1)
        {
            Point0 = point0;
            Point1 = point1;
        }

        public XYZ Point0 { get; set; }
        public XYZ Point1 { get; set; }

        /// <summary>
        /// The distance between the points. The axis names the frame the distance is taken in; a
        /// length is the same in every frame.
        /// </summary>
        public double GetDistance(XYZ axis)
        {
            return Point0.DistanceTo(Point1);
        }

        /// <summary>
        /// The unit direction from Point0 to Point1.
        /// </summary>
        public XYZ GetVector()
        {
            return (Point1 - Point0).Normalize();
        }

        /// <summary>
        /// The line between the points, turned so that it does not run downwards; null when the
        /// points are missing or too close for a line.
        /// </summary>
        public Line ToLinePositiveZ()
        {
            if (Point0 == null || Point1 == null || Point0.DistanceTo(Point1) < 1e-6)
            {
                return null;
            }
            return Point1.Z < Point0.Z ? Line.CreateBound(Point1, Point0) : Line.CreateBound(Point0, Point1);
        }
    }
}
