/*
 * Measures one Revit element under a single stored rule: each Measure call builds a new
 * ElementMeasurerGeneric on the container's UI document, sets its dimensioner's type from the
 * repository, then hands the element and rule to it.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    public class SingleElementMeasurerGeneric : IElementMeasurer<Element>
    {
        private DocumentContainer _docH;
        private ElementMeasureRule _measurementRule;
        private DimensionTypesRepository _dimensionTypeProvider;
        public SingleElementMeasurerGeneric(DocumentContainer docH, ElementMeasureRule rule, DimensionTypesRepository dimensionTypeProvider)
        {
            _docH = docH;
            _measurementRule = rule;
            _dimensionTypeProvider = dimensionTypeProvider;
        }

        public IEnumerable<Dimension> Measure(Element item)
        {
            // Stays null when item is null, so callers get null rather than an empty sequence.
            IList<Dimension> result = null;
            if (item != null)
            {
                ElementMeasurerGeneric measurer = new ElementMeasurerGeneric(_docH.UiDoc);
                // Looked up by the rule's dimension type id on every call, and set before
                // MeasureElement so the dimensioner uses it.
                measurer.Dimensioner.DimensionType = _dimensionTypeProvider.GetDimensionType(_measurementRule.DimensionType.Id);
                result = measurer.MeasureElement(item, _measurementRule);
            }
            return result;
        }
    }
}
