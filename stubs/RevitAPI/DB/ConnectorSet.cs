// Stand-in for the Revit API: a set of connectors.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Copies the connectors it is given and offers only Size and enumeration, unlike Revit's
    /// fuller set.
    /// </summary>
    public class ConnectorSet : IEnumerable
    {
        private readonly List<Connector> _connectors;

        internal ConnectorSet(IEnumerable<Connector> connectors)
        {
            _connectors = new List<Connector>(connectors);
        }

        public int Size => _connectors.Count;

        public IEnumerator GetEnumerator() => _connectors.GetEnumerator();
    }
}
