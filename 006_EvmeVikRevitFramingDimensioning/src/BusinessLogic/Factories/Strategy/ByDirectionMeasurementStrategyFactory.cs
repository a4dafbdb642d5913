/*
 * Chooses a measurement strategy from the MeasureSide flags and the element's position in the
 * view. The checks run in a fixed order and the first match wins: rebar center (split by section
 * kind), location line, reference lines, most-outside planes, center planes and the sdim plane,
 * all tested by flag. The four single reference planes are then tested by exact equality. Anything
 * else gets the default model-line strategy, wrapped in ViewMeasurmentStrategy when a view line
 * was given.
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
    public class ByDirectionMeasurementStrategyFactory : IFactory<EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy, MeasurementDetails, ElementViewType>
    {
        /// <summary>
        /// The element directions and the view line are used only by the view wrapper; the view
        /// axes go to every strategy.
        /// </summary>
        readonly XYZ _elementsRightDirection;
        readonly XYZ _elementsUpDirection;
        readonly XYZ _xDirectionByView;
        readonly XYZ _yDirectionByView;
        readonly Line _lineByView;
        readonly View _view;
        bool _isSectionMeasurement;

        public ByDirectionMeasurementStrategyFactory(
            View view,
            XYZ elementsRightDirection,
            XYZ elementsUpDirection,
            XYZ xDirectionByView,
            XYZ yDirectionByView,
            Line lineByView,
            bool isSectionMeasurement)
        {
            _isSectionMeasurement = isSectionMeasurement;
            _view = view;
            _elementsRightDirection = elementsRightDirection;
            _elementsUpDirection = elementsUpDirection;
            _xDirectionByView = xDirectionByView;
            _yDirectionByView = yDirectionByView;
            _lineByView = lineByView;
        }
        
        public EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy Create(
            ElementViewType elementPositionInView,
            MeasureSide measureFromSide)
        {
            // Built up front because three paths use it: LocationLine, a missing view line, and
            // the inner strategy of the view wrapper.
            EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy measurementStrategy =
                new EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
                .ModelLineMeasurementStrategy(_xDirectionByView, _yDirectionByView, _view, false, _isSectionMeasurement);

            // HasFlag sends any combination that contains RebarCenter to a rebar strategy,
            // whatever other flags it has. For example, RebarCenter | LocationLine gives a rebar
            // strategy.
            if (measureFromSide.HasFlag(MeasureSide.RebarCenter))
            {
                // The two section variants pass fixed last flags: false for parallel sections and
                // true for sections, rather than _isSectionMeasurement.
                if (elementPositionInView == ElementViewType.ParallelSection)
                {
                    return new RebarParallelSectionCenterLineMeasurementStrategy(_xDirectionByView,
                        _yDirectionByView, _view, false, false);
                }
                else if (elementPositionInView == ElementViewType.Section)
                {
                    return new RebarSectionCenterLineMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                        _view, false, true);
                }
                else
                {
                    return new RebarMeasurementStrategy(_xDirectionByView, _yDirectionByView, _view, 
                        false, _isSectionMeasurement);
                }
            }
            
            // LocationLine is tested before the plane flags, so a value that also contains
            // ReferenceLines still gets the model-line strategy.
            if (measureFromSide.HasFlag(MeasureSide.LocationLine))
            {
                return measurementStrategy;
            }

            if (measureFromSide.HasFlag(MeasureSide.ReferenceLines))
            {
                return new AllLinesPerpendicularToMeasureDirectionExceptPerpendicularToViewAndReferencePlanes(_xDirectionByView,
                    _yDirectionByView, _view, false, _isSectionMeasurement);
            }                            

            if (measureFromSide.HasFlag(MeasureSide.MostOutsideReferencePlanes))
            {
                return new MostDistantReferencePlanesMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                    _view, false, _isSectionMeasurement);
            }

            if (measureFromSide.HasFlag(MeasureSide.CenterReferencePlanes))
            {
                return new CenterReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                    _view, false, _isSectionMeasurement);
            }

            if (measureFromSide.HasFlag(MeasureSide.SdimReferencePlane))
            {
                return new SdimReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                    _view, false, _isSectionMeasurement);
            }

            // These four use equality, not HasFlag, so a value with any extra bit set fails all
            // four and falls through to the view wrapper.
            if (measureFromSide == MeasureSide.LeftReferencePlane)
            {
                return new LeftReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                    _view, false, _isSectionMeasurement);
            }
            if (measureFromSide == MeasureSide.RightReferencePlane)
            {
                return new RightReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView,
                    _view, false, _isSectionMeasurement);
            }
            if (measureFromSide == MeasureSide.TopReferencePlane)
            {
                return new TopReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView,
                    _view, false, _isSectionMeasurement);
            }
            if (measureFromSide == MeasureSide.BottomReferencePlane)
            {
                return new BottomReferencePlaneMeasurementStrategy(_xDirectionByView, _yDirectionByView, 
                    _view, false, _isSectionMeasurement);
            }

            // With no view line there is nothing to wrap, and the plain model-line strategy is
            // returned.
            if (_lineByView == null)
            {
                return measurementStrategy;
            }

            return new ViewMeasurmentStrategy(measureFromSide, _view, _elementsRightDirection, 
                _elementsUpDirection, _xDirectionByView, _lineByView, measurementStrategy);
        }
    }
}
