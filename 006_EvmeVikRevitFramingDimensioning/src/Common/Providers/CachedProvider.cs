/*
 * Fetches one item from a wrapped provider on the first request and hands back that same instance
 * on every later call.
 */
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    public class CachedProvider<T> : IProvider<T>
        where T:class
    {
        private IProvider<T> _provider;
        private T _cachedItem;
    
        public CachedProvider(IProvider<T> provider)
        {
            _provider = provider;
            _cachedItem = null;
        }
        
        public T Provide()
        {
            // A null result is not stored, so the wrapped provider is asked again on the next
            // call.
            if (_cachedItem == null)
                _cachedItem = _provider.Provide();
            return _cachedItem;
        }
    }
}
