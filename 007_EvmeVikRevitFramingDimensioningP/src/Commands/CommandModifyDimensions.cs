using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Opens the configuration of a picked dimension's group in the tree and updates the group by it. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandModifyDimensions : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new ModifyDimensions().Start(commandData.Application));
            return result;
        }
    }
}
