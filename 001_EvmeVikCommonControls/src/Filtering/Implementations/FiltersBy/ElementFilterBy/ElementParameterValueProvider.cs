using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.CommonControls.Filtering.Implementations.FiltersBy.ElementFilterBy
{
    /// <summary>
    /// Reads a parameter (built-in, else by name) of an element, or of its type when the
    /// parameter is a type parameter: a double or int as stored, text, and an element id as the
    /// name of the element it points to. Null when there is no such parameter or value.
    /// </summary>
    public class ElementParameterValueProvider : IValueProvider<Element, object>
    {
        private readonly Document _doc;
        private readonly BuiltInParameter _builtInParameter;
        private readonly string _name;
        private readonly bool _isInstance;

        public ElementParameterValueProvider(Document doc, BuiltInParameter builtInParameter, string name, bool isInstance)
        {
            _doc = doc;
            _builtInParameter = builtInParameter;
            _name = name;
            _isInstance = isInstance;
        }

        public object Provide(Element item)
        {
            Element source = _isInstance || item is ElementType ? item : (_doc ?? item.Document)?.GetElement(item.GetTypeId());
            Parameter parameter = _builtInParameter != BuiltInParameter.INVALID
                ? source?.get_Parameter(_builtInParameter)
                : source?.LookupParameter(_name);
            if (parameter == null || !parameter.HasValue)
                return null;

            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return parameter.AsDouble();
                case StorageType.Integer:
                    return parameter.AsInteger();
                case StorageType.ElementId:
                    return parameter.AsValueString();
                default:
                    return parameter.AsString();
            }
        }
    }
}
