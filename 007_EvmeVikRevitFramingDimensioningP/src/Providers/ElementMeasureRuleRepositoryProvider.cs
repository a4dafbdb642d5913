/*
 * Builds a configuration file repository for element measure rules. Its folder is resolved per
 * display unit of the active document, under the application data tool folder.
 */
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;
using System.IO;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class ElementMeasureRuleRepositoryProvider : IProvider<IGetRepositoryWithMaybe<ElementMeasureRule>>
    {
        private readonly UIApplication _uiApp;

        public ElementMeasureRuleRepositoryProvider(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public IGetRepositoryWithMaybe<ElementMeasureRule> Provide()
        {
            var appDataToolFolder = ApplicationData.GetApplicationDataAndToolFolder();
            // The Configurations subfolder of the tool folder is the initial path, and the tool
            // folder itself is the paths config location; the config is wrapped in CachedProvider.
            // The unit system is read from ActiveUIDocument when Provide runs and then fixed
            // through QuickProvider, so later unit changes do not reach this repository.
            var ruleRepo = new ConfigurationFileRepository<ElementMeasureRule>
                (
                    new ConfigurationPathProvider(
                        new CachedProvider<ConfigurationPathConfig>(new ConfigurationPathConfigProvider(Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "Configurations"), appDataToolFolder)),
                                _uiApp.ActiveUIDocument.Document.DisplayUnitSystem)
                );
            return ruleRepo;
        }
    }
}
