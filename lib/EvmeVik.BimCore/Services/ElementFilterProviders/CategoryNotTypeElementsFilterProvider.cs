using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.BimCore.Services.ElementFilterProviders
{
    /// <summary>
    /// The filter that collects the elements (not the types) of the categories; with
    /// includeTypes, their types too.
    /// </summary>
    public class CategoryNotTypeElementsFilterProvider : IValueProvider<List<BuiltInCategory>, ElementFilter>
    {
        private readonly bool _includeTypes;

        public CategoryNotTypeElementsFilterProvider(bool includeTypes)
        {
            _includeTypes = includeTypes;
        }

        public ElementFilter Provide(List<BuiltInCategory> categories)
        {
            var categoryFilter = new ElementMulticategoryFilter(categories ?? new List<BuiltInCategory>());
            if (_includeTypes)
                return categoryFilter;
            return new LogicalAndFilter(categoryFilter, new ElementIsElementTypeFilter(true));
        }
    }
}
