// Stand-in for the Revit API: the curved face of a round element (axis, origin, radius).
namespace Autodesk.Revit.DB
{
    public class CylindricalFace : Face
    {
        private readonly double _radius;
        private readonly double _length;

        internal CylindricalFace(XYZ origin, XYZ axis, double radius, double length)
        {
            Origin = origin;
            Axis = axis.Normalize();
            _radius = radius;
            _length = length;
        }

        public XYZ Origin { get; }
        public XYZ Axis { get; }

        public override double Area => 2 * System.Math.PI * _radius * _length;

        public override EdgeArrayArray EdgeLoops => new EdgeArrayArray();

        private XYZ RadialX => Plane.CreateByNormalAndOrigin(Axis, Origin).XVec;

        /// <summary>U is the angle around the axis, V the distance along it.</summary>
        public override XYZ ComputeNormal(UV point)
        {
            XYZ x = RadialX, y = Axis.CrossProduct(x);
            return x * System.Math.Cos(point.U) + y * System.Math.Sin(point.U);
        }

        public override XYZ Evaluate(UV parameters) => Origin + ComputeNormal(parameters) * _radius + Axis * parameters.V;

        /// <summary>The radius vectors: index 0 along the face's X direction, 1 along its Y direction.</summary>
        public XYZ get_Radius(int index) => (index == 0 ? RadialX : Axis.CrossProduct(RadialX)) * _radius;
    }
}
