// Stand-in for the Revit API: a group of a shared parameter file.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DefinitionGroup
    {
        internal DefinitionGroup() { }

        public IList<Definition> Definitions { get; } = new List<Definition>();
    }
}
