// Stand-in for the Revit API: an affine transform (three basis vectors and an origin).
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Maps vectors by the three basis columns and points by adding Origin; Multiply composes,
    /// Inverse inverts the 3x3 and maps Origin back, and rotation about a point shifts Origin so
    /// that point stays fixed.
    /// </summary>
    public class Transform
    {
        private Transform(XYZ basisX, XYZ basisY, XYZ basisZ, XYZ origin)
        {
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
            Origin = origin;
        }

        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public XYZ Origin { get; set; }

        public static Transform Identity => new Transform(XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ, XYZ.Zero);

        public bool IsIdentity =>
            IsSame(BasisX, XYZ.BasisX) && IsSame(BasisY, XYZ.BasisY) && IsSame(BasisZ, XYZ.BasisZ) && IsSame(Origin, XYZ.Zero);

        public static Transform CreateTranslation(XYZ vector) =>
            new Transform(XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ, vector);

        /// <summary>Rotation by angle (radians, right hand) about an axis through the origin.</summary>
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ k = axis.Normalize();
            XYZ Rotate(XYZ v) => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            var rotation = new Transform(Rotate(XYZ.BasisX), Rotate(XYZ.BasisY), Rotate(XYZ.BasisZ), XYZ.Zero);
            rotation.Origin = origin - rotation.OfVector(origin);
            return rotation;
        }

        public XYZ OfVector(XYZ vector) => BasisX * vector.X + BasisY * vector.Y + BasisZ * vector.Z;
        public XYZ OfPoint(XYZ point) => Origin + OfVector(point);

        /// <summary>This transform applied after the right one.</summary>
        public Transform Multiply(Transform right) =>
            new Transform(OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ), OfPoint(right.Origin));

        public Transform Inverse
        {
            get
            {
                // Rows of the inverse 3x3 are the cross products of the columns divided by the determinant.
                XYZ c0 = BasisY.CrossProduct(BasisZ), c1 = BasisZ.CrossProduct(BasisX), c2 = BasisX.CrossProduct(BasisY);
                double det = BasisX.DotProduct(c0);
                var rows = new[] { c0 / det, c1 / det, c2 / det };
                var inverse = new Transform(new XYZ(rows[0].X, rows[1].X, rows[2].X), new XYZ(rows[0].Y, rows[1].Y, rows[2].Y),
                    new XYZ(rows[0].Z, rows[1].Z, rows[2].Z), XYZ.Zero);
                inverse.Origin = inverse.OfVector(Origin).Negate();
                return inverse;
            }
        }

        private static bool IsSame(XYZ a, XYZ b) => a.DistanceTo(b) < 1e-9;
    }
}
