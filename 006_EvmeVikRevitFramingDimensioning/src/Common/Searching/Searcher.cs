/*
 * Searcher that keeps the items a filter accepts. Filtering is deferred, so the filter runs again
 * each time the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public class Searcher<T> : ISearcher<T>
    {
        private IFilter<T> _filter;
    
        public Searcher(IFilter<T> filter)
        {
            _filter = filter;
        }
        public IEnumerable<T> Search(IEnumerable<T> items)
        {
            return items.Where(i => _filter.Belongs(i));
        }
    }
}
