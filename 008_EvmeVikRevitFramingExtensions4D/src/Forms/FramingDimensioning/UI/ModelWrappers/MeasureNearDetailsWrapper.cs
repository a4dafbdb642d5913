/*
 * Wraps a rule's nearest-element details with two measurement wrappers, horizontal and vertical,
 * on an aggregator of its own; no length measurement is built. Switching either measurement on or
 * off publishes MeasureSettingChanged on EventAggregator.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// The nearest-element details of a rule.
    /// </summary>
    public class MeasureNearDetailsWrapper : ModelWrapper<MeasureNearDetailsDetails>
    {
        public MeasureNearDetailsWrapper(MeasureNearDetailsDetails model) : base(model)
        {
            // Created first because both measurement wrappers take it in their constructors.
            EventAggregator = new EventAggregator();
            // No view type is passed: the nearest-element wrapper fixes it to NearestElement
            // itself.
            HorizontalDetails = new NearestElementMeasurementDetailsWrapper(model.HorizontalDetails, Enumerators.MeasurementType.Horizontal, EventAggregator);
            VerticalDetails = new NearestElementMeasurementDetailsWrapper(model.VerticalDetails, Enumerators.MeasurementType.Vertical, EventAggregator);
        }

        public IEventAggregator EventAggregator { get; }

        public ElementViewType ViewType => Model.ViewType;

        public NearestElementMeasurementDetailsWrapper HorizontalDetails { get; }

        public NearestElementMeasurementDetailsWrapper VerticalDetails { get; }

        public DisplayModel TagType
        {
            get => Model.TagType;
            set
            {
                // The model is written before PropertyChanged is raised.
                Model.TagType = value;
                OnPropertyChanged();
            }
        }
    }
}
