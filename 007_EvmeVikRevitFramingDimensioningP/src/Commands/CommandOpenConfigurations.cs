using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Opens the configuration tree and remembers the configuration chosen. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandOpenConfigurations : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new OpenConfigurations().Start(commandData.Application));
            return result;
        }
    }
}
