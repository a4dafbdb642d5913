/*
 * Opens the configuration tree view and saves the configuration the user selects as the last one
 * used. The configuration location is checked first, and a missing location shows an error and
 * returns Failed. If the dialog is confirmed, the selected configuration's ID and Name are saved
 * through the application settings repository.
 */
#region Namespaces

using Ac.Mui;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using Autodesk.Revit.UI;
using System.Windows.Media.Imaging;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class OpenConfigurations : ICommandStart
    {
        #region Fields

        private BitmapImage _icon;

        #endregion

        #region Constructors

        public OpenConfigurations(BitmapImage icon = null)
        {
            _icon = icon;
        }

        #endregion

        #region Methods

        public Result Start(UIApplication uiApp)
        {
            ItemsProvider items = ItemsProviderFactory.Create(uiApp);
            // The provider is built before the location check, but the view model is only created
            // after the check passes.
            var provider = new MainTreeViewModelProvider(items, null, null, true, true);

            if (items.ConfigurationsLocationProvider.Provide() == null)
            {
                items.Messenger.ShowError(Localization.GetString("messageConfigPathIsInvalidOrDoesntExist"), Localization.GetString("captionPath"));
                return Result.Failed;
            }

            // show configurations in tree view
            var vm = provider.Provide();
            bool viewResult = vm.ShowView();
            // Closing the dialog without confirming returns Cancelled and saves nothing.
            if (viewResult == false) { return Result.Cancelled; }

            // update last selected configuration
            var selectedConfig = vm.ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model;
            // The settings are always saved under the fixed name "AppSettings". Only the last-used
            // ID and name are filled in on the new settings object.
            items.AppSettingsRepository.Save(new BusinessLogic.Application.AppSettings()
            {
                Name = "AppSettings",
                LastUsedConfiguration = selectedConfig.ID,
                LastUsedConfigurationName = selectedConfig.Name
            });
            return Result.Succeeded;
        }

        #endregion
    }
}
