using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Selects all members of the frames of the picked or selected members and hosts. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSelectAllElementsInFrame : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostSelectionService.SelectAllElementsInFrame(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
