using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.Analyzers
{
    /// <summary>
    /// Reads the profiles of hosts and what they host.
    /// </summary>
    public class BaseProfileManager
    {
        /// <summary>
        /// When set, temporary model changes made to read a profile are rolled back instead of
        /// regenerated; the framing start-up sets it.
        /// </summary>
        public static bool OPTIMIZATION_REPLACE_REGENERATE_WITH_ROLLBACK;

        /// <summary>
        /// The family instances (doors, windows, openings) the host holds; with
        /// includeNestedHosts, also those hosted by them in turn.
        /// </summary>
        public static List<ElementId> GetHostObjectInserts(HostObject host, bool includeNestedHosts)
        {
            var result = new List<ElementId>();
            if (host == null)
                return result;
            var filter = new ElementClassFilter(typeof(FamilyInstance));
            foreach (ElementId id in host.GetDependentElements(filter).Where(id => id != host.Id))
            {
                if (result.Contains(id))
                    continue;
                result.Add(id);
                if (includeNestedHosts && host.Document.GetElement(id) is FamilyInstance instance)
                    result.AddRange(instance.GetDependentElements(filter).Where(x => x != id && !result.Contains(x)));
            }
            return result;
        }
    }
}
