namespace EvmeVik.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// A value provider whose value is untyped.
    /// </summary>
    public interface IValueAsObjectProvider<T> : IValueProvider<T, object>
    {
    }
}
