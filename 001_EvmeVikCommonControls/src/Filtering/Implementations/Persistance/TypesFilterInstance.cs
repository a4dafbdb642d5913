using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;

namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Saved filters applied to element instances. The parameter each filter reads is the one
    /// its Guid names (see ElementFilterByFactory), so no list of available filters is needed.
    /// </summary>
    public class TypesFilterInstance : TypesFilter
    {
        public bool AllowElement(Element element)
        {
            List<IFilterBy<Element, Parameter, object>> filters = (Filters ?? new PersistedFilterWithBooleanOperation[0])
                .Where(x => x != null)
                .Select(x => ElementFilterByFactory.GetFilterByGuid(x.FilterByGuid, element))
                .Where(x => x != null)
                .ToList();
            return FilteringRulesConverterToFilter<Element, Parameter>.ConstructFilter(this, filters).Belongs(element);
        }
    }
}
