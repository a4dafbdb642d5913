using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Repository.Configuration;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Configuration
{
    /// <summary>
    /// Configuration manager for configurations kept by a GenericRepository: fills the window's
    /// combo box with them, builds the tree view model of the selected one, saves it with the Save
    /// button and deletes it with the Delete menu item. Derived managers prepare what was read.
    /// </summary>
    public abstract class GenericConfigManager<TConfig, TVm> : ConfigManagerBase, IConfigManagerVM<TVm>
        where TConfig : class, IXmlConfigurationBase
        where TVm : TreeWindowVM
    {
        private readonly GenericRepository<TConfig> _repository;
        private readonly Func<TConfig, TVm> _createViewModel;
        private TVm _currentConfigVm;

        protected GenericConfigManager(GenericRepository<TConfig> repository, Func<TConfig, TVm> createViewModel, TreeConfigMainWindow form, Document doc, string activateConfiguration)
            : base(doc, form)
        {
            _repository = repository;
            _createViewModel = createViewModel;
            _defaultConfigName = activateConfiguration;
            PathToConfigs = repository.GetPath();

            cbConfigs = _form.cbConfigsA;
            cbConfigs.DisplayMemberPath = nameof(IXmlConfigurationBase.ConfigurationName);
            cbConfigs.SelectionChanged += ComboBox_SelectionChanged;
            _form.btSaveA.Click += (s, e) => SaveAndSetDefaultConfig();
            _form.TreeConfigDeleteMenuItem.Click += DeleteMenuItem_Click;

            Reload();
        }

        /// <summary>
        /// Called when the repository holds no configuration.
        /// </summary>
        protected virtual void OnNoConfigurationsFound(List<TConfig> configsFromRepository)
        {
        }

        /// <summary>
        /// Called with every configuration read, before they are offered in the window.
        /// </summary>
        protected virtual void OnAllConfigurationsWasReadFromRepository(List<TConfig> configsFromRepository)
        {
        }

        /// <summary>
        /// The view model of the selected configuration, built once per selection.
        /// </summary>
        public TVm GetCurentConfigVM()
        {
            if (_currentConfigVm == null && cbConfigs.SelectedItem is TConfig config)
                _currentConfigVm = _createViewModel(config);
            return _currentConfigVm;
        }

        /// <summary>
        /// Writes the selected configuration to its file and makes it the one selected next time.
        /// False when nothing is selected.
        /// </summary>
        public bool SaveAndSetDefaultConfig()
        {
            if (!(cbConfigs.SelectedItem is TConfig config))
                return false;
            Directory.CreateDirectory(PathToConfigs);
            Serializer.SerializeXml(config, Path.Combine(PathToConfigs, config.ConfigurationName + ".xml"));
            _defaultConfigName = config.ConfigurationName;
            return true;
        }

        private void Reload()
        {
            _repository.ReLoad();
            List<TConfig> configs = _repository.GetConfigBaseInfo();
            if (!configs.Any())
                OnNoConfigurationsFound(configs);
            OnAllConfigurationsWasReadFromRepository(configs);

            cbConfigs.ItemsSource = configs;
            TConfig selected = configs.FirstOrDefault(x => x.ConfigurationName == _defaultConfigName) ?? configs.FirstOrDefault();
            cbConfigs.SelectedItem = selected;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _currentConfigVm = null;
            _form.BindCurrentConfig(GetCurentConfigVM());
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (cbConfigs.SelectedItem is TConfig config)
            {
                DeleteFile(config.ConfigurationName);
                Reload();
            }
        }
    }
}
