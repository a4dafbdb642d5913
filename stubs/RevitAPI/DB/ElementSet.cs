// Stand-in for the Revit API: a set of elements (what Revit hands a command as its selection).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable
    {
        private readonly List<Element> _elements = new List<Element>();

        public int Size => _elements.Count;

        public bool Insert(Element element)
        {
            if (_elements.Contains(element)) return false;
            _elements.Add(element);
            return true;
        }

        public IEnumerator GetEnumerator() => _elements.GetEnumerator();
    }
}
