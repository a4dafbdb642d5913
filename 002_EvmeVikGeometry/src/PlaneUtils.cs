using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Creates planes and tests points and planes against each other.
    /// </summary>
    public static class PlaneUtils
    {
        public static Plane NewPlane(this XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }

        /// <summary>
        /// The plane through the origin spanned by the two vectors.
        /// </summary>
        public static Plane NewPlane(XYZ xVector, XYZ yVector, XYZ origin)
        {
            return Plane.CreateByOriginAndBasis(origin, xVector, yVector);
        }

        /// <summary>
        /// When catchException is set, a plane that cannot be built (a zero normal, a missing
        /// point) gives null instead of an exception.
        /// </summary>
        public static Plane NewPlane(XYZ normal, XYZ origin, bool catchException)
        {
            Exception exception = null;
            return NewPlane(normal, origin, catchException, ref exception);
        }

        /// <summary>
        /// As the three-argument form; a caught exception is handed back in exception.
        /// </summary>
        public static Plane NewPlane(XYZ normal, XYZ origin, bool catchException, ref Exception exception)
        {
            try
            {
                if (normal == null || origin == null)
                    throw new ArgumentNullException(normal == null ? nameof(normal) : nameof(origin));
                if (normal.GetLength() < 1e-9)
                    throw new ArgumentException("The plane normal has zero length.", nameof(normal));
                return Plane.CreateByNormalAndOrigin(normal, origin);
            }
            catch (Exception e)
            {
                if (!catchException)
                    throw;
                exception = e;
                return null;
            }
        }

        /// <summary>
        /// The distance from the second plane's origin to the first plane.
        /// </summary>
        public static double GetDistanceBetweenPlanes(this Plane plane1, Plane plane2)
        {
            return Math.Abs(GetSignedDistance(plane1, plane2.Origin));
        }

        /// <summary>
        /// True when the point lies on the side the plane's normal points to; with precision,
        /// only when it lies further than the precision from the plane.
        /// </summary>
        public static bool IsPointInFrontOfPlaneByNormal(XYZ p, Plane planeTo, bool doesWithPrecision, double precision)
        {
            double distance = GetSignedDistance(planeTo, p);
            return doesWithPrecision ? distance > precision : distance > 0;
        }

        public static bool IsPointInFrontOfPlane(this XYZ p, Plane planeTo)
        {
            return IsPointInFrontOfPlaneByNormal(p, planeTo, false, 0);
        }

        /// <summary>
        /// The foot of the perpendicular from the point to the plane.
        /// </summary>
        public static XYZ PointProjectionOnPlane(this Plane plane, XYZ point)
        {
            return ProjectionUtils.PointProjectionOnPlane(plane, point);
        }

        /// <summary>
        /// The line moved onto the plane along its normal (both ends projected). A line standing
        /// on the plane shrinks to a point: then null, or an exception when throwWhenDegenerate.
        /// </summary>
        public static Curve PushCurveOnPlane(this Plane plane, Curve curve, bool throwWhenDegenerate = true)
        {
            XYZ start = plane.PointProjectionOnPlane(curve.GetEndPoint(0));
            XYZ end = plane.PointProjectionOnPlane(curve.GetEndPoint(1));
            if (!throwWhenDegenerate && start.IsAlmostEqualTo(end))
                return null;
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// The distance of the point from the plane, positive on the normal's side.
        /// </summary>
        internal static double GetSignedDistance(Plane plane, XYZ point)
        {
            return plane.Normal.Normalize().DotProduct(point - plane.Origin);
        }
    }
}
