/*
 * Wires up smart dimensioning: it sets the static filter for diagonal elements, makes sure
 * configurations exist at the given folder, builds an ItemsProvider, points its configuration
 * paths at that folder as the personal path and persists them, then installs a factory that
 * FramingAssemblyDimensionConfigurationsShower uses to create the dimensioning view model. The
 * three InitSmartDimensions overloads funnel into the four-argument one, while
 * InitSmartDimensionsForSmartAssemblies repeats the sequence with its own view model options and
 * returns the ItemsProvider. Static state set here is overwritten by whichever call runs last.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using Autodesk.Revit.DB;
using System.IO;


namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// This class is the composite root for the smart dimensions. Initializes the measure configurations.
    /// </summary>
    public class SmartDimensionsCompositeRoot
    {
        /// <summary>
        /// Uses the repository's main configurations folder for both configurations and app
        /// settings.
        /// </summary>
        public static void InitSmartDimensions(Autodesk.Revit.UI.UIApplication uiApp)
        {
            InitSmartDimensions(uiApp, SmartDimensionConfigurationRepository.GetPathToFrameDimensioningNewConfigurationsMainFolder(false));
        }

        public static void InitSmartDimensions(Autodesk.Revit.UI.UIApplication uiApp, string smartDimensionsConfigurationsPath)
        {
            // The one folder serves as both the configurations path and the app settings path.
            InitSmartDimensions(uiApp, smartDimensionsConfigurationsPath, smartDimensionsConfigurationsPath);
        }

        public static void InitSmartDimensions(Autodesk.Revit.UI.UIApplication uiApp, string smartDimensionsConfigurationsPath, string smartDimensionsAppSettingsPath, bool setPathsToSpecialSmartDimAppFolder = false)
        {
            // Evaluate whether the diagonal elements are allowed to be measured
            FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.DiagonalElementMeasurementStrategy.AllowDiagonalElementsFilter = e =>
            {
                // An element may be measured diagonally only when its StudInfo has no opening
                // data.
                return !StudInfo.StudInfoHasOpeningData(e);
            };

            if (!SmartDimensionConfigurationRepository.HasConfigurations(smartDimensionsConfigurationsPath))
            {
                // When the folder holds no configurations, GetRepository is called with a
                // subfolder named after the library for the document's unit system; its return
                // value is not used here.
                SmartDimensionConfigurationRepository.GetRepository(uiApp.ActiveUIDocument.Document, Path.Combine(smartDimensionsConfigurationsPath,
                    LibraryUtilities.GetLibraryName(uiApp.ActiveUIDocument.Document.DisplayUnitSystem)));
            }

            var itemsProvider = new ItemsProvider(uiApp,
                smartDimensionsAppSettingsPath,
                smartDimensionsConfigurationsPath);

            // A null config leaves the stored paths untouched.
            var provider = itemsProvider.ConfigurationPathsProvider.Provide();
            if(provider != null)
            {
                // All path choices are cleared first so that only the personal path, set to the
                // configurations folder, is active when persisted; here Persist gets null, whereas
                // the smart assemblies variant passes the app settings path.
                provider.SetAllPathToFalse();
                provider.Personal = true;
                provider.PersonalPath = smartDimensionsConfigurationsPath;

                provider.Persist(null);
            }

            // Each call of this factory builds a new view model, but all of them share this single
            // ItemsProvider.
            FramingAssemblyDimensionConfigurationsShower.GetDimensioningViewModel = () => new MainTreeViewModelProvider(
                    itemsProvider, null, null, true, true);
        }

        /// <summary>
        /// Same sequence as above, but the view model is built with a factory limited to point
        /// based rules, and the ItemsProvider is returned for the caller to reuse.
        /// </summary>
        public static ItemsProvider InitSmartDimensionsForSmartAssemblies(Autodesk.Revit.UI.UIApplication uiApp, string smartDimensionsConfigurationsPath, string smartDimensionsAppSettingsPath, bool displayTextNoteSettings = false)
        {
            // Evaluate whether the diagonal elements are allowed to be measured
            FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.DiagonalElementMeasurementStrategy.AllowDiagonalElementsFilter = e =>
            {
                return !StudInfo.StudInfoHasOpeningData(e);
            };

            if (!SmartDimensionConfigurationRepository.HasConfigurations(smartDimensionsConfigurationsPath))
            {
                SmartDimensionConfigurationRepository.GetRepository(uiApp.ActiveUIDocument.Document, Path.Combine(smartDimensionsConfigurationsPath,
                    LibraryUtilities.GetLibraryName(uiApp.ActiveUIDocument.Document.DisplayUnitSystem)));
            }
            
            displayTextNoteSettings = true;
            var itemsProvider = new ItemsProvider(uiApp,
                smartDimensionsAppSettingsPath,
                smartDimensionsConfigurationsPath, displayTextNoteSettings);

            var provider = itemsProvider.ConfigurationPathsProvider.Provide();
            
            if (provider != null)
            {
                provider.SetAllPathToFalse();
                provider.Personal = true;
                provider.PersonalPath = smartDimensionsConfigurationsPath;

                provider.Persist(smartDimensionsAppSettingsPath);
            }


            // DocumentProvider.Provide() runs inside the lambda, so the document is fetched each
            // time a view model is created.
            FramingAssemblyDimensionConfigurationsShower.GetDimensioningViewModel = () => new MainTreeViewModelProvider(
                itemsProvider, null,
                new BusinessLogic.Factories.OnlyPointBasedRulesMeasureConfigurationFactory(itemsProvider.DocumentProvider.Provide()), displayTextNoteSettings, false);

            return itemsProvider;
        }

    }
}
