// Stand-in for the Revit API: a list of curves (a profile).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> _curves = new List<Curve>();

        public IEnumerator GetEnumerator() => _curves.GetEnumerator();

        public void Append(Curve curve) => _curves.Add(curve);
    }
}
