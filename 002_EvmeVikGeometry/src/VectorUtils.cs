using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Builds and compares direction vectors.
    /// </summary>
    public static class VectorUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The unit vector from the first point to the second.
        /// </summary>
        public static XYZ GetVector(this XYZ from, XYZ to)
        {
            return (to - from).Normalize();
        }

        public static XYZ GetCrossProduct(this XYZ vector1, XYZ vector2)
        {
            return vector1.CrossProduct(vector2);
        }

        /// <summary>
        /// The vector laid onto the plane (its part along the normal removed), as a unit vector.
        /// </summary>
        public static XYZ GetVectorOnPlane(this XYZ vector, Plane plane)
        {
            XYZ normal = plane.Normal.Normalize();
            return (vector - normal * vector.DotProduct(normal)).Normalize();
        }

        /// <summary>
        /// The unit direction of the curve from its start to its end.
        /// </summary>
        public static XYZ GetVectorOfCurve(this Curve curve)
        {
            if (curve is Line line)
                return line.Direction;
            return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
        }

        /// <summary>
        /// The unit vector between the two points, turned so that its first non-zero coordinate
        /// (X, then Y, then Z) is positive: the same for a curve drawn either way.
        /// </summary>
        public static XYZ GetVectorOfCurveByToPositiveDirection(XYZ point0, XYZ point1)
        {
            XYZ vector = (point1 - point0).Normalize();
            double first = Math.Abs(vector.X) > Tolerance ? vector.X : Math.Abs(vector.Y) > Tolerance ? vector.Y : vector.Z;
            return first < 0 ? vector.Negate() : vector;
        }

        /// <summary>
        /// True when the unit vectors are equal within the tolerance.
        /// </summary>
        public static bool IsVectorsEqual(this XYZ vector1, XYZ vector2, double tolerance = Tolerance)
        {
            return vector1.Normalize().IsAlmostEqualTo(vector2.Normalize(), tolerance);
        }

        /// <summary>
        /// True when the vectors point the same way or opposite ways.
        /// </summary>
        public static bool IsVectorsEqualAnySide(this XYZ vector1, XYZ vector2)
        {
            return IsVectorsEqual(vector1, vector2, Tolerance) || IsVectorsEqual(vector1, vector2.Negate(), Tolerance);
        }

        /// <summary>
        /// As IsVectorsEqualAnySide, comparing the unit vectors coordinate by coordinate as
        /// points.
        /// </summary>
        public static bool IsVectorsEqualAnySideByPointCompare(XYZ vector1, XYZ vector2)
        {
            XYZ a = vector1.Normalize(), b = vector2.Normalize();
            return PointUtils.IsTwoPointsEqualByDoubleComparison(a, b, Tolerance) ||
                   PointUtils.IsTwoPointsEqualByDoubleComparison(a, b.Negate(), Tolerance);
        }

        /// <summary>
        /// True when the vectors lie on one line (same or opposite direction): the cross product
        /// of the unit vectors is shorter than the tolerance.
        /// </summary>
        public static bool IsCollinearVectors(XYZ vector1, XYZ vector2, double tolerance)
        {
            return vector1.Normalize().CrossProduct(vector2.Normalize()).GetLength() < tolerance;
        }

        public static bool IsParallel(XYZ vector1, XYZ vector2, double tolerance)
        {
            return IsCollinearVectors(vector1, vector2, tolerance);
        }

        public static bool IsVectorsPerpendicular(this XYZ vector1, XYZ vector2)
        {
            return Math.Abs(vector1.Normalize().DotProduct(vector2.Normalize())) < Tolerance;
        }

        /// <summary>
        /// True when the vector has a component along the side direction larger than the
        /// tolerance.
        /// </summary>
        public static bool IsVectorPointingToSide(this XYZ vector, XYZ side, double tolerance = Tolerance)
        {
            return vector.DotProduct(side.Normalize()) > tolerance;
        }

        /// <summary>
        /// True when the vector runs along the Z axis (up or down).
        /// </summary>
        public static bool IsVertical(this XYZ vector)
        {
            return IsCollinearVectors(vector, XYZ.BasisZ, Tolerance);
        }

        /// <summary>
        /// The unit vector that climbs the slope of a face with this normal (Z laid onto the
        /// face). A horizontal face has no slope; Y is returned for it.
        /// </summary>
        public static XYZ GetSlopeVector(this XYZ point, XYZ faceNormal)
        {
            XYZ normal = faceNormal.Normalize();
            XYZ up = XYZ.BasisZ - normal * normal.Z;
            return up.GetLength() < Tolerance ? XYZ.BasisY : up.Normalize();
        }

        /// <summary>
        /// The unit vector from this point to the other in plan (Z left out).
        /// </summary>
        public static XYZ Get2DVector(this XYZ from, XYZ to)
        {
            return new XYZ(to.X - from.X, to.Y - from.Y, 0).Normalize();
        }
    }
}
