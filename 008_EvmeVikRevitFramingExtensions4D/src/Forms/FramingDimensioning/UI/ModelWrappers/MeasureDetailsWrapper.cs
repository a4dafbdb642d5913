/*
 * Wraps one view's details and builds a measurement wrapper for each of its three measurements
 * (horizontal, vertical and length), all sharing one aggregator created here. Each measurement
 * publishes MeasureSettingChanged on it when switched on or off, so a holder of this wrapper hears
 * every measurement of this view through EventAggregator but none from other views.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// The details of one view type of a rule. Its measurements publish on this wrapper's own
    /// aggregator.
    /// </summary>
    public class MeasureDetailsWrapper : ModelWrapper<MeasureDetails>
    {
        public MeasureDetailsWrapper(MeasureDetails model) : base(model)
        {
            // Assigned before the three wrappers are built, since each takes it in its constructor
            // and keeps it for its Measure setter.
            EventAggregator = new EventAggregator();
            // Each measurement gets the model's view type and its own kind; the model's details
            // objects are taken once here and kept.
            HorizontalDetails = new MeasurementDetailsWrapper(model.HorizontalDetails, model.ViewType, Enumerators.MeasurementType.Horizontal, EventAggregator);
            VerticalDetails = new MeasurementDetailsWrapper(model.VerticalDetails, model.ViewType, Enumerators.MeasurementType.Vertical, EventAggregator);
            LengthDetails = new MeasurementDetailsWrapper(model.LengthDetails, model.ViewType, Enumerators.MeasurementType.Length, EventAggregator);
        }

        public IEventAggregator EventAggregator { get; }

        public ElementViewType ViewType => Model.ViewType;

        public GroupingConfiguration Grouping => Model.Grouping;

        public MeasurementDetailsWrapper HorizontalDetails { get; }

        public MeasurementDetailsWrapper VerticalDetails { get; }

        public MeasurementDetailsWrapper LengthDetails { get; }

        public DisplayModel TagType
        {
            get => Model.TagType;
            set
            {
                // The model is written before the notice, so bound controls read the new tag type.
                Model.TagType = value;
                OnPropertyChanged();
            }
        }
    }
}
