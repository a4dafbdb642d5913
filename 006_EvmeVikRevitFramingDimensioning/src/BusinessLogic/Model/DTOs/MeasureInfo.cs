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
    /// How one measurement of a rule's tab is made; of what the builders hand in, it keeps what the
    /// nearest-element measuring reads: the details and whether it is vertical.
    /// </summary>
    public class MeasureInfo
    {
        public MeasureInfo(MeasurementDetailsBase measurementDetails, IMeasurementStrategy measurementStrategy,
            IMeasurementJoinStrategy measurementJoinStrategy, IEqualityComparer<Element> elementGrouping,
            ElementViewType elementPositionInView, View view, bool isVertical)
        {
            MeasurementDetails = measurementDetails;
            IsVertical = isVertical;
        }

        public MeasurementDetailsBase MeasurementDetails { get; }

        public bool IsVertical { get; }

        /// <summary>
        /// Set for measurements to the nearest element.
        /// </summary>
        public NearestElementMeasurementStrategyFactory NearestElementMeasurementStrategyFactory { get; set; }
    }
}
