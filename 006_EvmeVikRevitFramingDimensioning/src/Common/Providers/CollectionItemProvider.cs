/*
 * Returns the first item in a sequence whose provided value equals a fixed comparison object, or
 * default(T) when none matches.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    public class CollectionItemProvider<T> : ICollectionItemProvider<T>
    {
        private IValueProvider<T, object> _valueProvider;
        private object _comparerTo;
        
        public CollectionItemProvider(IValueProvider<T, object> valueProvider,object comparerTo)
        {
            _valueProvider = valueProvider;
            _comparerTo = comparerTo;
        }

        public T Provide(IEnumerable<T> items)
        {
            // The provided value's Equals decides the match, so boxed numbers must also agree in
            // type; enumeration stops at the first hit.
            return items.FirstOrDefault(i => _valueProvider.Provide(i).Equals(_comparerTo));
        }
    }
}
