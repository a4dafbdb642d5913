// Stand-in for the Revit API: an edge of a face, holding its curve.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
    {
        private readonly Curve _curve;

        internal Edge(Curve curve)
        {
            _curve = curve;
        }

        public Curve AsCurve() => _curve.Clone();

        public IList<XYZ> Tessellate() =>
            _curve is Arc arc ? arc.Tessellate() : new List<XYZ> { _curve.GetEndPoint(0), _curve.GetEndPoint(1) };
    }
}
