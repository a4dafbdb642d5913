/*
 * Memoizes a wrapped value provider by key. Each input is reduced to an id, and the wrapped
 * provider runs only for ids not seen before. Results stay cached for the lifetime of this object.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    public class CachedValueProvider<THelper, T>: IValueProvider<THelper, T>
    {

        private readonly IValueProvider<THelper, T> _mainValueProvider;
        private readonly Func<THelper, object> _idProvider;
        private readonly Dictionary<object, T> _cahcedItems;

        public CachedValueProvider(IValueProvider<THelper, T> mainValueProvider,Func<THelper, object> idProvider)
        {
            _idProvider = idProvider;
            _mainValueProvider = mainValueProvider;
            _cahcedItems= new Dictionary<object, T>();
        }
        
        public T Provide(THelper item)
        {
            T value = default(T);
            // Items that map to equal ids share one cached value. The id must not be null, because
            // Dictionary rejects null keys.
            object id = _idProvider(item);
            if(_cahcedItems.TryGetValue(id, out value))
                return value;
            value = _mainValueProvider.Provide(item);
            // Default or null results are cached too, so the wrapped provider is never asked again
            // for that id.
            _cahcedItems[id] = value;
            return value;
        }
    }
}
