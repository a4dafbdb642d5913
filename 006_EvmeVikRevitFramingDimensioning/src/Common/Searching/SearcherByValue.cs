/*
 * Searcher that reduces each item to a value through a value provider and keeps the items whose
 * value the filter accepts.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public class SearcherByValue<T> : ISearcher<T>
    {
        private IValueProvider<T, object> _valueProvider;
        private IFilter<object> _filter;

        public SearcherByValue(IFilter filter, IValueProvider<T, object> valueProvider)
        {
            _valueProvider = valueProvider;
            _filter = filter;
        }

        public IEnumerable<T> Search(IEnumerable<T> items)
        {
            // Deferred: the provider and the filter run once per item on every enumeration. For
            // example, a type-name provider paired with a case-insensitive text filter keeps the
            // items whose names match.
            return items.Where(i =>
            {
                var value = _valueProvider.Provide(i);
                return _filter.Belongs(value);
            });
        }
    }
}
