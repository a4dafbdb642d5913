using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.Common.Utils;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs
{
    /// <summary>
    /// What one tab of a rule measures: the elements, the system they form, how they are measured
    /// and joined, and how the elements lie in the view.
    /// </summary>
    public class MeasurementInfo
    {
        public IEnumerable<ElementWithFaceMeasure> Measurables { get; set; }

        public ElementMeasureBase WholeSystem { get; set; }

        public IMeasurementStrategy MeasurementStrategy { get; set; }

        public IMeasurementJoinStrategy MeasurementJoinStrategy { get; set; }

        public IEqualityComparer<Element> ElementTypeEqualityComparer { get; set; }

        public ElementViewType ElementPositionInView { get; set; }

        /// <summary>
        /// Set when the rule's tabs join their measurements; null otherwise.
        /// </summary>
        public JoinMeasurementsBetweenSameRuleTabsInfo JoinBetweenSameRuleTabsInfo { get; set; }

        /// <summary>
        /// The elements found near the measured one, when the tab measures to the nearest element.
        /// </summary>
        public NearElementMeasureInfo Nearest { get; set; }
    }
}
