using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.CollectionExtensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on every item, in order.
        /// </summary>
        public static void ForEachExt<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// As ForEachExt, under the name callers used from Castle.Core.Internal.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) => items.ForEachExt(action);

        /// <summary>
        /// The items that match, as a new list.
        /// </summary>
        public static List<T> FindAllExt<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            return items.Where(match).ToList();
        }

        /// <summary>
        /// The items with distinct keys; of items sharing a key the first is kept.
        /// </summary>
        public static IEnumerable<T> DistinctByExt<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector)
        {
            HashSet<TKey> seen = new HashSet<TKey>();
            return items.Where(item => seen.Add(keySelector(item))).ToList();
        }

        /// <summary>
        /// As DistinctByExt, keys compared with the given comparer.
        /// </summary>
        public static IEnumerable<T> DistinctByExt<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            HashSet<TKey> seen = new HashSet<TKey>(comparer);
            return items.Where(item => seen.Add(keySelector(item))).ToList();
        }

        public static HashSet<T> ToHashSetExt<T>(this IEnumerable<T> items)
        {
            return new HashSet<T>(items);
        }

        /// <summary>
        /// Swaps the items at the two indexes.
        /// </summary>
        public static void SwapIndexes<T>(this IList<T> items, int first, int second)
        {
            T item = items[first];
            items[first] = items[second];
            items[second] = item;
        }
    }
}
