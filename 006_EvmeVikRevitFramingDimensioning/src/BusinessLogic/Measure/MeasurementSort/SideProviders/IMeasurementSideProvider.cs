/*
 * Contract that returns an XYZ describing the side of a given measurement.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasurementSort.SideProviders
{
    public interface IMeasurementSideProvider
    {
        XYZ Provide(Measurement measurement);
    }
}
