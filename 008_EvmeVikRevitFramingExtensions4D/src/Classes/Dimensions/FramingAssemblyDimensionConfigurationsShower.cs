/*
 * Opens the dimensioning configuration window through a view model obtained from a static factory
 * hook, preselects a configuration by name, and returns the window result together with the name
 * of the configuration selected when the window returned. The two shorter overloads forward to the
 * full one and drop that name.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Providers;
using EvmeVik.SplitExtentions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.BuiltInCoordinates;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning.ByUser;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
 
 
 
using EvmeVik.Window_Helper;
 

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions
{
    public class FramingAssemblyDimensionConfigurationsShower
    {
        /// <summary>
        /// Must be assigned before use. Each call of the full overload invokes this factory and
        /// then Provide on what it returns. While it is null, no window opens and the call returns
        /// false.
        /// </summary>
        public static Func<IProvider<MainTreeViewModel>> GetDimensioningViewModel;

        public bool? ShowDimensioningConfigWindow(bool modeless, object activateConfiguration)
        {
            string configurationName;
            return ShowDimensioningConfigWindow(modeless, activateConfiguration, out configurationName);
        }

        public bool? ShowDimensioningConfigWindow(bool modeless, object activateConfiguration,
            ImageSource windowTitleIcon = null)
        {
            string configurationName;
            return ShowDimensioningConfigWindow(modeless, activateConfiguration,
                out configurationName, windowTitleIcon);
        }

        public bool? ShowDimensioningConfigWindow(bool modeless, object activateConfiguration,
            out string lastSelectedConfigurationName,
            ImageSource windowTitleIcon = null)
        {
            // "-1" is what callers receive when no provider is set or no configuration name is
            // selected after the window returns.
            lastSelectedConfigurationName = "-1";
            if (GetDimensioningViewModel != null)
            {
                // A null activateConfiguration becomes an empty name; any other object is matched
                // by its ToString text, so an enum value passed in becomes its member name.
                var activateConfigurationString = "";
                if (activateConfiguration != null)
                {
                    activateConfigurationString = activateConfiguration.ToString();
                }
                var vm = GetDimensioningViewModel().Provide();

                if (windowTitleIcon != null)
                    vm.View.Icon = windowTitleIcon;

                // The selection view model's initial configuration provider is replaced with one
                // keyed by that name before ShowView is called.
                vm.ConfigurationSelectionViewModel.ChangeInitialConfigProvider(
                    new MeasureConfigCollectionProviderByName(activateConfigurationString));
                var result = vm.ShowView();
                if (vm != null)
                {
                    // The name is read only after ShowView returns, and any link of this chain may
                    // be null, in which case the "-1" value stays.
                    if (vm.ConfigurationSelectionViewModel?.SelectedMeasureConfiguration?.Model?.Name != null)
                    {
                        lastSelectedConfigurationName =
                            vm.ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model.Name;
                    }
                }
                return result;
            }
            return false;
        }
    }
}
