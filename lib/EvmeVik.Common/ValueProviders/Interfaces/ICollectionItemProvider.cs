using System.Collections.Generic;

namespace EvmeVik.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Picks one item out of a collection.
    /// </summary>
    public interface ICollectionItemProvider<T>
    {
        T Provide(IEnumerable<T> items);
    }
}
