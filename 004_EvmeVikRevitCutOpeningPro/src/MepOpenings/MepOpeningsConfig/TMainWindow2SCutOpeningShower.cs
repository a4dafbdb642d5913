/*
 * Opens the cut opening configuration window as a modal dialog, either for normal use or to edit
 * one configuration and return it. Both static methods build a TMainWindow2Shower under one fixed
 * window id and do nothing when WasAlreadyOpened is true. Otherwise they merge the
 * ConfigTemplates.xaml resources into the form and attach a ConfigManagerCutOpening for the active
 * Revit document. They then bind a configuration, set the size, icon, title and help link, bind
 * saved window settings to an XML file, and show the dialog.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;

    using EvmeVik.Repository.Configuration;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    using global::EvmeVik.Common.UI;
    using global::EvmeVik.CommonControls.UI.TreeConfiguration;
    using global::EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
    using global::EvmeVik.ElementExtentions;
    using global::EvmeVik.Global;

    using ConfigClassesVM;

    using ConfigTemplates;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig;

    public class TMainWindow2SCutOpeningShower : TMainWindow2Shower<ConfigurationTreeWindowVM>
    {
        /// <summary>
        /// Passes the same fixed window id that the static methods use.
        /// </summary>
        public TMainWindow2SCutOpeningShower(Document doc, string activateConfiguration = "") : base("60166945-F6C8-46F0-AF09-9769F1C218A5") { }

        public static bool? ShowForm(string title, ConfigurationTreeWindowVM nodes, UIApplication uiApp, string helpURl)
        {
            TMainWindow2Shower<ConfigurationTreeWindowVM> shower = new TMainWindow2Shower<ConfigurationTreeWindowVM>("60166945-F6C8-46F0-AF09-9769F1C218A5");
            // When a window under this id is already open, nothing is shown and null is returned.
            if (!shower.WasAlreadyOpened)
            {
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/ConfigTemplates/ConfigTemplates.xaml", UriKind.RelativeOrAbsolute);
                shower.Form.Resources.MergedDictionaries.Add(dict);
                // The config manager must exist before the bind below, which reads the current
                // configuration from it.
                shower.ConfigManager = new ConfigManagerCutOpening(shower.Form, uiApp.ActiveUIDocument.Document);
                shower.Form.DocHolder = new DocumentContainer(uiApp);
                shower.Form.BindCurrentConfig(shower.ConfigManager.GetCurentConfigVM());
                shower.Form.Width = 1151;
                shower.Form.Height = 700;
                shower.Form.HelpUrl = helpURl;
                shower.Form.Icon = new BitmapImage(new Uri("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/Resources/Images/Side/Cut16x16.png", UriKind.RelativeOrAbsolute));
                shower.Form.Title = title;
                // Binds the window settings to CutOpeningConfigWindowSettings.xml; both methods
                // share this file.
                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(shower.Form, "CutOpeningConfigWindowSettings.xml");
                return shower.Form.ShowDialog();
            }
            return null;
        }
        public static ConfigurationVM ShowFormForConfigEdit(string title, ConfigurationTreeWindowVM nodes, UIApplication uiApp, string helpURl, ConfigurationVM initialConfig, FormState formState)
        {
            TMainWindow2Shower<ConfigurationTreeWindowVM> shower = new TMainWindow2Shower<ConfigurationTreeWindowVM>("60166945-F6C8-46F0-AF09-9769F1C218A5");
            if (!shower.WasAlreadyOpened)
            {
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/ConfigTemplates/ConfigTemplates.xaml", UriKind.RelativeOrAbsolute);
                shower.Form.Resources.MergedDictionaries.Add(dict);
                // Unlike in ShowForm, the manager here also receives initialConfig and formState.
                shower.ConfigManager = new ConfigManagerCutOpening(shower.Form, uiApp.ActiveUIDocument.Document, initialConfig, formState);
                shower.Form.DocHolder = new DocumentContainer(uiApp);
                // A supplied initialConfig is wrapped in a new ConfigurationTreeWindowVM and bound
                // directly; with null, the manager's current configuration is bound, as in
                // ShowForm.
                if (initialConfig != null)
                {
                    shower.Form.BindCurrentConfig(new ConfigurationTreeWindowVM(initialConfig));
                }
                else
                {
                    shower.Form.BindCurrentConfig(shower.ConfigManager.GetCurentConfigVM());
                }
                shower.Form.Width = 1151;
                shower.Form.Height = 700;
                shower.Form.HelpUrl = helpURl;
                shower.Form.Icon = new BitmapImage(new Uri("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component" + "/MepOpenings/MepOpeningsConfig/Resources/Images/Side/Cut16x16.png", UriKind.RelativeOrAbsolute));
                shower.Form.Title = title;
                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(shower.Form, "CutOpeningConfigWindowSettings.xml");
                var dialogResult = shower.Form.ShowDialog();
                // Only a true dialog result returns a configuration; a false result, no result, or
                // an already open window each give null.
                if (dialogResult.HasValue &&
                   dialogResult.Value)
                {
                    // The result is the SAS of the manager's current configuration, read after the
                    // dialog closes, not initialConfig itself.
                    var sas = shower.ConfigManager.GetCurentConfigVM().SAS;
                    return sas;
                }
            }
            return null;
        }
    }
}
