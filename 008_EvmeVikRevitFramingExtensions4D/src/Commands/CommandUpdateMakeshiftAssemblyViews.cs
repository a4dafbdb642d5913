using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Brings the makeshift-assembly detail views of the selected or picked framed hosts into line with
    /// the workshop configuration (deleting, fitting and re-dimensioning them, making missing ones), in one transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandUpdateMakeshiftAssemblyViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = UpdateViews(commandData.Application));
            return result;
        }

        /// <summary>
        /// The job behind the licence check, on the active document.
        /// </summary>
        private static Result UpdateViews(UIApplication uiApp)
        {
            var doc = uiApp.ActiveUIDocument.Document;
            using (var tr = new Transaction(doc, "Update Makeshift Assembly Views"))
            {
                tr.Start();
                var frameHosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(uiApp.ActiveUIDocument);
                var result = new DetailViewMakeshiftAssemblyUpdater(uiApp, AssemblyViewConfigRepository.GetDefaultConfig(doc) as DefaultWorkShopmanager, new SmartTagsManager(), tr,
                    new SmartDimensionsAvailableParametersProvider(doc, null), true).UpdateVirtualAssemblies(frameHosts);
                if (result == Result.Succeeded) tr.Commit(); else tr.RollBack();
                return result;
            }
        }
    }
}
