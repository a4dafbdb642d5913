using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.CommonControls.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The name of an element's type (of the element itself when it is a type).
    /// </summary>
    public class TypeNameProvider : IValueProvider<Element, object>
    {
        public object Provide(Element item)
        {
            var type = item as ElementType ?? item.Document?.GetElement(item.GetTypeId()) as ElementType;
            return type?.Name;
        }
    }
}
