// Stand-in for the Revit API: the edge loops of a face.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> _loops = new List<EdgeArray>();

        internal void Append(EdgeArray loop) => _loops.Add(loop);

        public IEnumerator GetEnumerator() => _loops.GetEnumerator();
    }
}
