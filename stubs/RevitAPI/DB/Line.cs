// Stand-in for the Revit API: a straight line, bound between two points or unbound.
namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private readonly XYZ _start;
        private readonly XYZ _end;

        private Line(XYZ start, XYZ end, bool isBound)
        {
            _start = start;
            _end = end;
            IsBound = isBound;
        }

        /// <summary>
        /// There is no check on the endpoints here; Revit's CreateBound throws when they lie too
        /// close together.
        /// </summary>
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line(endpoint1, endpoint2, true);

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize(), false);

        public XYZ Origin => _start;

        public XYZ Direction => (_end - _start).Normalize();

        public override double Length => IsBound ? _start.DistanceTo(_end) : double.PositiveInfinity;

        public override XYZ GetEndPoint(int index) => index == 0 ? _start : _end;

        public override XYZ Evaluate(double parameter, bool normalized) =>
            normalized ? _start + (_end - _start) * parameter : _start + Direction * parameter;

        public override Curve Clone() => new Line(_start, _end, IsBound) { Reference = Reference };

        public override Curve CreateTransformed(Transform transform) =>
            new Line(transform.OfPoint(_start), transform.OfPoint(_end), IsBound);

        public override Curve CreateReversed() => new Line(_end, _start, IsBound);

        public override IntersectionResult Project(XYZ point)
        {
            double parameter = (point - _start).DotProduct(Direction);
            if (IsBound) parameter = System.Math.Max(0, System.Math.Min(Length, parameter));
            XYZ nearest = _start + Direction * parameter;
            return new IntersectionResult(nearest, parameter, nearest.DistanceTo(point));
        }
    }
}
