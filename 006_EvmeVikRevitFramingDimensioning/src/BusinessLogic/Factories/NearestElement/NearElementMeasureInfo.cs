using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    /// <summary>
    /// The elements found near a measured element, each with the strategy that measures it.
    /// </summary>
    public class NearElementMeasureInfo
    {
        public List<MeasurableAndMeasurementStrategy> Near { get; } = new List<MeasurableAndMeasurementStrategy>();

        public class MeasurableAndMeasurementStrategy
        {
            public ElementWithFaceMeasure Measurable { get; set; }

            public IMeasurementStrategy MeasurementStrategy { get; set; }
        }
    }
}
