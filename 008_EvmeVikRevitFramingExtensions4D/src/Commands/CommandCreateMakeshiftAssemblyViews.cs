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
        private static Result CreateViews(UIApplication uiApp) => Run(uiApp, "Create Makeshift Assembly Views", false);

        /// <summary>
        /// Makes (or, called from update, brings into line) the views in one transaction of that name.
        /// </summary>
        internal static Result Run(UIApplication uiApp, string transactionName, bool calledFromUpdate)
        {
            var doc = uiApp.ActiveUIDocument.Document;
            using (var tr = new Transaction(doc, transactionName))
            {
                tr.Start();
                var frameHosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(uiApp.ActiveUIDocument);
                var result = new DetailViewMakeshiftAssemblyUpdater(uiApp, AssemblyViewConfigRepository.GetDefaultConfig(doc) as DefaultWorkShopmanager, new SmartTagsManager(), tr,
                    new SmartDimensionsAvailableParametersProvider(doc, null), calledFromUpdate).UpdateVirtualAssemblies(frameHosts);
                if (result == Result.Succeeded) tr.Commit(); else tr.RollBack();
                return result;
            }
        }
    }
}
