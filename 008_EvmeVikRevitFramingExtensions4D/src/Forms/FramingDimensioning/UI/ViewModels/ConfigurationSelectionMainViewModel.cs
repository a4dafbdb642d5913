using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The choice of the configuration to dimension by: the configurations of the folder, the one
    /// last used first; the configuration tree can be opened to edit them.
    /// </summary>
    public class ConfigurationSelectionMainViewModel : BindableBase
    {
        private readonly IGetRepositoryWithMaybe<string> _configurations;
        private List<string> _configurationNames;
        private string _selectedConfiguration;
        private string _title;

        public ConfigurationSelectionMainViewModel(IGetRepositoryWithMaybe<string> configurations,
            IProvider<MainTreeViewModel> treeViewModelProvider, IProvider<AppSettings> lastConfigProvider)
        {
            _configurations = configurations;
            ConfigurationNames = configurations.Get();
            string last = lastConfigProvider.Provide().LastUsedConfigurationName;
            SelectedConfiguration = ConfigurationNames.Contains(last) ? last : ConfigurationNames.FirstOrDefault();
            EditConfigurationsCommand = new RelayCommand(_ => EditConfigurations(treeViewModelProvider));
        }

        public List<string> ConfigurationNames
        {
            get => _configurationNames;
            private set => SetProperty(ref _configurationNames, value);
        }

        /// <summary>
        /// The name of the configuration chosen.
        /// </summary>
        public string SelectedConfiguration
        {
            get => _selectedConfiguration;
            set => SetProperty(ref _selectedConfiguration, value);
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public RelayCommand EditConfigurationsCommand { get; }

        public void SetSmartDimensionsTexts()
        {
            Title = Localization.GetString("dimensionElementsInView", "Dimension Elements in View");
        }

        /// <summary>
        /// After the tree is closed with OK the list is read again and the configuration it showed
        /// is chosen.
        /// </summary>
        private void EditConfigurations(IProvider<MainTreeViewModel> treeViewModelProvider)
        {
            MainTreeViewModel tree = treeViewModelProvider.Provide();
            if (!tree.ShowView())
                return;
            ConfigurationNames = _configurations.Get();
            SelectedConfiguration = tree.ConfigurationSelectionViewModel.SelectedMeasureConfiguration?.Name ?? SelectedConfiguration;
        }
    }
}
