using System.Collections.Generic;
using System.Linq;
using EvmeVik.Utilities;

namespace EvmeVik.CollectionExtensions.RangedCollection
{
    /// <summary>
    /// Keeps a list of ranges contiguous: ordered by To, each range starts where the one before it
    /// ends, and a range left empty by a neighbour's wider To is dropped.
    /// </summary>
    public class RangeCollectionItemsManager<T> where T : IRangeCollectionItem
    {
        /// <summary>
        /// The first range keeps its From.
        /// </summary>
        public List<T> ProcessToFromRanges(List<T> items)
        {
            if (items == null || items.Count == 0)
            {
                return items;
            }
            return ProcessToFromRanges(items, items.OrderBy(x => x.To).First().From);
        }

        /// <summary>
        /// The first range starts at start.
        /// </summary>
        public List<T> ProcessToFromRanges(List<T> items, double start)
        {
            if (items == null || items.Count == 0)
            {
                return items;
            }
            List<T> ordered = items.OrderBy(x => x.To).ToList();
            List<T> result = new List<T>();
            double from = start;
            foreach (T item in ordered)
            {
                if (result.Count > 0 && (item.To < from || DoubleUtilities.IsDoublesEqual(item.To, from)))
                {
                    continue;
                }
                item.From = from;
                result.Add(item);
                from = item.To;
            }
            return result;
        }
    }
}
