/*
 * Handles the join settings of one measure rule. JoinBetweenRuleTabs tags measurements so that
 * dimensions from different tabs of the rule can be joined, and StandardJoinByDetails assembles
 * the join strategy for a single tab. Tagging happens only when more than one tab has
 * JoinDimensionsBetweenMeasureDetailsTabs set.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.Common.Utils;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination.JoinBetweenTabs
{
    /// <summary>
    /// Объединяет одинаковые размерные линии между вкладками одного правила
    /// </summary>
    public class RuleInterTabJoinDimensionLines
    {
        private MeasureRule _rule;

        public RuleInterTabJoinDimensionLines(MeasureRule rule)
        {
            this._rule = rule;
        }

        /// <summary>
        /// Объединяет размеры собранные для вкладок отдельного правила между собой
        /// </summary>
        /// <param name="singleRuleAllTabsMeasurements">Все размерные линии собранные для одного правила</param>
        public List<MeasurementInfo> JoinBetweenRuleTabs(List<MeasurementInfo> singleRuleAllTabsMeasurements)
        {
            // Any exception is swallowed and the list is returned as it stands, possibly with some
            // measurements already tagged.
            try
            {
                if (_rule.MeasureDetails.Count(tab =>
                        tab.JoinDimensionsBetweenMeasureDetailsTabs) > 1)
                {
                    // The priority group is chosen by view type, not by tab, so every tab sharing
                    // the first flagged tab's view type falls into it, and unflagged tabs fall
                    // into the other group. For example, tabs A (flagged), B (flagged) and C
                    // (unflagged) with distinct view types give A "0", and B and C "5".
                    var priorityTabToDefinePositionsOfDim = _rule.MeasureDetails
                        .FirstOrDefault(tab => tab.JoinDimensionsBetweenMeasureDetailsTabs).ViewType;
                    List<MeasurementInfo> priorityTabMeasurements =
                        singleRuleAllTabsMeasurements.FindAll(x => x.ElementPositionInView == priorityTabToDefinePositionsOfDim);
                    List<MeasurementInfo> otherTabsMeasurements =
                        singleRuleAllTabsMeasurements.FindAll(x => x.ElementPositionInView != priorityTabToDefinePositionsOfDim);
                    // Measurements are changed in place and keyed by the rule ID, so the returned
                    // list is the same instance that was passed in.
                    priorityTabMeasurements.ForEach(m => m.JoinBetweenSameRuleTabsInfo = 
                        new JoinMeasurementsBetweenSameRuleTabsInfo(this._rule.ID.ToString(), "0"));
                    otherTabsMeasurements.ForEach(m => m.JoinBetweenSameRuleTabsInfo =
                        new JoinMeasurementsBetweenSameRuleTabsInfo(this._rule.ID.ToString(), "5"));
                }
            }
            catch { }

            return singleRuleAllTabsMeasurements;
        }

        /// <summary>
        /// Logic that defines will dimensions in rule tab could be joined 
        /// </summary>
        public IMeasurementJoinStrategy StandardJoinByDetails(MeasurementDetails details, Plane levelPlane, bool isVertical)
        {
            LineOnPlanePathEqualityComparer equalityComparer = new LineOnPlanePathEqualityComparer(levelPlane);
            List<IMeasurementJoinStrategy> strategies = new List<IMeasurementJoinStrategy>();
            // A ByElement side on the axis being joined selects joining by side; any other side
            // joins all measurements, and UniqueFilterRule is always added second.
            if (isVertical && details.VerticalDimensionSide == HorizontalDirection.ByElement ||
                !isVertical && details.HorizontalDimensionSide == VerticalDirection.ByElement)
                strategies.Add(new MeasurementJoinBySide());
            else
                strategies.Add(new JoinAllMeasurementsRule());
            strategies.Add(new UniqueFilterRule());
            return new CompositeJoinRule(strategies);
        }
    }
}
