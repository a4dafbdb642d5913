using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace EvmeVik.Revit.Extentions.InsertElements.VirtualGrid.Grouping
{
    /// <summary>
    /// The elements of a virtual grid are kept in Revit groups named by the grid's group id.
    /// </summary>
    public static class RvtGroup
    {
        /// <summary>
        /// The family instances of the groups named groupID that stand in the space.
        /// </summary>
        public static List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            var result = new List<FamilyInstance>();
            if (space == null)
                return result;
            Document doc = space.Document;
            foreach (Group group in new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>().Where(x => x.Name == groupID))
            {
                foreach (ElementId id in group.GetMemberIds())
                {
                    if (doc.GetElement(id) is FamilyInstance instance && instance.Space != null && instance.Space.Id == space.Id)
                        result.Add(instance);
                }
            }
            return result;
        }
    }
}
