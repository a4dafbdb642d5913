/*
 * Runs the prompt of DetailViewMakeshiftAssemblyDeleter inside a transaction opened here, so any
 * deletions it makes are committed or rolled back together. The command returns what the lambda
 * set, or Cancelled when the licence wrapper never runs it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Deletes the makeshift-assembly detail views of the selected or picked framed hosts, in one
    /// transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteMakeshiftAssemblyViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() =>
            {
                var uiDoc = commandData.Application.ActiveUIDocument;
                using (var tr = new Transaction(uiDoc.Document, "Delete Makeshift Assembly Views"))
                {
                    tr.Start();
                    result = DetailViewMakeshiftAssemblyDeleter.PromptToDeleteMakeshiftAssembly(uiDoc);
                    // Only Succeeded is committed; Cancelled or Failed from the prompt rolls back
                    // whatever it deleted before it stopped.
                    if (result == Result.Succeeded) tr.Commit(); else tr.RollBack();
                }
            });
            return result;
        }
    }
}
