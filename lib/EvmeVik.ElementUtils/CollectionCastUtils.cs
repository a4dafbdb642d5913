using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Casts the items of untyped collections the Revit API hands back.
    /// </summary>
    public static class CollectionCastUtils
    {
        /// <summary>
        /// The items that are of type T, skipping nulls and items of other types.
        /// </summary>
        public static List<T> WhereNotNullCastExt<T>(this IEnumerable items) => items.OfType<T>().ToList();
    }
}
