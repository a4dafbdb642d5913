/*
 * Reuses the base strategy selection for nearest elements, but takes the side from
 * NearestElementMeasurementDetails rather than from the caller. The constructor forwards all of
 * its arguments to the base.
 */
using Autodesk.Revit.DB;

using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy
{
    public class NearestElementMeasurementStrategyFactory : ByDirectionMeasurementStrategyFactory
    {
        public NearestElementMeasurementStrategyFactory(
            View view,
            XYZ elementsRightDirection,
            XYZ elementsUpDirection,
            XYZ xDirectionByView,
            XYZ yDirectionByView,
            Line lineByView,
            bool isSectionMeasurement)
            
            :base(view, elementsRightDirection, elementsUpDirection, xDirectionByView, yDirectionByView, lineByView, isSectionMeasurement)
        {

        }

        /// <summary>
        /// Delegates with NearestMeasureSide, so combined flags resolve exactly as the base order
        /// decides. For example, a side containing RebarCenter always yields a rebar strategy. The
        /// base Create stays callable with an explicit side.
        /// </summary>
        public EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy Create(
            NearestElementMeasurementDetails measurementDetails,
            ElementViewType elementPositionInView)
        {
            return this.Create(elementPositionInView, measurementDetails.NearestMeasureSide);
        }
    }
}
