using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Deletes every stored dimension, text note and tag group of the active view. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteDimensionsInView : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new DeleteDimensionsInView().Start(commandData.Application));
            return result;
        }
    }
}
