/*
 * Opens the workshop drawing configuration window as a modal dialog on the active document, run
 * through the licence check.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the workshop drawing configuration window on the current configuration. Behind the
    /// licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandWorkshopDrawingConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // ShowDialog blocks until the window closes, and its dialog result is discarded.
            LicencingManager.LaunchProtectedTool(() =>
                new FramingWorkshopConfigShower(commandData.Application.ActiveUIDocument.Document).InitWorkshopDrawingForm("", true).ShowDialog());
            // Succeeded is returned whatever happened inside the protected call, so closing the
            // dialog without saving still counts as success.
            return Result.Succeeded;
        }
    }
}
