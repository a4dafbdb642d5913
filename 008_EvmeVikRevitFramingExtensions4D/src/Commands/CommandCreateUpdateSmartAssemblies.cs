using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Brings the copies of the selected (else picked) smart assembly, or of the assembly of the
    /// selected member, to the state of their main assembly (the one owning the views), their
    /// free views with them, then shows the assembly report when it holds anything. Behind the
    /// licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandCreateUpdateSmartAssemblies : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() =>
            {
                result = UpdateCopies(commandData.Application);
                if (result == Result.Succeeded) AssemblyErrorLoger.ShowReportIfHasAnyItems();
            });
            return result;
        }

        /// <summary>
        /// The job behind the licence check, on the active document, up to the report.
        /// </summary>
        private static Result UpdateCopies(UIApplication uiApp)
        {
            var uiDoc = uiApp.ActiveUIDocument;
            var doc = uiDoc.Document;
            var id = uiDoc.Selection.GetElementIds().FirstOrDefault() ?? uiDoc.Selection.PickObject(ObjectType.Element, "Pick a smart assembly").ElementId;
            var picked = doc.GetElement(id);
            var assembly = picked as AssemblyInstance ?? doc.GetElement(picked.AssemblyInstanceId) as AssemblyInstance;
            if (assembly == null) return Result.Cancelled;
            var parameterFilters = new SmartDimensionsAvailableParametersProvider(doc, null);
            // The copies' free views are dimensioned as the makeshift views are, each item's setup
            // followed to its smart dimension configuration.
            SmartAssembliesAssemblyManager.GenerateCreateDimensionsCallBack = (setups, tr, document) => (conf, members, main, views, ass, _, _) =>
                new FramingAssemblyDimensionManager<View>(new UIDocument(document), views, members, conf.AssemblyViewsConfig, parameterFilters).CreateDimensions(null, setups);
            AssemblyErrorLoger.Init();
            using (var tr = new Transaction(doc, "Smart Assemblies"))
            {
                tr.Start();
                new SmartAssembliesAssemblyManager(new MainAssemblyAndCopies(assembly, FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews), tr, parameterFilters)
                    .MainAssemblyChanged();
                if (tr.HasStarted()) tr.Commit();
            }
            return Result.Succeeded;
        }
    }
}
