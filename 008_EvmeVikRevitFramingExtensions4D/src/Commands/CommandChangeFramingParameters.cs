using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Changes the framing parameters of a picked frame and rebuilds it. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandChangeFramingParameters : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostMiscServices.PromptToChangeFramingParameters(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
