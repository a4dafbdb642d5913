using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasurementSort.SideProviders
{
    /// <summary>
    /// Gives the side direction where a measurement should be placed.
    /// </summary>
    public interface IMeasurementSideProvider
    {
        XYZ Provide(Measurement measurement);
    }
}
