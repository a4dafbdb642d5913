using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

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
    }
}
