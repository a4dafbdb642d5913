using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// Values built once and kept by key until the cache is cleared (at each framing tool's
    /// start, so nothing of another document is reused).
    /// </summary>
    public class CacheManager
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// The value kept under the key; built with create on the first request.
        /// </summary>
        public T Get<T>(string key, Func<T> create)
        {
            lock (_values)
            {
                object value;
                if (!_values.TryGetValue(key, out value) || !(value is T))
                {
                    value = create();
                    _values[key] = value;
                }
                return (T)value;
            }
        }

        public void Clear()
        {
            lock (_values)
            {
                _values.Clear();
            }
        }
    }
}
