/*
 * Argument contract for bounding-line providers whose only member is the settable Revit View V.
 */
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers.MeasurementBoundings
{
    public interface IMeasurementBoundingLinesArgs
    {
        View V { get; set; }
    }
}
