// Stand-in for the Revit API: a bounded or unbounded curve; Line and Arc do the math.
namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        public bool IsBound { get; protected set; } = true;

        /// <summary>The reference to the curve when it comes from an element's geometry.</summary>
        public Reference Reference { get; internal set; }

        public abstract XYZ GetEndPoint(int index);

        /// <summary>The point at a raw parameter, or at 0..1 along the curve when normalized.</summary>
        public abstract XYZ Evaluate(double parameter, bool normalized);

        public abstract double Length { get; }

        public double ApproximateLength => Length;

        public abstract Curve Clone();

        public abstract Curve CreateTransformed(Transform transform);

        public abstract Curve CreateReversed();

        public void MakeUnbound() => IsBound = false;

        /// <summary>The nearest point of the curve and its raw parameter.</summary>
        public abstract IntersectionResult Project(XYZ point);
    }
}
