using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.MepUtils
{
    /// <summary>
    /// Reads what an MEP element is connected to and its insulation.
    /// </summary>
    public static class MepElementUtils
    {
        /// <summary>
        /// The elements the element's connectors meet.
        /// </summary>
        public static List<Element> GetConnectedElements(this Element element)
        {
            return element.GetConnectors()
                .SelectMany(c => c.AllRefs.Cast<Connector>())
                .Select(c => c.Owner)
                .Where(o => o != null && o.Id != element.Id)
                .GroupBy(o => o.Id)
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// The thickness of the element's insulation; 0 when it is not insulated.
        /// </summary>
        public static double GetInsullationThickness(this Element element)
        {
            Parameter p = element?.get_Parameter(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS);
            return p != null && p.HasValue ? p.AsDouble() : 0;
        }
    }
}
