// Stand-in for the Revit API: a group of elements, known by its name; its members are the elements
// it owns (owner="group id" in model files).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Group : Element
    {
        public IList<ElementId> GetMemberIds() => Document.Elements.Where(e => e.OwnerId == Id).Select(e => e.Id).ToList();
    }
}
