/*
 * Builds a new configuration tree window with its tree, selection and main view models each time
 * it is asked. The constructor fills in the view initializer and the configuration factory when
 * they are not given. Provide then wires these into the view models, together with the repository,
 * collection provider and event aggregator of the shared items.
 */
using System;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Builds the configuration tree window on the plug-in's services: the configurations of its
    /// repository, the one last used first, new ones from the given factory (by default one rule
    /// per category).
    /// </summary>
    public class MainTreeViewModelProvider : IProvider<MainTreeViewModel>
    {
        private readonly ItemsProvider _items;
        private readonly IViewInitializer _viewInitializer;
        /// <summary>
        /// Makes the new configurations offered in the tree; it receives a string when it creates
        /// one.
        /// </summary>
        private readonly IFactory<MeasureConfiguration, string> _measureConfigurationFactory;

        public MainTreeViewModelProvider(ItemsProvider items, IViewInitializer viewInitializer = null,
            IFactory<MeasureConfiguration, string> measureConfigurationFactory = null,
            bool loadWallOptionValues = true, bool loadDimensionTypeOption = true)
        {
            _items = items;
            _viewInitializer = viewInitializer ?? new ViewPositionInitializer();
            // When no factory is passed, the document is read once here and handed to the default
            // factory, so later Provide calls create configurations for that document.
            _measureConfigurationFactory = measureConfigurationFactory ?? new DefaultMeasureConfigurationFactory(items.DocumentProvider.Provide());
            LoadWallOptionValues = loadWallOptionValues;
        }

        /// <summary>
        /// Whether the text note settings of the rules are shown in full.
        /// </summary>
        public bool LoadWallOptionValues { get; }

        public MainTreeViewModel Provide()
        {
            // Each call gets its own window with a fresh random id, so repeated calls never reuse
            // a window.
            var window = new TreeConfigMainWindow(Guid.NewGuid().ToString(), true);
            // The tree is built before the selection and main models because both take it. Tree,
            // settings, selection and main model all receive the one event aggregator from the
            // items.
            var tree = new TreeViewModel(window, _items.TreeViewTabProviderFactory, _items.EventAggregator);
            // The wall option flag read at construction is passed on here; it decides whether the
            // rules' text note settings are shown in full.
            var selection = new TreeConfigurationSelectionViewModel(window, tree, new ConfigurationSettingsMainViewModel(_items.EventAggregator),
                _items.MeasureConfigRepository, _items.MeasureConfigCollectionProvider, _measureConfigurationFactory, _items.EventAggregator,
                LoadWallOptionValues);
            return new MainTreeViewModel(window, tree, selection, _viewInitializer, _items.EventAggregator);
        }
    }
}
