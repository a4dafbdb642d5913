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
    /// Makes the makeshift-assembly detail views the workshop configuration asks for, for the selected
    /// or picked framed hosts, and dimensions and tags them, in one transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandCreateMakeshiftAssemblyViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = CreateViews(commandData.Application));
            return result;
        }

        /// <summary>
        /// The job behind the licence check, on the active document.
        /// </summary>
        private static Result CreateViews(UIApplication uiApp)
        {
            var doc = uiApp.ActiveUIDocument.Document;
            using (var tr = new Transaction(doc, "Create Makeshift Assembly Views"))
            {
                tr.Start();
                var frameHosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(uiApp.ActiveUIDocument);
                var result = new DetailViewMakeshiftAssemblyUpdater(uiApp, AssemblyViewConfigRepository.GetDefaultConfig(doc) as DefaultWorkShopmanager, new SmartTagsManager(), tr,
                    new SmartDimensionsAvailableParametersProvider(doc, null)).UpdateVirtualAssemblies(frameHosts);
                if (result == Result.Succeeded) tr.Commit(); else tr.RollBack();
                return result;
            }
        }
    }
}
