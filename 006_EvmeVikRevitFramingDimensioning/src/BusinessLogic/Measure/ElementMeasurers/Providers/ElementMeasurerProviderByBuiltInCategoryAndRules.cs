using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers.Providers
{
    /// <summary>
    /// The measurer for one picked element under the element rule: every category is measured by
    /// its faces, in the rule's dimension type.
    /// </summary>
    public class ElementMeasurerProviderByBuiltInCategoryAndRules : IValueProvider<Element, IElementMeasurer<Element>>
    {
        private readonly DocumentContainer _documentContainer;
        private readonly ElementMeasureRule _rule;

        public ElementMeasurerProviderByBuiltInCategoryAndRules(DocumentContainer documentContainer, ElementMeasureRule rule)
        {
            _documentContainer = documentContainer;
            _rule = rule;
        }

        public IElementMeasurer<Element> Provide(Element element) =>
            new SingleElementMeasurerGeneric(_documentContainer, _rule,
                new DimensionTypesRepository(new QuickProvider<Document>(_documentContainer.CurrentProjectDocument)));
    }
}
