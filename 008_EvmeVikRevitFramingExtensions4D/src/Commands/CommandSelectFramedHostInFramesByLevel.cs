using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Selects the framed hosts on the level of a picked member's host. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSelectFramedHostInFramesByLevel : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostSelectionService.SelectFramedHostInFramesByLevel(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
