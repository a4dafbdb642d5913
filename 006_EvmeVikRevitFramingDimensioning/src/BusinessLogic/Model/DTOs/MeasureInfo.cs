using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs
{
    /// <summary>
    /// How one measurement of a rule's tab is made: its details, the strategy that measures, the
    /// join, the grouping of elements, how they lie in the view and whether it is vertical.
    /// </summary>
    public class MeasureInfo
    {
        public MeasureInfo(MeasurementDetailsBase measurementDetails, IMeasurementStrategy measurementStrategy,
            IMeasurementJoinStrategy measurementJoinStrategy, IEqualityComparer<Element> elementGrouping,
            ElementViewType elementPositionInView, View view, bool isVertical)
        {
            MeasurementDetails = measurementDetails;
            MeasurementStrategy = measurementStrategy;
            MeasurementJoinStrategy = measurementJoinStrategy;
            ElementGrouping = elementGrouping;
            ElementPositionInView = elementPositionInView;
            View = view;
            IsVertical = isVertical;
        }

        public MeasurementDetailsBase MeasurementDetails { get; }

        public IMeasurementStrategy MeasurementStrategy { get; }

        public IMeasurementJoinStrategy MeasurementJoinStrategy { get; }

        public IEqualityComparer<Element> ElementGrouping { get; }

        public ElementViewType ElementPositionInView { get; }

        public View View { get; }

        public bool IsVertical { get; }

        /// <summary>
        /// Set for measurements to the nearest element.
        /// </summary>
        public NearestElementMeasurementStrategyFactory NearestElementMeasurementStrategyFactory { get; set; }
    }
}
