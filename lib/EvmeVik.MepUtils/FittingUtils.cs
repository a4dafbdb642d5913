using System;
using Autodesk.Revit.DB;

namespace EvmeVik.MepUtils
{
    /// <summary>
    /// Helpers for MEP fittings.
    /// </summary>
    public static class FittingUtils
    {
        /// <summary>
        /// A stand-in location line for a fitting, which has only a point: through its location
        /// point along its hand orientation, as long as its box is along that direction (1 foot
        /// when it has no box). Null for a fitting without a location point.
        /// </summary>
        public static Curve GetFittingDummyLocationCurveByHandOrientationAndLocationPoint(FamilyInstance fitting)
        {
            if (!(fitting?.Location is LocationPoint location))
            {
                return null;
            }
            XYZ direction = fitting.HandOrientation.Normalize();
            BoundingBoxXYZ box = fitting.get_BoundingBox(null);
            double length = 1.0;
            if (box != null)
            {
                XYZ diagonal = box.Max - box.Min;
                length = Math.Abs(diagonal.X * direction.X) + Math.Abs(diagonal.Y * direction.Y) + Math.Abs(diagonal.Z * direction.Z);
                if (length < 1e-6)
                {
                    length = 1.0;
                }
            }
            return Line.CreateBound(location.Point - direction * (length / 2), location.Point + direction * (length / 2));
        }
    }
}
