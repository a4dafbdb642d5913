/*
 * Adapter that lets a value provider written for plain Revit elements serve elements with face
 * measures, by passing it the wrapped element instance; value-based searching can then run over
 * measured elements.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public class ValueProviderConverterToElement:IValueProvider<ElementWithFaceMeasure,object>
    {
        private IValueProvider<Element, object> _baseProvider;
        
        public ValueProviderConverterToElement(IValueProvider<Element, object> baseProvider)
        {
            _baseProvider = baseProvider;
        }

        public object Provide(ElementWithFaceMeasure item)
        {
            return _baseProvider.Provide(item.Element.Instance);
        }
    }
}
