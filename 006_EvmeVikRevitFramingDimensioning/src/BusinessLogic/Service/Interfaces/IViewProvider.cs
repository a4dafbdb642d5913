/*
 * Contract that supplies a Revit View on request.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service.Interfaces
{
    public interface IViewProvider
    {
        View GetView();
    }
}
