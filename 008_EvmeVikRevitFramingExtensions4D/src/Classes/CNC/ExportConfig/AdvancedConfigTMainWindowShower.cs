/*
 * Opens the advanced export configuration tree window as a modal dialog under a fixed window
 * identifier. ShowForm creates the shower and, only when WasAlreadyOpened is false, merges two
 * XAML resource dictionaries, attaches the document container, creates the config manager and
 * binds its current config, sets size, help link and title, ties window settings to an XML file,
 * then shows the dialog. The order matters: the manager is built from the form and the document
 * container, and binding reads the manager's current config.
 */
using System;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.ElementExtentions;
using EvmeVik.Common.UI;
using EvmeVik.Repository.Configuration;
using Autodesk.Revit.DB;
using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Окно для открытия формы показа дерева конфигураций
    /// </summary>
    public class AdvancedConfigTMainWindowShower : TMainWindow2Shower<AdvancedConfigTreeWindowVM>
    {
        /// <summary>
        /// Начинает новый экземпляр класса <see cref="AdvancedConfigTMainWindowShower"/>
        /// </summary>
        /// <param name="doc">дкумент</param>
        /// <param name="activateConfiguration">история - что активировать в окне</param>
        public AdvancedConfigTMainWindowShower(Document doc, string activateConfiguration = "") : base(
                 "5FDF8129-C494-45FB-8EF1-57E175BD377C")
        {}
        /// <summary>
        /// Returns the dialog result, or null when WasAlreadyOpened is true or any setup step
        /// throws.
        /// </summary>
        public static bool? ShowForm(string title,
            DocumentContainer docH,string helpURl,string configurationsDirectory, 
            AdvancedExportSettingsFiltersVms advancedExportSettingsFiltersVms,
             AdvancedExportSettingsVisibility advancedExportSettingsVisibilitySettings)
        {
            try
            {
                // инициализация формы
                TMainWindow2Shower<AdvancedConfigTreeWindowVM> shower = new TMainWindow2Shower<AdvancedConfigTreeWindowVM>("5FDF8129-C494-45FB-8EF1-57E175BD377C");
                // When WasAlreadyOpened is true none of the setup runs and the method falls
                // through to return null.
                if (!shower.WasAlreadyOpened)
                {
                    // Merged into the form's own resources so the templates at this pack URI are
                    // available to the window content.
                    var resourceDictionary = new ResourceDictionary()
                    {
                        Source = new Uri(
                               @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component/Classes/CNC/ExportConfig/AdvancedSettingsTabTemplates.xaml",
                            UriKind.RelativeOrAbsolute)
                    };
                    shower.Form.Resources.MergedDictionaries.Add(resourceDictionary);

                    ResourceDictionary dictionary1 = new ResourceDictionary()
                    {
                        Source = new Uri("pack://application:,,,/EvmeVik.CommonControls;component\\UI\\TreeConfiguration\\PlusMinusTabsResources.xaml",
                            UriKind.RelativeOrAbsolute)
                    };
                    shower.Form.Resources.MergedDictionaries.Add(dictionary1);

                    // Assigned before the config manager is created; the manager is also given
                    // docH.
                    shower.Form.DocHolder = docH;

                    shower.ConfigManager = new AdvancedExportConfigConfigManager(shower.Form, docH, configurationsDirectory,
                        advancedExportSettingsFiltersVms, advancedExportSettingsVisibilitySettings);

                    // Depends on ConfigManager having been assigned above, since the current
                    // config view model comes from it.
                    shower.Form.BindCurrentConfig(shower.ConfigManager.GetCurentConfigVM());

                    shower.Form.Width = 1151;
                    shower.Form.Height = 720;
                    shower.Form.HelpUrl = helpURl;
                    shower.Form.Title = title;

                    // Привязывает свойства окна к файлу  с окончанием xml, который создается автоматически
                    ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(
                        shower.Form, "AdvancedConfigWindowSettings.xml");
                    // ShowDialog blocks until the window closes, and its bool? result is returned
                    // unchanged.
                    return shower.ShowDialog();
                }
            }
            catch (Exception exception)
            {

            }

            // Reached after a caught exception or when the window was already open; default(bool?)
            // is null.
            return default(bool?);
        }
    }
}
