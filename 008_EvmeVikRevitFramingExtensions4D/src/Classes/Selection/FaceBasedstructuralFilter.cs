/*
 * Lets a pick through only when it is a face-hosted family instance whose host is a structural
 * framing family instance. Picks of references are refused.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Lets through face-hosted details placed on structural framing members.
    /// </summary>
    public class FaceBasedstructuralFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            var instance = elem as FamilyInstance;
            // Rejects non-instances, instances without a type and types not hosted by a face
            // before any host is looked up.
            if (instance?.Symbol == null || HostUtils.GetFamilyHostingBehavior(instance.Symbol) != FamilyHostingBehavior.Face)
                return false;

            var host = HostUtils.GetHost(instance);
            // A host with no category is rejected.
            return host is FamilyInstance && host.Category != null
                && host.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
