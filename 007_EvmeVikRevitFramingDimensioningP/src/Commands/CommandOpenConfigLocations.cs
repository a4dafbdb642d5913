using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Edits the folders the configurations are read from. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandOpenConfigLocations : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new OpenConfigLocations().Start(commandData.Application));
            return result;
        }
    }
}
