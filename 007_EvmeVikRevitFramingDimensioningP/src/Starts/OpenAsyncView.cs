/*
 * Opens a modeless asynchronous main window and allows only one instance per command object. The
 * constructor picks the view model to use: either the one passed in, or a new
 * SmartDimensionsAsyncMainViewVM, which is created only while that class reports Disposed. Start
 * builds the window from the view model and shows it without blocking. Closing the window clears
 * the window reference and disposes the view model.
 */
#region Namespaces

using Ac.Mui;
using EvmeVik.Common.UI;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views;
using Autodesk.Revit.UI;
using System.Windows.Media.Imaging;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class OpenAsyncView : ICommandStart
    {
        #region Fields

        /// <summary>
        /// Non-null while the window is open; Start uses it to refuse a second window.
        /// </summary>
        private AsyncMainView _view;
        private AsyncMainViewModel _viewModel;

        private BitmapImage _icon;

        /// <summary>
        /// Stays null when no view model was passed and the existing SmartDimensionsAsyncMainViewVM
        /// is not disposed, and Start then returns Cancelled.
        /// </summary>
        private readonly IAsyncViewMainVM _vm;

        #endregion

        #region Constructors

        public OpenAsyncView(
            bool showConfigurationsFileLocationSettingsMenu = false,
            BitmapImage icon = null,
            IAsyncViewMainVM vm = null)
        {
            _icon = icon;
            if (vm != null)
            {
                _vm = vm;
                return;
            }

            // _vm is always null at this point, so only the static Disposed flag decides whether a
            // new view model is built.
            if (_vm == null && SmartDimensionsAsyncMainViewVM.Disposed)
            {
                _vm = new SmartDimensionsAsyncMainViewVM(_icon, showConfigurationsFileLocationSettingsMenu);
            }
        }

        #endregion

        #region Methods

        public Result Start(UIApplication uiApp)
        {
            IValueProvider<UIApplication, AsyncMainViewModel> viewModelProvider = new AsyncMainViewModelProvider(_vm);

            // A window already open makes the command return Cancelled instead of opening a second
            // one.
            if (_view != null) { return Result.Cancelled; }

            if (_vm == null) { return Result.Cancelled; }

            _viewModel = viewModelProvider.Provide(uiApp);

            _view = new AsyncMainView(_viewModel);

            // A blank or whitespace title leaves the window's default title in place.
            if (string.IsNullOrWhiteSpace(_vm.Title) == false)
            {
                _view.Title = _vm.Title;
            }

            _view.Closed += ViewClosed;
            new ModlessWindowDocumentChangingHelper(_view, uiApp);
            RevitOwnerWindowHandler.SetOwner(_view);

            if (_icon != null)
            {
                _view.Icon = _icon;
            }

            // Show, not ShowDialog, so Start returns while the window stays open.
            _view.Show();

            return Result.Succeeded;
        }
        
        private void ViewClosed(object sender, System.EventArgs e)
        {
            // Unsubscribing before clearing _view means this handler cannot run again for a closed
            // window.
            _view.Closed -= ViewClosed;
            _view = null;
            if (_vm != null) { _vm.Dispose(); }
        }

        #endregion
    }
}
