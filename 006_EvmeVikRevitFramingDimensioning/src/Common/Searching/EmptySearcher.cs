/*
 * Searcher that applies no criteria and returns the given sequence itself, unchanged.
 */
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public class EmptySearcher<T> : ISearcher<T>
    {
        public IEnumerable<T> Search(IEnumerable<T> items)
        {
            return items;
        }
    }
}
