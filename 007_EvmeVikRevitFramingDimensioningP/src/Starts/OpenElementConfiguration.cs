/*
 * Opens the dimension configuration window as a modal dialog. Its view model comes from a provider
 * built on the application's shared items. The command returns Succeeded however the window is
 * closed.
 */
#region Namespaces

using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views;
using Autodesk.Revit.UI;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class OpenElementConfiguration : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            DimensionConfigurationMainViewModelProvider provider = new DimensionConfigurationMainViewModelProvider(
                ItemsProviderFactory.Create(uiApp));

            DimensionConfigurationMainView dimensionConfigurationMainView = new DimensionConfigurationMainView(
                provider.Provide(),
                new ViewPositionInitializer());

            // ShowDialog blocks until the window closes, and its result is ignored.
            dimensionConfigurationMainView.ShowDialog();

            return Result.Succeeded;
        }

        #endregion
    }
}
