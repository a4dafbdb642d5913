// Stand-in for the Revit API: an assembly of member elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class AssemblyInstance : Element
    {
        public string AssemblyTypeName => Document?.GetElement(TypeId)?.Name ?? Name;

        /// <summary>Origin at the assembly's location, axes of the model.</summary>
        public Transform GetTransform()
        {
            Transform transform = Transform.Identity;
            if (Location is LocationPoint point) transform.Origin = point.Point;
            return transform;
        }


        public ICollection<ElementId> GetMemberIds() =>
            Document.Elements.Where(e => e.AssemblyInstanceId == Id).Select(e => e.Id).ToList();
    }
}
