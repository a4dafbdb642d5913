// Stand-in for the Revit API: the segments of a curve that lie inside a solid.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SolidCurveIntersection : IEnumerable<Curve>
    {
        private readonly List<Curve> _segments;

        internal SolidCurveIntersection(List<Curve> segments)
        {
            _segments = segments;
        }

        public IEnumerator<Curve> GetEnumerator() => _segments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
