using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.ValueProviders.Implementations
{
  /// <summary>
  /// Provides the value given at construction.
  /// </summary>
  public class QuickProvider<T> : IProvider<T>
  {
    private readonly T _value;

    public QuickProvider(T value)
    {
      _value = value;
    }

    public T Provide()
    {
      return _value;
    }
  }
}
