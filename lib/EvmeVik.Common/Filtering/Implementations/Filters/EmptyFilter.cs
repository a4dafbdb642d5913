using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.Filters
{
    /// <summary>
    /// The filter that lets every item through.
    /// </summary>
    public class EmptyFilter<T> : IFilter<T>
    {
        public bool Belongs(T item)
        {
            return true;
        }
    }
}
