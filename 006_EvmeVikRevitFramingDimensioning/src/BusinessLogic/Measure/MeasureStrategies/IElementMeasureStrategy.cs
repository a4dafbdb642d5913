/*
 * Contract that measures a group of Revit elements together and returns SystemMeasurementInfo.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    public interface IElementMeasureStrategy
    {
        SystemMeasurementInfo Measure(IEnumerable<Element> element);
    }
}
