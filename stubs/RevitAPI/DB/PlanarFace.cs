// Stand-in for the Revit API: a rectangular planar face spanned by XVector and YVector from Origin.
namespace Autodesk.Revit.DB
{
    public class PlanarFace : Face
    {
        private readonly double _width;
        private readonly double _height;

        internal PlanarFace(XYZ origin, XYZ xVector, XYZ yVector, double width, double height)
        {
            Origin = origin;
            XVector = xVector.Normalize();
            YVector = yVector.Normalize();
            _width = width;
            _height = height;
        }

        public XYZ Origin { get; }
        public XYZ XVector { get; }
        public XYZ YVector { get; }
        public XYZ FaceNormal => XVector.CrossProduct(YVector).Normalize();

        /// <summary>
        /// The area is width times height of the rectangle; Revit gives the area inside the face's
        /// actual boundary, whatever its shape.
        /// </summary>
        public override double Area => _width * _height;

        public override XYZ ComputeNormal(UV point) => FaceNormal;

        public override XYZ Evaluate(UV parameters) => Origin + XVector * parameters.U + YVector * parameters.V;

        public override EdgeArrayArray EdgeLoops
        {
            get
            {
                XYZ a = Origin, b = Evaluate(new UV(_width, 0)), c = Evaluate(new UV(_width, _height)), d = Evaluate(new UV(0, _height));
                var loop = new EdgeArray();
                loop.Append(new Edge(Line.CreateBound(a, b)));
                loop.Append(new Edge(Line.CreateBound(b, c)));
                loop.Append(new Edge(Line.CreateBound(c, d)));
                loop.Append(new Edge(Line.CreateBound(d, a)));
                var loops = new EdgeArrayArray();
                loops.Append(loop);
                return loops;
            }
        }

        /// <summary>The same face moved by the transform (used by SolidUtils.CreateTransformed).</summary>
        internal PlanarFace CreateTransformed(Transform transform) =>
            new PlanarFace(transform.OfPoint(Origin), transform.OfVector(XVector), transform.OfVector(YVector), _width, _height);
    }
}
