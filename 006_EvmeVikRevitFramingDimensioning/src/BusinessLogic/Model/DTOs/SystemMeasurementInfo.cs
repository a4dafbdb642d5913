using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs
{
    /// <summary>
    /// Elements measured as one system: each element's measure and the measure of them all.
    /// </summary>
    public class SystemMeasurementInfo
    {
        public IEnumerable<ElementWithFaceMeasure> Measurables { get; set; }

        public ElementMeasureBase WholeSystem { get; set; }
    }
}
