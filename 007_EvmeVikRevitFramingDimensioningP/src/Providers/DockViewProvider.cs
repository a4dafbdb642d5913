/*
 * Supplies the framing dockable pane content: on setup it docks the pane on the left and hosts an
 * AsyncView around the view model from a parameterless AsyncMainViewModelProvider.
 */
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Implements framing dockable pane provider. Can be injected for Revit API.
    /// </summary>
    public class DockViewProvider : IDockablePaneProvider
    {
        private UIControlledApplication _uiContrApp;
        public DockViewProvider(UIControlledApplication uiContrApp)
        {
            _uiContrApp = uiContrApp;
        }

        public void SetupDockablePane(DockablePaneProviderData data)
        {
            // The parameterless provider yields a view model only when no
            // SmartDimensionsAsyncMainViewVM is live; otherwise AsyncView receives null.
            IValueProvider<UIControlledApplication, AsyncMainViewModel> provider = new AsyncMainViewModelProvider();
            data.InitialState.DockPosition = DockPosition.Left;
                                
            AsyncView dockView = new AsyncView(provider.Provide(_uiContrApp));
            
            data.FrameworkElement = dockView;
        }
    }
}
