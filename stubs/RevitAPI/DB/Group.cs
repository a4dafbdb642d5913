// Stand-in for the Revit API: a group of elements, known by its name and its members.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Group : Element
    {
        internal readonly List<ElementId> MemberIds = new List<ElementId>();

        public IList<ElementId> GetMemberIds() => MemberIds.ToList();
    }
}
