using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Selects the members of the frames on the same level built like the picked member's frame. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSelectSameFramesByLevel : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostSelectionService.SelectSameFramesByLevel(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
