using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    /// <summary>
    /// How a near element is measured: at the side the details name, or, to its nearest side, at
    /// the side that faces the measured element.
    /// </summary>
    public class NearestSideStrategyPicker
    {
        public IMeasurementStrategy PickStrategy(MeasureAndSide measureAndSide, NearestElementMeasurementDetails settings,
            NearestElementMeasurementStrategyFactory factory)
        {
            if (settings.MeasureNearestSide == SearchForNearestSide.NearestSide)
                return factory.Create(settings.MeasureElementViewType,
                    measureAndSide.SimpleSide == MeasureSide.Right ? MeasureSide.Left : MeasureSide.Right);
            return factory.Create(settings, settings.MeasureElementViewType);
        }
    }
}
