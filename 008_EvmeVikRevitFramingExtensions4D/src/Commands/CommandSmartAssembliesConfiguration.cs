/*
 * Opens the smart assemblies configuration tree as a dialog. Show makes a shower keyed by a fixed
 * identifier and returns at once when WasAlreadyOpened is set. Otherwise it sets the template
 * dictionaries, attaches a workshop config manager for the document, and binds that manager's
 * current configuration view model before ShowDialog.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Forms;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the smart assemblies configuration tree on the stored configurations (one window at a
    /// time). Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSmartAssembliesConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LicencingManager.LaunchProtectedTool(() => Show(commandData.Application.ActiveUIDocument.Document));
            return Result.Succeeded;
        }

        private static void Show(Document doc)
        {
            var shower = new TMainWindow2Shower<SmartAssembliesTreeWindowVM>("0B5C2D55-7E36-4F8B-9B1E-3A6B0C1D9E41");
            if (shower.WasAlreadyOpened)
                return;
            TreeConfigWindowHelper.SetTemplateDictionaries(shower.Form);
            // ConfigManager must be assigned before the binding, because the bound view model is
            // taken from it.
            shower.ConfigManager = new ConfigManagerWorkShop(shower.Form, doc);
            shower.Form.BindCurrentConfig(shower.ConfigManager.GetCurentConfigVM());
            shower.ShowDialog();
        }
    }
}
