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
        /// The items that match, as a new list.
        /// </summary>
        public static List<T> FindAllExt<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            return items.Where(match).ToList();
        }

        public static HashSet<T> ToHashSetExt<T>(this IEnumerable<T> items)
        {
            return new HashSet<T>(items);
        }
    }
}
