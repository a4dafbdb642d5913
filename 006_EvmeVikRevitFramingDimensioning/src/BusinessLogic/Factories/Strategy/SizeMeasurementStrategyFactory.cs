/*
 * Picks a strategy for measuring an element's own size. Unlike the direction factory, every branch
 * compares MeasureSide by exact equality, and every strategy gets a null view and false flags.
 * Rebar and reference-plane sides are checked first. Then the rule kind decides: point- or
 * face-based rules choose between reference lines, location line and width, and every other rule
 * gets the length strategy.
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
    public class SizeMeasurementStrategyFactory : IFactory<EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy, MeasurementDetails, ElementViewType>
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to every strategy built.
        /// </summary>
        MeasureRule _rule;
        XYZ _rightDirection;
        XYZ _upDirection;
    
        public SizeMeasurementStrategyFactory(
            MeasureRule rule,
            XYZ rightDirection,
            XYZ upDirection)
        {
            _rule = rule;
            _rightDirection = rightDirection;
            _upDirection = upDirection;
        }

        public EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.IMeasurementStrategy Create(
            ElementViewType elementPositionInView,
            MeasureSide measureFromSide)
        {
            // This is exact equality, unlike the HasFlag test in the direction factory. For
            // example, RebarCenter | LocationLine skips this branch and is decided by the later
            // ones.
            if (measureFromSide == MeasureSide.RebarCenter)
            {
                // There is a single rebar strategy with no variant for sections or parallel
                // sections.
                return new RebarMeasurementStrategy(_rightDirection, _upDirection, null,
                    false, false);
            }
            else if (measureFromSide == MeasureSide.MostOutsideReferencePlanes)
            {
                return new MostDistantReferencePlanesMeasurementStrategy(_rightDirection, _upDirection, null,
                    false, false);
            }
            else if (measureFromSide == MeasureSide.CenterReferencePlanes)
            {
                return new CenterReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null,
                    false, false);
            }
            else if (measureFromSide == MeasureSide.SdimReferencePlane)
            {
                return new SdimReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null, false,
                    false);
            }
            else if (measureFromSide == MeasureSide.LeftReferencePlane)
            {
                return new LeftReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null, false,
                    false);
            }
            else if (measureFromSide == MeasureSide.RightReferencePlane)
            {
                return new RightReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null, false,
                    false);
            }
            else if (measureFromSide == MeasureSide.TopReferencePlane)
            {
                return new TopReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null, false,
                    false);
            }
            else if (measureFromSide == MeasureSide.BottomReferencePlane)
            {
                return new BottomReferencePlaneMeasurementStrategy(_rightDirection, _upDirection, null, false,
                    false);
            }
            else if (_rule.IsPointFaceBasedRule())
            {
                if (measureFromSide == MeasureSide.ReferenceLines)
                {
                    return new
                        AllLinesPerpendicularToMeasureDirectionExceptPerpendicularToViewAndReferencePlanes(_rightDirection,
                            _upDirection, null, false, false);
                }
                else if(measureFromSide == MeasureSide.LocationLine)
                {
                    return new ModelLineMeasurementStrategy(_rightDirection, _upDirection, null,
                        false, false);
                }
                else
                {
                    // Every side not matched above reaches the width strategy unchanged, and that
                    // strategy decides how to use it.
                    return new WidthMeasurementStrategy(measureFromSide);
                }
            }
            else
            {
                // Non-point-based rules always measure length and pass the requested side through.
                return new LengthMeasurementStrategy(measureFromSide);
            }
        }
    }
}
