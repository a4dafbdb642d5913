// Stand-in for the Revit API: a list of references (dimension references).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> _references = new List<Reference>();

        public int Size => _references.Count;

        public void Append(Reference reference) => _references.Add(reference);

        public Reference get_Item(int index) => _references[index];

        public IEnumerator GetEnumerator() => _references.GetEnumerator();
    }
}
