using System.Collections;
using System.Collections.Generic;

namespace EvmeVik.Utilities
{
    /// <summary>
    /// Null-safe emptiness checks for collections. Each method can be called as an extension or
    /// through the class.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// True when the collection is null or holds no items.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
        {
            return collection == null || collection.Count == 0;
        }

        /// <summary>
        /// True when the list is null or holds no items.
        /// </summary>
        public static bool IsNullOrEmptyIList(this IList list)
        {
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// True when the collection (a list or a dictionary) holds no items; null counts as empty.
        /// </summary>
        public static bool IsEmpty(ICollection collection)
        {
            return collection == null || collection.Count == 0;
        }
    }
}
