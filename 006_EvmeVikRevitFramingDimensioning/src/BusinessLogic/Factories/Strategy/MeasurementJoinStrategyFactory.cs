/*
 * Builds the rule set that combines measurements: one primary join rule chosen from the details,
 * then a uniqueness filter, all run through a CompositeJoinRule.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using EvmeVik.ElementExtentions;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy
{
    public class MeasurementJoinStrategyFactory
    {
        public IMeasurementJoinStrategy StandardJoinByDetails(MeasurementDetails details, Plane levelPlane, bool isVertical)
        {
            IEqualityComparer<Line> lineEquality = new LineOnPlanePathEqualityComparer(levelPlane);

            var strategies = new List<IMeasurementJoinStrategy>();
            

            if (details.JoinMeasurements)
            {
                // The && binds tighter than ||, so join-by-side applies when a vertical measure
                // has VerticalDimensionSide ByElement, or a horizontal one has
                // HorizontalDimensionSide ByElement. Any other side setting joins everything.
                if (isVertical && details.VerticalDimensionSide == HorizontalDirection.ByElement ||
                    !isVertical && details.HorizontalDimensionSide == VerticalDirection.ByElement)
                {
                    strategies.Add(new MeasurementJoinBySide());
                }
                else
                {
                    strategies.Add(new JoinAllMeasurementsRule());
                }
            }
            else
            {
                // Without joining, measurements are matched by comparing their lines on the level
                // plane.
                strategies.Add(new StandardMeasurmentJoinRule(lineEquality));
            }


            // The uniqueness filter is added last in every case, so it runs after whichever join
            // rule was chosen.
            strategies.Add(new UniqueFilterRule());

            return new CompositeJoinRule(strategies);
        }
    }
}
