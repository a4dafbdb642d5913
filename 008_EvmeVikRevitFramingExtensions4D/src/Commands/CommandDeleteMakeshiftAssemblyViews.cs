using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Deletes the detail views of the picked framed hosts (makeshift assemblies). Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteMakeshiftAssemblyViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = DetailViewMakeshiftAssemblyDeleter.PromptToDeleteMakeshiftAssembly(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
