/*
 * Wraps one measurement's settings and keeps the view type and measurement kind it was built for,
 * so bindings can tell sibling wrappers apart. Measure and DimensionType write through to the
 * model and raise PropertyChanged. Measure also publishes its new value as MeasureSettingChanged
 * on the aggregator the owning details wrapper hands in and shares with its other measurements.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.WorkshopDrawings.TextNote;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// One measurement (horizontal, vertical or length) of a view's details. Switching it on or
    /// off is published on the owner's aggregator, so the tab colour follows.
    /// </summary>
    public class MeasurementDetailsWrapper : ModelWrapper<MeasurementDetailsBase>
    {
        /// <summary>
        /// Shared with the owner and its sibling measurements; it is used without a null check, so
        /// the owner must pass one.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        public MeasurementDetailsWrapper(MeasurementDetailsBase model, ElementViewType viewType,
            Enumerators.MeasurementType measurementType, IEventAggregator eventAggregator) : base(model)
        {
            ViewType = viewType;
            MeasurementType = measurementType;
            _eventAggregator = eventAggregator;
        }

        public ElementViewType ViewType { get; }

        public Enumerators.MeasurementType MeasurementType { get; }

        public bool Measure
        {
            get => Model.Measure;
            set
            {
                // Order: model, then PropertyChanged, then the event, so subscribers that read
                // this wrapper or the model see the new value. The value is published even when it
                // equals the old one.
                Model.Measure = value;
                OnPropertyChanged();
                _eventAggregator.GetEvent<MeasureSettingChanged>().Publish(value);
            }
        }

        public DisplayModel DimensionType
        {
            get => Model.DimensionType;
            set
            {
                Model.DimensionType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read from the model on each get; no setter and no notice.
        /// </summary>
        public TextNoteText TextNoteText => Model.TextNoteText;
    }
}
