// Stand-in for the Revit API: the faces of a solid.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FaceArray : IEnumerable
    {
        private readonly List<Face> _faces;

        internal FaceArray(IEnumerable<Face> faces)
        {
            _faces = new List<Face>(faces);
        }

        public int Size => _faces.Count;

        public Face get_Item(int index) => _faces[index];

        public IEnumerator GetEnumerator() => _faces.GetEnumerator();
    }
}
