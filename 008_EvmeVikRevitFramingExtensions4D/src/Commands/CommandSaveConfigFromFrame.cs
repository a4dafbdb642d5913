using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Saves the settings of the picked frames as a framing configuration. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSaveConfigFromFrame : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostMiscServices.SaveConfigFromFrame(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
