/*
 * Generic contract that searches a sequence and returns the matching items.
 */
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public interface ISearcher<T>
    {
        IEnumerable<T> Search(IEnumerable<T> items);
    }
}
