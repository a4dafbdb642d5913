using System;
using Autodesk.Revit.DB;
using EvmeVik.Geometry.Extensions;

namespace EvmeVik.WorkshopDrawings.Model
{
    /// <summary>
    /// Two parallel planes bounding one direction (a height or a width).
    /// </summary>
    public class TwoBoundingPlanes
    {
        public Plane Plane1;
        public Plane Plane2;

        public TwoBoundingPlanes(Plane plane1, Plane plane2)
        {
            Plane1 = plane1;
            Plane2 = plane2;
        }

        private double Distance(Plane plane, XYZ point) => plane.Normal.DotProduct(point - plane.Origin);

        /// <summary>
        /// True when the point lies between the planes (on them too, when bounds are included).
        /// </summary>
        public bool IsPointBetweenBounds(XYZ point, bool includeBounds)
        {
            double d1 = Distance(Plane1, point);
            double d2 = Plane1.Normal.DotProduct(point - Plane2.Origin);
            double product = d1 * d2;
            return includeBounds ? product <= 1e-9 : product < -1e-9;
        }

        /// <summary>
        /// True when the line reaches the space between the planes: it crosses or touches a plane,
        /// lies between them, or lies on one of them.
        /// </summary>
        public bool IsLineIntersectingBoundsOrIsEqualToBounds(Line line)
        {
            if (line == null)
                return false;
            XYZ n = Plane1.Normal;
            double b1 = n.DotProduct(Plane1.Origin), b2 = n.DotProduct(Plane2.Origin);
            double s = n.DotProduct(line.GetEndPoint(0)), e = n.DotProduct(line.GetEndPoint(1));
            return Math.Max(s, e) >= Math.Min(b1, b2) - 1e-9 && Math.Min(s, e) <= Math.Max(b1, b2) + 1e-9;
        }

        public XYZ ProjectOnCloserPlane(XYZ point)
        {
            Plane closer = Math.Abs(Distance(Plane1, point)) <= Math.Abs(Distance(Plane2, point)) ? Plane1 : Plane2;
            return closer.Project(point);
        }

        /// <summary>
        /// Moves the curve's end point (0 or 1) onto the plane that lies beyond it.
        /// </summary>
        public Curve LengthenCurveEndPointToBound(Curve curve, int endPoint)
        {
            XYZ start = curve.GetEndPoint(0);
            XYZ end = curve.GetEndPoint(1);
            XYZ moved = endPoint == 0 ? start : end;
            XYZ other = endPoint == 0 ? end : start;
            XYZ outward = (moved - other).Normalize();
            Plane bound = outward.DotProduct(Plane1.Normal) * Plane1.Normal.DotProduct(Plane1.Origin - Plane2.Origin) > 0 ? Plane1 : Plane2;
            XYZ onBound = moved + outward * (bound.Normal.DotProduct(bound.Origin - moved) / bound.Normal.DotProduct(outward));
            return endPoint == 0 ? Line.CreateBound(onBound, other) : Line.CreateBound(other, onBound);
        }
    

        /// <summary>
        /// The line through the point across the space between the planes, from Plane1 to Plane2;
        /// null when the planes coincide.
        /// </summary>
        public Line GetLineBetweenBounds(XYZ point)
        {
            XYZ onPlane1 = Plane1.Project(point);
            XYZ onPlane2 = onPlane1 + Plane1.Normal * Plane1.Normal.DotProduct(Plane2.Origin - onPlane1);
            return onPlane1.DistanceTo(onPlane2) < 1e-9 ? null : Line.CreateBound(onPlane1, onPlane2);
        }
    }
}
