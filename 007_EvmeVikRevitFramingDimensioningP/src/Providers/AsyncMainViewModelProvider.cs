/*
 * Builds an AsyncMainViewModel for either Revit application handle. Each Provide overload wraps
 * its handle in an AsyncExecutor and passes that to ProvideViewModel. ProvideViewModel sets the UI
 * language, asks the held IAsyncViewMainVM for its task actions and hands both to the view model.
 * The injecting constructor supplies that view model source. The parameterless constructor builds
 * a new SmartDimensionsAsyncMainViewVM, but only while the shared Disposed flag is set.
 */
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Utilities.AppDomainUtils;
using Ac.Mui;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Provides AyncMainViewModel with injected task actions.
    /// </summary>
    public class AsyncMainViewModelProvider : IValueProvider<UIControlledApplication, AsyncMainViewModel>,
        IValueProvider<UIApplication, AsyncMainViewModel>
    {
        private IAsyncViewMainVM _vm;
        public AsyncMainViewModelProvider(IAsyncViewMainVM vm)
        {
            _vm = vm;
        }
        public AsyncMainViewModelProvider()
        {
            // Disposed is static and turns false once any SmartDimensionsAsyncMainViewVM is
            // constructed. While such an instance is live, _vm stays null here and every Provide
            // call returns null.
            if (SmartDimensionsAsyncMainViewVM.Disposed)
            {
                _vm = new SmartDimensionsAsyncMainViewVM(null,true);
            }
        }
        /// <summary>
        /// Create IExecutor from UIControlledApplication and create the view model with it.
        /// </summary>
        public AsyncMainViewModel Provide(UIControlledApplication uiContrApp)
        {
            IExecutor executor = new AsyncExecutor(uiContrApp);

            return ProvideViewModel(executor);
        }

        /// <summary>
        /// Create IExecutor from UIApplication and create the view model with it.
        /// </summary>
        public AsyncMainViewModel Provide(UIApplication uiApp)
        {
            IExecutor executor = new AsyncExecutor(uiApp);

            return ProvideViewModel(executor);
        }
        private AsyncMainViewModel ProvideViewModel(EvmeVik.Revit.FramingDimensioning.Common.Executors.IExecutor executor)
        {
            // The language is set before the null check, so it changes even when no view model is
            // returned.
            Localization.Language = ConfigAppDomain.GetDesiredLanguage(CurrentPackage.InstalledPackage.Language);
            if (_vm == null)
            {
                return null;
            }
            // The task actions come from whichever view model source the constructor kept, and are
            // wrapped in a TaskActionsProvider for the view model.
            var taskActions =  _vm.CreateTaskActions();
            IProvider<System.Collections.Generic.IEnumerable<TaskAction>> taskActionsProvider = new TaskActionsProvider(taskActions);
            AsyncMainViewModel viewModel = new AsyncMainViewModel(executor, taskActionsProvider);
            return viewModel;
        }
    }
}
