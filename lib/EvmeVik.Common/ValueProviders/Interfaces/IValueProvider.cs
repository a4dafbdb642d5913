namespace EvmeVik.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Provides a value computed from an input item.
    /// </summary>
    public interface IValueProvider<TIn, TOut>
    {
        TOut Provide(TIn item);
    }
}
