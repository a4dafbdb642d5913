// Stand-in for the Revit API: a railing along its path.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Architecture
{
    public class Railing : Element
    {
        internal IList<Curve> Path { get; set; } = new List<Curve>();

        public IList<Curve> GetPath() => Path;
    }
}
