// Stand-in for the Revit API: a point or vector in model space (feet).
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds an immutable vector of three doubles. Every arithmetic method and operator returns a
    /// new XYZ, and Zero and the basis vectors build a new instance on each read. Lengths below
    /// 1e-12 count as zero in Normalize and AngleTo.
    /// </summary>
    public class XYZ
    {
        public XYZ() { }

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;

        public XYZ CrossProduct(XYZ source) =>
            new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);

        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double DistanceTo(XYZ source) => Subtract(source).GetLength();

        public XYZ Normalize()
        {
            double length = GetLength();
            return length < 1e-12 ? Zero : Divide(length);
        }

        /// <summary>The angle between the two vectors, from 0 to pi.</summary>
        public double AngleTo(XYZ source)
        {
            double lengths = GetLength() * source.GetLength();
            if (lengths < 1e-12) return 0;
            return Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(source) / lengths)));
        }

        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);

        public bool IsAlmostEqualTo(XYZ source, double tolerance) => DistanceTo(source) <= tolerance;

        public static XYZ operator +(XYZ left, XYZ right) => left.Add(right);
        public static XYZ operator -(XYZ left, XYZ right) => left.Subtract(right);
        public static XYZ operator -(XYZ source) => source.Negate();
        public static XYZ operator *(XYZ left, double value) => left.Multiply(value);
        public static XYZ operator *(double value, XYZ right) => right.Multiply(value);
        public static XYZ operator /(XYZ left, double value) => left.Divide(value);

        public override string ToString() => $"({X:0.000000000}, {Y:0.000000000}, {Z:0.000000000})";


        /// <summary>
        /// The angle from this vector to the source, both seen in the plane of the normal,
        /// counterclockwise about the normal, from 0 to 2 pi.
        /// </summary>
        public double AngleOnPlaneTo(XYZ source, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ from = Subtract(n.Multiply(DotProduct(n))), to = source.Subtract(n.Multiply(source.DotProduct(n)));
            double angle = Math.Atan2(n.DotProduct(from.CrossProduct(to)), from.DotProduct(to));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }


        /// <summary>True for a vector of no length (within the stand-in's 1e-9).</summary>
        public bool IsZeroLength() => GetLength() < 1e-9;
    }
}
