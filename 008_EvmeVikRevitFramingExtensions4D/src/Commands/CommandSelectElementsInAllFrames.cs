using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Selects the members of all frames that have the type of a picked or selected member. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSelectElementsInAllFrames : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostSelectionService.SelectElementsInAllFrames(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
