/*
 * Filter that negates a wrapped filter, accepting exactly the items the wrapped one rejects.
 */
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters
{
    public class InverseFilter<T> : IFilter<T>
    {
        private IFilter<T> _filterToInverse;

        public string Name { get; set; }
        public string Guid { get; set; }
        public InverseFilter(IFilter<T> filterToInverse)
        {
            _filterToInverse = filterToInverse;
        }

        public bool Belongs(T item)
        {
            return !_filterToInverse.Belongs(item);
        }

        /// <summary>
        /// This filter holds no state of its own, and Reset does not reach the wrapped filter.
        /// </summary>
        public void Reset()
        {
           
        }
    }
}
