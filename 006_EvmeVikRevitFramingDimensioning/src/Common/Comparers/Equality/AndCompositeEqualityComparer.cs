/*
 * Combines several equality comparers so that two items count as equal only when all of them
 * agree. The hash folds each comparer's hash in turn, so items that every comparer finds equal
 * also get the same combined hash.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality
{
    /// <summary>
    /// Items are equal when every comparer finds them equal.
    /// </summary>
    public class AndCompositeEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly List<IEqualityComparer<T>> _comparers;

        public AndCompositeEqualityComparer(IEnumerable<IEqualityComparer<T>> comparers)
        {
            _comparers = comparers.ToList();
        }

        /// <summary>
        /// With no comparers, All is true, so every pair is equal.
        /// </summary>
        public bool Equals(T x, T y) => _comparers.All(c => c.Equals(x, y));

        /// <summary>
        /// For two comparers hashing to 5 and 7: (17*31+5)*31+7 = 16499; with none the hash is 17.
        /// Arithmetic is unchecked by default, so large values wrap instead of throwing.
        /// </summary>
        public int GetHashCode(T item) => _comparers.Aggregate(17, (hash, c) => hash * 31 + c.GetHashCode(item));
    }
}
