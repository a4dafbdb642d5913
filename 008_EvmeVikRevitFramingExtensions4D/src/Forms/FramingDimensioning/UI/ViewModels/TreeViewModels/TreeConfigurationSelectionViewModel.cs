/*
 * Keeps the list of measure configurations shown in the configuration combo box of the tree
 * configuration window, and offers commands to save, save as, rename, delete and create
 * configurations and to open the settings window. The list is built the first time
 * MeasureConfigurations is read. It is loaded from the repository, a default configuration is
 * added and saved if the repository is empty, and then the initial selection is chosen through the
 * provider. Before the selection changes or a save runs, the rules of the current tree nodes are
 * copied into the selected model, so the tree's rule order is kept. Every change of selection to a
 * non-null value publishes MeasureConfigurationChangeEvent. Bindings and commands are attached to
 * the view controls once, on the view's first Loaded event.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Common.ValueProviders.Interfaces;
using Prism.Events;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.MessageViewModels;
using EvmeVik.CollectionExtensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views.MessageView;
using EvmeVik.CommonControls.UI.MessageBoxEx;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views.Extensions;
using EvmeVik.CommonControls.UI.FramingDimensioning.ViewModels;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
    /// <summary>
    /// View model for the configuration selector. Repository and initial-selection provider can be
    /// swapped at runtime through ChangeRepository and ChangeInitialConfigProvider.
    /// </summary>
    public class TreeConfigurationSelectionViewModel : ViewModelFirstBase<TreeConfigMainWindow>
    {
        /// <summary>
        /// Used for every load, save, delete and lookup by name. ChangeRepository can replace it.
        /// </summary>
        IRepository<MeasureConfiguration> _measureConfigRepository;
        IEventAggregator _eventAggregator;
        /// <summary>
        /// Its tree nodes supply the rule order that is written into the selected configuration's
        /// model.
        /// </summary>
        TreeViewModel _treeViewModel;
        /// <summary>
        /// Consulted only when the list is built, so replacing it affects only the next rebuild.
        /// </summary>
        ICollectionItemProvider<MeasureConfigurationWrapper> _initialConfigProvider;

        public TreeConfigurationSelectionViewModel(TreeConfigMainWindow view,
            TreeViewModel treeViewModel,
            ConfigurationSettingsMainViewModel configurationSettingsMainViewModel,
            IRepository<MeasureConfiguration> measureConfigRepository,
            ICollectionItemProvider<MeasureConfigurationWrapper> initialConfigProvider,
            IFactory<MeasureConfiguration, string> measureConfigurationFactory, 
            IEventAggregator eventAggregator,
            bool displayFullTextNoteSetting) : base(view)
        {
            _displayFullTextNoteSetting = displayFullTextNoteSetting;
            _measureConfigRepository = measureConfigRepository;
            _initialConfigProvider = initialConfigProvider;
            _eventAggregator = eventAggregator;
            _treeViewModel = treeViewModel;
            _measureConfigurationFactory = measureConfigurationFactory;
            ConfigurationSettingsMainViewModel = configurationSettingsMainViewModel;

            // All fields must be set before this call. It wires handlers, commands and view hooks
            // but does not load configurations; loading happens on the first read of
            // MeasureConfigurations, normally through the binding set in View_Loaded.
            Initialize();
        }

        #region Properties

        /// <summary>
        /// Holds the currently selected configuration
        /// </summary>
        public MeasureConfigurationWrapper SelectedMeasureConfiguration
        {
            get { return _selectedMeasureConfiguration; }
            set
            {
                // The tree's current rules are written into the outgoing configuration before the
                // field is replaced. The setter has no equality check, so assigning the same
                // wrapper still raises PropertyChanged and publishes the change event.
                SaveSelecteConfigMeasureRuleOrder();
                _selectedMeasureConfiguration = value;

                OnPropertyChanged(nameof(SelectedMeasureConfiguration));
            }
        }

        /// <summary>
        /// COnfigurations to be displayed in an UI control
        /// </summary>
        public ObservableCollection<MeasureConfigurationWrapper> MeasureConfigurations
        {
            // The first read loads the list and selects the initial configuration; later reads
            // return the cached collection.
            get { return GetConfigurations(); }
        }

        /// <summary>
        /// View model of the configuration settings window
        /// </summary>
        public ConfigurationSettingsMainViewModel ConfigurationSettingsMainViewModel { get; private set; }

        #endregion

        #region Methods
        /// <summary>
        /// Changes the repositpory used to load, save, or rename configurations
        /// </summary>
        /// <param name="measureConfigRepository"></param>
        public void ChangeRepository(IRepository<MeasureConfiguration> measureConfigRepository)
        {
            _measureConfigRepository = measureConfigRepository;
            // Clearing the cache makes the next read reload from the new repository and run
            // initial selection again. The notification prompts the bound combo box to do that
            // read.
            _measureConfigurations = null;
            OnPropertyChanged(nameof(MeasureConfigurations));
        }

        /// <summary>
        /// Changes the configuraiton provider used to select, when application is opened,
        /// a specific configuraiton among the many currently available
        /// </summary>
        /// <param name="initialConfigProvider"></param>
        public void ChangeInitialConfigProvider(ICollectionItemProvider<MeasureConfigurationWrapper> initialConfigProvider)
        {
            _initialConfigProvider = initialConfigProvider;
        }
        #endregion

        #region Commands

        public RelayCommand SaveConfigCommand { get; private set; }
        public RelayCommand SaveAsConfigCommand { get; private set; }

        public RelayCommand DeleteConfigCommand { get; private set; }
        public RelayCommand RenameConfigCommand { get; private set; }
        public RelayCommand CreateNewConfigCommand { get; private set; }
        public RelayCommand OpenConfigSettingsCommand { get; private set; }

        private void ExecuteSaveConfigCommand(object obj)
        {
            // The tree's rule order is copied into the model first, so the saved model matches
            // what the tree shows.
            SaveSelecteConfigMeasureRuleOrder();
            _measureConfigRepository.Save(SelectedMeasureConfiguration.Model);
        }
        private void ExecuteRenameConfigCommand(object obj)
        {
            // The dialog is prefilled with the current name. A dialog result of false returns
            // without any change.
            var viewModel = new GetValueViewModel(_selectedMeasureConfiguration.Name);
            var messageView = new GetValueView(viewModel, new ViewPositionInitializer());

            if (!messageView.ShowDialog().Value)
                return;
            else
            {
                // The overwrite prompt appears only when the name exists both in the repository
                // and in the displayed list. A name found only in the repository is used without
                // asking.
                var existingConfig = _measureConfigRepository.Get(viewModel.Value);
                if (existingConfig != null)
                {
                    bool configNameTaken = MeasureConfigurations.FindAllExt(x => x.Name == viewModel.Value)?.FirstOrDefault() != null;

                    if (configNameTaken)
                        if (!MessageBoxAgaUtils.PickIfToAllowToOverwriteFile(viewModel.Value))
                            return;
                }

                // The old name is deleted first, then any other list entry already holding the new
                // name is dropped. After that the renamed model is saved. Renaming to the current
                // name deletes it and saves it again; the list removal is skipped then so the
                // selected wrapper stays in the list.
                _measureConfigRepository.Delete(this.SelectedMeasureConfiguration.Model.Name);
                if (viewModel.Value != SelectedMeasureConfiguration.Name)
                    RemoveIfExists(viewModel.Value);
                // The new name is set only after both the delete and the list cleanup, so those
                // steps still use the old name.
                SelectedMeasureConfiguration.Name = viewModel.Value;
                _measureConfigRepository.Save(SelectedMeasureConfiguration.Model);
            }
        }
        private void ExecuteDeleteConfigCommand(object obj)
        {
            // The repository entry goes first, then the list entry. The list removal raises
            // CollectionChanged, which re-evaluates whether Delete stays enabled.
            _measureConfigRepository.Delete(this.SelectedMeasureConfiguration.Model.Name);
            MeasureConfigurations.Remove(SelectedMeasureConfiguration);
            // The first remaining configuration becomes the selection, which publishes the change
            // event.
            SelectedMeasureConfiguration = MeasureConfigurations.FirstOrDefault();
            
        }
        private bool CanExecuteDeleteConfigCommand(object obj)
        {
            // Delete stays enabled only while two or more configurations exist, so this command
            // cannot empty the list.
            return MeasureConfigurations.Count > 1;
        }
        private void ExecuteSaveAsConfigCommand(object obj)
        {

            var viewModel = new GetValueViewModel(_selectedMeasureConfiguration.Name);
            var messageView = new GetValueView(viewModel , new ViewPositionInitializer());

            if (!messageView.ShowDialog().Value)
                return;
            
            // Same overwrite check as rename: the user is asked only if the name is in both the
            // repository and the list.
            var existingConfig = _measureConfigRepository.Get(viewModel.Value);
            if (existingConfig != null)
            {
                bool configNameTaken = MeasureConfigurations.FindAllExt(x => x.Name == viewModel.Value)?.FirstOrDefault() != null;

                if (configNameTaken)
                    if (!MessageBoxAgaUtils.PickIfToAllowToOverwriteFile(viewModel.Value))
                        return;
            }

            // The tree's rules go into the current model before it is duplicated, so the copy
            // carries the order shown on screen. The copy is then saved, read back from the
            // repository by name and added to the list, where it replaces any entry with that name
            // and becomes the selection.
            SaveSelecteConfigMeasureRuleOrder();
            MeasureConfiguration duplicateConfig = Duplicate(SelectedMeasureConfiguration.Model, viewModel.Value);
            SaveConfigAsNew(duplicateConfig, viewModel.Value);
            LoadNewMeasureConfiguration(viewModel.Value);


        }
        private void ExecuteCreateNewConfigCommand(object obj)
        {
            // Example: with "New Config" and "New Config (1)" in the list, the new configuration
            // is named "New Config (2)".
            var newConfig = _measureConfigurationFactory.Create(string.Empty);
            newConfig.Name = GetNonExestingName("New Config", MeasureConfigurations.Select(c => c.Name));

            // Saved first and then added to the list; AddNewConfig selects it.
            SaveConfigAsNew(newConfig, newConfig.Name);
            AddNewConfig(newConfig);
        }
        private void ExecuteOpenConfigSettingsCommand(object obj)
        {
            var view = new Views.ConfigurationSettingsMainView(
                ConfigurationSettingsMainViewModel,
                new ViewPositionInitializer());

            view.ShowDialog();
        }
        /// <summary>
        /// The configuration read back from the repository is passed to AddNewConfig through Do.
        /// </summary>
        private void LoadNewMeasureConfiguration(string configurationName)
        {
            _measureConfigRepository.Get(configurationName)
            .Do(config =>
            {
                AddNewConfig(config);
            });
        }
        private void SaveConfigAsNew(MeasureConfiguration measureConfig, string newName)
        {
            // While measureConfig is saved, the selected model briefly carries the new name and a
            // fresh ID. Both are restored afterwards, so once Save returns the selected model is
            // unchanged. If Save throws, the temporary name and ID stay on the selected model.
            var tempName = this.SelectedMeasureConfiguration.Name;
            var tempId = this.SelectedMeasureConfiguration.Model.ID;

            this.SelectedMeasureConfiguration.Model.Name = newName;
            this.SelectedMeasureConfiguration.Model.ID = Guid.NewGuid();

            _measureConfigRepository.Save(measureConfig);

            this.SelectedMeasureConfiguration.Model.Name = tempName;
            this.SelectedMeasureConfiguration.Model.ID = tempId;
        }

        #endregion

        private ObservableCollection<MeasureConfigurationWrapper> GetConfigurations()
        {
            // SelectInitialConfigration reads MeasureConfigurations again, but the field is
            // already set by then, so it does not recurse.
            if (_measureConfigurations == null)
            {
                LoadConfigurations();
                SelectInitialConfigration();
                // Keeps the Delete command's enabled state in step with the item count. This is
                // attached each time the list is rebuilt.
                _measureConfigurations.CollectionChanged += (s, e) =>
                {
                    DeleteConfigCommand.OnCanExecuteChanged();
                };
            }

            return _measureConfigurations;
        }
        private void LoadConfigurations()
        {
            // The deferred Select is evaluated once, by the ObservableCollection constructor.
            IEnumerable<MeasureConfigurationWrapper> configurations =
                (_measureConfigRepository.Get())
                .Select(m =>
                {
                    return new MeasureConfigurationWrapper(m, _displayFullTextNoteSetting);
                });

            _measureConfigurations = new ObservableCollection<MeasureConfigurationWrapper>(configurations);

            // An empty repository gets a default configuration that is saved at once, so the list
            // never starts empty.
            if (MeasureConfigurations.Count == 0)
            {
                _measureConfigurations.Add(
                    new MeasureConfigurationWrapper(
                            _measureConfigurationFactory.Create("Default Configuration"),
                            _displayFullTextNoteSetting)    );
                _measureConfigRepository.Save(MeasureConfigurations[0].Model);
            }
            
        }
        /// <summary>
        /// Saves the same default configuration without needing an instance, with the full text
        /// note display set to true.
        /// </summary>
        public static void CreateDefaultConfig(
            IRepository<MeasureConfiguration> measureConfigRepository,
            IFactory<MeasureConfiguration, string> measureConfigurationFactory)
        {
			var defaultConfig = new MeasureConfigurationWrapper(
				measureConfigurationFactory.Create("Default Configuration"),displayFullTextNoteSetting: true);

			measureConfigRepository.Save(defaultConfig.Model);
		}

		private void SelectInitialConfigration()
        {
            // Falls back to the first entry when the provider returns null. Assigning the property
            // publishes the change event.
            MeasureConfigurationWrapper initialConfig =
                _initialConfigProvider.Provide(MeasureConfigurations);

            SelectedMeasureConfiguration = initialConfig ?? MeasureConfigurations.FirstOrDefault();
        }
        private void SaveSelecteConfigMeasureRuleOrder()
        {
            // Nothing is written when the tree is empty or nothing is selected. During first load
            // the selection is still null, so the initial assignment does not overwrite any rules.
            if (_treeViewModel.TreeNodeViewModel.TreeNodes.Count == 0)
                return;
            if (_selectedMeasureConfiguration == null)
                return;

            // The rules are flattened in tree node order. Each node's Data is cast to
            // MeasureRuleWrapper, so any other Data type throws InvalidCastException.
            SelectedMeasureConfiguration.Model.Rules =
                _treeViewModel.TreeNodeViewModel.TreeNodes
                .SelectMany(d => ((MeasureRuleWrapper)d.Data).GetRules())
                .ToList();
        }

        private void AddNewConfig(MeasureConfiguration config)
        {
            // Removing an entry with the same name first keeps names unique in the list. The new
            // wrapper is appended, and the last item is selected.
            RemoveIfExists(config?.Name);
            MeasureConfigurations.Add(new MeasureConfigurationWrapper(config, _displayFullTextNoteSetting));
            SelectedMeasureConfiguration = MeasureConfigurations.Last();
        }

        private void RemoveIfExists(string name)
        {
            // The ?. guards a null result from FindAllExt. Only the first match is removed.
            var match = MeasureConfigurations
                .FindAllExt(x => x.Name == name)
                ?.FirstOrDefault();
            if (match != null)
                _measureConfigurations.Remove(match);
        }
        public static string GetNonExestingName(string initialName, IEnumerable<string> availableNames)
        {
            // Example: for "New Config" with names {"New Config", "New Config (1)"}, index 1 gives
            // a name that is taken, and index 2 gives "New Config (2)", which is returned. When
            // initialName is not taken, it is returned unchanged.
            var nameSet = availableNames.ToHashSetExt();

            var tentativeName = initialName;
            var nameIndex = 1;
            while (nameSet.Contains(tentativeName))
            {
                tentativeName = initialName + $" ({nameIndex++})";
            }

            return tentativeName;
        }
        /// <summary>
        /// Creates a new MeasureConfig instance with fields from configToCopy
        /// </summary>
        /// <param name="configToCopy"></param>
        /// <param name="configName"></param>
        private MeasureConfiguration Duplicate(MeasureConfiguration configToCopy, string configName)
        {
            // The factory's instance keeps its own ID, and its Name, Settings and Rules are
            // assigned from the arguments.
            var newConfig = _measureConfigurationFactory.Create(configName);
            newConfig.Name = configName;
            newConfig.Settings = configToCopy.Settings;
            newConfig.Rules = configToCopy.Rules;
            return newConfig;
        }

        #region Initialization

        private void Initialize()
        {
            InitializeHanlders();
            InitializeCommands();
            SubscribeEvents();
            InitializeView();
        }
        private void InitializeHanlders()
        {
            // Every SelectedMeasureConfiguration notification with a non-null value publishes the
            // wrapper, including the one raised during initial selection.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SelectedMeasureConfiguration) && SelectedMeasureConfiguration != null)
                {
                    _eventAggregator.GetEvent<MeasureConfigurationChangeEvent>().Publish(SelectedMeasureConfiguration);
                }
            };
        }

        private void InitializeCommands()
        {
            SaveConfigCommand = new RelayCommand(ExecuteSaveConfigCommand);
            SaveAsConfigCommand = new RelayCommand(ExecuteSaveAsConfigCommand);
            // Delete is the only command with a CanExecute check; the others are always enabled.
            DeleteConfigCommand = new RelayCommand(ExecuteDeleteConfigCommand, CanExecuteDeleteConfigCommand);
            RenameConfigCommand = new RelayCommand(ExecuteRenameConfigCommand);
            CreateNewConfigCommand = new RelayCommand(ExecuteCreateNewConfigCommand);
            OpenConfigSettingsCommand = new RelayCommand(ExecuteOpenConfigSettingsCommand);
        }
        private void SubscribeEvents()
        {
        }
        private void InitializeView()
        {
            InitializeButtons();
            SetTemplates();
            // Bindings and commands are attached only after the view has loaded.
            this.View.Loaded += View_Loaded;
        }
        private void SetTemplates()
        {
            // The combo box shows items through the view's ConfigurationItemTemplate resource.
            View.cbConfigsA.ItemTemplate = (DataTemplate)this.View.Resources["ConfigurationItemTemplate"];
        }
        private void SetBindings()
        {
            var configComboBoxItemFirstBinding = new System.Windows.Data.Binding();
            var configComboBoxSelectedItemBinding = new System.Windows.Data.Binding();

            configComboBoxItemFirstBinding.Source = this;
            configComboBoxSelectedItemBinding.Source = this;

            // Binding ItemsSource causes the first read of MeasureConfigurations, which loads the
            // list. Selector.SelectedItem binds two-way by default, so picking an item in the
            // combo box runs the SelectedMeasureConfiguration setter.
            configComboBoxItemFirstBinding.Path = new PropertyPath(nameof(MeasureConfigurations));
            configComboBoxSelectedItemBinding.Path = new PropertyPath(nameof(SelectedMeasureConfiguration));

            System.Windows.Data.BindingOperations.SetBinding(View.cbConfigsA, ItemsControl.ItemsSourceProperty, configComboBoxItemFirstBinding);
            System.Windows.Data.BindingOperations.SetBinding(View.cbConfigsA, Selector.SelectedItemProperty, configComboBoxSelectedItemBinding);
        }
        private void SetCommands()
        {
            // Each control in the view is mapped to one of the commands created in
            // InitializeCommands, so these must exist before this method runs.
            View.TreeConfigSaveAsMenuItem.Command = SaveAsConfigCommand;

            View.btSaveA.Command = SaveConfigCommand;

            View.TreeConfigDeleteMenuItem.Command = DeleteConfigCommand;
            View.TreeConfigRenameMenuItem.Command = RenameConfigCommand;
            View.btCommonSettings.Command = this.OpenConfigSettingsCommand;
            View.TreeConfigCreateNewMenuItem.Command = CreateNewConfigCommand;
        }
        private void InitializeButtons()
        {
            View.btCommonSettings.Visibility = Visibility.Visible;
            View.TreeConfigCreateNewMenuItem.Visibility = Visibility.Visible;
        }
        private void View_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so bindings and commands are attached only once
            // even if Loaded fires again.
            View.Loaded -= View_Loaded;
            SetBindings();
            SetCommands();
        }

        #endregion
        
        #region Private fields

        /// <summary>
        /// Used by SelectedMeasureConfiguration field to hold the 
        /// measure configuration selected by the user.
        /// </summary>
        private MeasureConfigurationWrapper _selectedMeasureConfiguration;
        /// <summary>
        /// Backing field that holds the measure configurations to be displayed in the combobox
        /// </summary>
        private ObservableCollection<MeasureConfigurationWrapper> _measureConfigurations;
        /// <summary>
        /// Creates new models for the default configuration, new configurations and duplicates.
        /// </summary>
        private IFactory<MeasureConfiguration, string> _measureConfigurationFactory;
        /// <summary>
        /// Passed to every MeasureConfigurationWrapper this view model creates.
        /// </summary>
        private bool _displayFullTextNoteSetting;
            
        #endregion

    }

}
