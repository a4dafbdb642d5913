using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.ValueProviders.Implementations.Elements
{
  /// <summary>
  /// Provides the element given at construction, for code that reads or writes data on one
  /// element through a provider.
  /// </summary>
  public class ElementProvider<T> : IProvider<T> where T : Element
  {
    private readonly T _element;

    public ElementProvider(T element)
    {
      _element = element;
    }

    public T Provide()
    {
      return _element;
    }
  }
}
