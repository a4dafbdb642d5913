using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SpliSinglePart;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the modeless single part split window (one at a time), behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSplitSinglePart : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LicencingManager.LaunchProtectedTool(() => new SplitSingleVM().ShowSpliPartForm());
            return Result.Succeeded;
        }
    }
}
