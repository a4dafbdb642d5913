/*
 * Supplies the task actions shown by the asynchronous main view and tracks, through one static
 * flag, whether an instance is live. Constructing an instance clears the flag and Dispose sets it;
 * AsyncMainViewModelProvider reads the flag before making a new instance. CreateTaskActions is an
 * iterator that yields one TaskAction per command, each pairing a start delegate with a localized
 * caption and tooltip. The configuration locations entry comes last and only when the constructor
 * enabled it. Two commands are static methods that each build DimensionElements with a different
 * element source.
 */
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using EvmeVik.Revit.FramingDimensioning.Common.Selectors;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;
using EvmeVik.Revit.WPFStyles.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Ac.Mui;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class SmartDimensionsAsyncMainViewVM : IAsyncViewMainVM, IDisposable
    {
        private BitmapImage _icon;

        /// <summary>
        /// Starts true so the first parameterless AsyncMainViewModelProvider creates an instance.
        /// It is shared by all instances, so disposing any one sets it for all.
        /// </summary>
        private static bool _disposed = true;
        public static bool Disposed => _disposed;
        public void Dispose()
        {
            _disposed = true;
        }


        public string Title { get; set; }

        /// <summary>
        /// The constructor always overwrites this initializer with its argument.
        /// </summary>
        private readonly bool _showConfigurationsFileLocationSettingsMenu = true;

        public SmartDimensionsAsyncMainViewVM(BitmapImage icon,bool showConfigurationsFileLocationSettingsMenu)
        {
            _icon = icon;
            _showConfigurationsFileLocationSettingsMenu = showConfigurationsFileLocationSettingsMenu;
            _disposed = false;
        }
        /// <summary>
        /// Being an iterator, nothing here runs until enumeration. Each enumeration creates new
        /// command objects and reads localized strings under the language current at that moment.
        /// </summary>
        IEnumerable<TaskAction> IAsyncViewMainVM.CreateTaskActions()
        {
            // These command objects are captured by the lambdas below, so all delegates from one
            // enumeration share them.
            OpenConfigurations showConfigStart = new OpenConfigurations(_icon);
            UpdateDimensionsInView updateDimensionsInView = new UpdateDimensionsInView();
            DeleteDimensionsInView deleteDimensionsInView = new DeleteDimensionsInView();
            OpenConfigLocations openConfigLocations = new OpenConfigLocations();
            ModifyDimensions modifyDimensions = new ModifyDimensions();
            UpdateDimensions updateDimensions = new UpdateDimensions();
            DeleteDimensions deleteDimensionsStart = new DeleteDimensions();
            DimensionElement dimensionElement = new DimensionElement();
            OpenElementConfiguration openElementConfiguration = new OpenElementConfiguration();

            yield return new TaskAction((uiApp) => showConfigStart.Start(uiApp), Localization.GetString("openConfigurations"), "1", new CustomTooltip(Localization.GetString("openConfigurations"), Localization.GetString("openConfigurationsTooltip")));

            // This entry and the one for selected elements pass static methods directly instead of
            // wrapping a command object.
            yield return new TaskAction(DimensionElementsInView, Localization.GetString("dimensionElementsInView", "Dimension Elements in View"), "2", new CustomTooltip(Localization.GetString("dimensionElementsInView"), Localization.GetString("dimensionElementsInViewTooltip")));

            yield return new TaskAction((uiApp) => updateDimensionsInView.Start(uiApp), Localization.GetString("updateDimensionsInView", "Update Dimensions in View"), "2", new CustomTooltip(Localization.GetString("updateDimensionsInView"), Localization.GetString("updateDimensionsInViewTooltip")));

            yield return new TaskAction((uiApp) => deleteDimensionsInView.Start(uiApp), Localization.GetString("deleteDimensionsInView", "Delete Dimensions in View"), "2", new CustomTooltip(Localization.GetString("deleteDimensionsInView"), Localization.GetString("deleteDimensionsInViewTooltip")));

            yield return new TaskAction((uiApp) => modifyDimensions.Start(uiApp), Localization.GetString("modifyDimensions", "Modify Dimensions"), "3", new CustomTooltip(Localization.GetString("modifyDimensions"), Localization.GetString("modifyDimensionsTooltip")));

            yield return new TaskAction(DimensionSelectedElements, Localization.GetString("dimensionSelectedElements", "Dimension Selected Elements"), "4", new CustomTooltip(Localization.GetString("dimensionSelectedElements"), Localization.GetString("dimensionSelectedElementsTooltip")));

            yield return new TaskAction((uiApp) => updateDimensions.Start(uiApp), Localization.GetString("updateDimensions", "Update Dimensions"), "4", new CustomTooltip(Localization.GetString("updateDimensions"), Localization.GetString("updateDimensionsTooltip")));

            yield return new TaskAction((uiApp) => deleteDimensionsStart.Start(uiApp), Localization.GetString("deleteDimensions", "Delete Dimensions"), "4", new CustomTooltip(Localization.GetString("deleteDimensions"), Localization.GetString("deleteDimensionsTooltip")));

            yield return new TaskAction((uiApp) => dimensionElement.Start(uiApp), Localization.GetString("dimensionElement", "Dimension Element"), "5", new CustomTooltip(Localization.GetString("dimensionElement"), Localization.GetString("dimensionElementTooltip")));

            yield return new TaskAction((uiApp) => openElementConfiguration.Start(uiApp), Localization.GetString("openElementConfiguration", "Dimension Configuration"), "5", new CustomTooltip(Localization.GetString("openElementConfiguration"), Localization.GetString("openElementConfigurationTooltip")));

            // With the flag false, ten actions are yielded instead of eleven.
            if (_showConfigurationsFileLocationSettingsMenu)
            {
                yield return new TaskAction((uiApp) => openConfigLocations.Start(uiApp), Localization.GetString("openConfigLocations", "Configuration Locations"), "6", new CustomTooltip(Localization.GetString("openConfigLocations"), Localization.GetString("openConfigLocationsTooltip")));
            }
        }
        public static void DimensionElementsInView(UIApplication uiApp)
        {
            // The active view is read when the action runs and wrapped in QuickProvider, so the
            // selector works on that one view.
            var selector = new ElementsSelectorFromView(new EvmeVik.Common.ValueProviders.Implementations.QuickProvider<Autodesk.Revit.DB.View>(uiApp.ActiveUIDocument.ActiveView));
            // The second constructor argument is false here and true in DimensionSelectedElements.
            DimensionElements dimensionElements = new DimensionElements(selector, false);
            dimensionElements.Start(uiApp);
        }

        public static void DimensionSelectedElements(UIApplication uiApp)
        {
            // Elements come from an ElementPicker on the active UI document instead of a
            // view-based selector.
            DimensionElements dimensionElement = new DimensionElements(new ElementPicker(uiApp.ActiveUIDocument), true);
            dimensionElement.Start(uiApp);
        }
    }
}
