// Stand-in for the Revit API: a loop of edges.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> _edges = new List<Edge>();

        internal void Append(Edge edge) => _edges.Add(edge);

        public IEnumerator GetEnumerator() => _edges.GetEnumerator();
    }
}
