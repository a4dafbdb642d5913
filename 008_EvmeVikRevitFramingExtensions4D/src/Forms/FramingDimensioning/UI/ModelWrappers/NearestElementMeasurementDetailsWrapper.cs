/*
 * Narrows the measurement wrapper to nearest-element details and fixes their view type to
 * NearestElement, so callers pass only the measurement kind and the aggregator.
 */
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// A measurement to the nearest element.
    /// </summary>
    public class NearestElementMeasurementDetailsWrapper : MeasurementDetailsWrapper
    {
        /// <summary>
        /// Only a NearestElementMeasurementDetails can be passed, though Model is still typed as
        /// the base details.
        /// </summary>
        public NearestElementMeasurementDetailsWrapper(NearestElementMeasurementDetails model,
            Enumerators.MeasurementType measurementType, IEventAggregator eventAggregator)
            : base(model, ElementViewType.NearestElement, measurementType, eventAggregator)
        {
        }
    }
}
