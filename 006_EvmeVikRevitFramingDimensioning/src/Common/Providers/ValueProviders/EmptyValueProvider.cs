/*
 * Value provider that ignores the item and always yields null.
 */
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers.ValueProviders
{
    public class EmptyValueProvider<T> : IValueAsObjectProvider<T>
    {
        public object Provide(T item)
        {
            return null;
        }
    }
}
