/*
 * Drives the advanced export configuration form. It fills the form's configuration combo box from
 * an AdvancedConfigRepository, wires the save, save-as, rename and delete commands, and rebinds
 * the form whenever the selection changes. Saving first copies the current filter view models into
 * each configuration's stored filter rules and then persists the file. Commands that add, rename
 * or remove files set or keep _defaultConfigName and call Reload, which rereads the folder and
 * reselects by that name. The _refresh flag lets Reload swap the combo box contents without the
 * selection handler rebuilding the form.
 */
using EvmeVik.CommonControls.UI.GetValueViews;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Configuration;
using EvmeVik.ElementExtentions;
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Configuration;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.Extentions.Utilities;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class AdvancedExportConfigConfigManager : ConfigManagerBase, IConfigManagerVM<AdvancedConfigTreeWindowVM>
    {
        DocumentContainer _docH;
        AdvancedConfigRepository _repository;
        AdvancedExportSettingsVisibility _advancedExportSettingsVisibilitySettings;
        AdvancedExportSettingsFiltersVms _advancedExportSettingsFiltersVms;
        /// <summary>
        /// View model bound on the last selection change. Its handlers are removed before it is
        /// replaced.
        /// </summary>
        AdvancedConfigTreeWindowVM _currentConfigVm;
        /// <summary>
        /// Read by ComboBox_SelectionChanged. Reload clears it only around its own combo box
        /// updates and sets it back to true right after.
        /// </summary>
        bool _refresh = true;

        public AdvancedExportConfigConfigManager(TreeConfigMainWindow form, DocumentContainer docH, string configurationsDirectory,
            AdvancedExportSettingsFiltersVms advancedExportSettingsFiltersVms, AdvancedExportSettingsVisibility advancedExportSettingsVisibilitySettings) :
            base(docH.Doc, form)
        {
            _docH = docH;
            _advancedExportSettingsFiltersVms = advancedExportSettingsFiltersVms;
            _advancedExportSettingsVisibilitySettings = advancedExportSettingsVisibilitySettings;
            PathToConfigs = AdvancedConfigVM.GetPath(configurationsDirectory);
            // Built after PathToConfigs is set, so the repository and this manager point at the
            // same folder.
            _repository = new AdvancedConfigRepository(PathToConfigs);

            // Taken before the placeholder check below, so the placeholder can be appended to this
            // list without reloading the repository.
            var configs = _repository.GetConfigBaseInfo();
            _defaultConfigName = _repository.DefaultConfigInfo.ConfigurationName;
            cbConfigs = _form.cbConfigsA;
            _form.TreeConfigSaveAsMenuItem.Click += btSaveAsA_Click;
            _form.TreeConfigDeleteMenuItem.Click += btDelete_Click;
            _form.TreeConfigRenameMenuItem.Click += btRename_Click;
            _form.btSaveA.Click += btSave_Click;
            cbConfigs.SelectionChanged += ComboBox_SelectionChanged;

            // An empty folder gets a placeholder configuration written to disk under the file name
            // "SelectConfiguration", so the next load finds a file. The repository is not reloaded
            // here, so GetDefaultConfig below returns null and the single placeholder is selected
            // by index 0.
            if (_repository.Configurations.Count() == 0)
            {
                AdvancedConfigVM configVM = new AdvancedConfigVM();
                configVM.ConfigurationName = "-- Select Configuration --";
                configVM.Persist("SelectConfiguration", PathToConfigs);
                configs.Add(configVM);
            }

            cbConfigs.ItemsSource = configs;
            cbConfigs.DisplayMemberPath = nameof(AdvancedConfigVM.ConfigurationName);
            var des = _repository.GetDefaultConfig();
            if (des != null && des.Item != null)
            {
                cbConfigs.SelectedItem = des.Item;
            }
            else if (cbConfigs.Items != null && cbConfigs.Items.Count == 1)
            {
                cbConfigs.SelectedIndex = 0;
            }
            RefreshControls();
        }

        /// <summary>
        /// Deletes the file of the selected configuration by its name and then reloads.
        /// _defaultConfigName is left as it is, so when a name is set, Reload selects it if that
        /// file still exists and otherwise selects the first entry.
        /// </summary>
        public void btDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selIndex = cbConfigs.SelectedItem as AdvancedConfigVM;
                if (selIndex != null)
                {
                    this.DeleteFile(selIndex.ConfigurationName);
                    Reload();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Saves the selected configuration as a new file. The current settings are written under
        /// the entered name and read back. The copy is then given that name, a new GUID and a
        /// non-predefined flag, and written again, so it gets its own GUID rather than the
        /// source's.
        /// </summary>
        public void btSaveAsA_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = null;
                var item = GetSelectedConfigAndSetFilters();
                if (item != null)
                {
                    GetValue getValue = new GetValue(false);
                    getValue.Title = _form.TreeConfigSaveAsMenuItem.Header.ToString();
                    getValue.labelValue.Content = Ac.Mui.Localization.GetString("messageEnterConfigurationName");
                    // The placeholder name is not offered as the suggested name. The dialog
                    // suggests "Advanced Configuration" instead.
                    if (item.ConfigurationName != "-- Select Configuration --")
                    {
                        getValue.tbValue.Text = item.ConfigurationName;
                    }
                    else
                    {
                        getValue.tbValue.Text = "Advanced Configuration";
                    }

                    getValue.Owner = _form;
                    getValue.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    var res = getValue.ShowDialog();
                    if (res.HasValue && res.Value == true)
                    {

                        name = getValue.tbValue.Text;
                        // The name must pass IsFileNameValid and must not be the placeholder name;
                        // otherwise the dialog closes without saving.
                        if (name.IsFileNameValid(true) && name != "-- Select Configuration --")
                        {
                            item.Persist(name, PathToConfigs);
                            var wipNewConfig = AdvancedConfigVM.Get(name, PathToConfigs);
                            if (wipNewConfig != null)
                            {
                                wipNewConfig.ConfigurationName = name;
                                wipNewConfig.GUID = Guid.NewGuid().ToString();
                                wipNewConfig.IsPedefinedConfig = false;
                                wipNewConfig.Persist("", PathToConfigs);
                            }

                            // The new name is set as the wanted selection, so Reload selects the
                            // new file and rebuilds the form on it.
                            _defaultConfigName = name;
                            Reload();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rename deletes the old file, sets the new name on the same object and persists it. The
        /// GUID is kept, so layer settings that store it still find the configuration through the
        /// repository's GUID lookup.
        /// </summary>
        void btRename_Click(object sender, RoutedEventArgs e)
        {
            var item = GetSelectedConfigAndSetFilters();
            if (item != null)
            {
                string name = null;
                GetValue getValue = new GetValue(false);
                getValue.Title = _form.TreeConfigRenameMenuItem.Header.ToString();
                getValue.labelValue.Content = Ac.Mui.Localization.GetString("messageEnterConfigurationName");
                getValue.tbValue.Text = item.ConfigurationName;

                getValue.Owner = _form;
                getValue.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                var res = getValue.ShowDialog();
                if (res.HasValue && res.Value == true)
                {
                    name = getValue.tbValue.Text;
                    if (name.IsFileNameValid(true))
                    {
                        this.DeleteFile(item.ConfigurationName);
                        item.ConfigurationName = name;
                        item.Persist("", PathToConfigs);
                        _defaultConfigName = name;
                        Reload();
                    }
                }
            }
        }

        /// <summary>
        /// The placeholder is never written under its own name. Saving it goes through save-as, so
        /// the user has to enter a real name.
        /// </summary>
        public void btSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = GetSelectedConfigAndSetFilters();
                if (item != null)
                {
                    if (item.ConfigurationName != "-- Select Configuration --")
                    {
                        item.Persist("", PathToConfigs);
                    }
                    else
                    {
                        btSaveAsA_Click(sender, e);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the combo box selection, which may be null, after copying the live filter view
        /// models into its stored rules. It does this for each siding nailing setting, then for the
        /// two rotated-plate nailing rule sets of the main frame. Every save path calls this first,
        /// so filter edits reach the file only through this step.
        /// </summary>
        private AdvancedConfigVM GetSelectedConfigAndSetFilters()
        {
            var item = cbConfigs.SelectedItem as AdvancedConfigVM;
            if (item?.SidingNailingSettings != null)
            {
                foreach (var settings in item.SidingNailingSettings)
                {
                    settings.FilterRules = CollectCurrentFiltersFromVm(settings.FilterRules, settings.FilteringVM);
                }
            }
            
            if (item?.MainFrameConfig?.Filters != null)
            {
                item.MainFrameConfig.Filters.RotatedPlatesNailingFilterRules = CollectCurrentFiltersFromVm(item.MainFrameConfig.Filters.RotatedPlatesNailingFilterRules,
                                                                                item.MainFrameConfig.Filters.RotatedPlatesNailingFiltersVm);
            }

            if (item?.MainFrameConfig?.Filters != null)
            {
                item.MainFrameConfig.Filters.RotatedPlatesStudsNailingFilterRules = CollectCurrentFiltersFromVm(item.MainFrameConfig.Filters.RotatedPlatesStudsNailingFilterRules,
                                                                                item.MainFrameConfig.Filters.RotatedPlatesStudsNailingFiltersVm);
            }
            return item;
        }

        /// <summary>
        /// A null view model leaves the rules as they are, so a setting whose filter UI was never
        /// built saves its stored filter rules. The three slots on filterRules.Filters must already
        /// exist; only their contents are replaced here.
        /// </summary>
        FilteringRules CollectCurrentFiltersFromVm(FilteringRules filterRules, EvmeVik.Common.Filtering.Model.FilteringBy3ViewModel<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter, object> filteringVm)
        {
            if (filteringVm == null)
            {
                return filterRules;
            }
            if (filterRules == null)
            {
                filterRules = new FilteringRules();
            }
            // Each slot is replaced with a persisted form of the matching view model filter, so
            // slot 0 mirrors Filter1, slot 1 mirrors Filter2 and slot 2 mirrors Filter3.
            filterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.Convert(filteringVm.Filter1);
            filterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.Convert(filteringVm.Filter2);
            filterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.Convert(filteringVm.Filter3);
            return filterRules;
        }

        /// <summary>
        /// Rereads the folder and rebuilds the combo box list. With refreshForm false, _refresh is
        /// cleared only while ItemsSource and SelectedItem are set, so the selection handler does
        /// not rebind the form. With true, the handler runs and RefreshControls runs again at the
        /// end.
        /// </summary>
        public void Reload(bool refreshForm = true)
        {
            try
            {
                _repository.ReLoad();
                var configs = _repository.GetConfigBaseInfo();
                if (_repository.Configurations.Count() == 0)
                {
                    AdvancedConfigVM configVM = new AdvancedConfigVM();
                    configVM.ConfigurationName = "-- Select Configuration --";
                    // Here the placeholder is only added to the list and is not written to disk,
                    // unlike in the constructor.
                    configs.Add(configVM);
                }
                _refresh = refreshForm;
                cbConfigs.ItemsSource = configs;
                _refresh = true;

                cbConfigs.DisplayMemberPath = nameof(AdvancedConfigVM.ConfigurationName);
                try
                {
                    // With no wanted name set, the selection is left to the combo box. Example:
                    // after deleting "A" while _defaultConfigName is "A", the find misses and the
                    // first entry is selected.
                    if (!string.IsNullOrWhiteSpace(_defaultConfigName))
                    {
                        AdvancedConfigVM en = configs.Find(x => x.ConfigurationName == _defaultConfigName);
                        if (en != null)
                        {
                            _refresh = refreshForm;
                            cbConfigs.SelectedItem = en;
                            _refresh = true;
                        }
                        else if (cbConfigs.Items.Count > 0)
                        {
                            // This selection change is made with _refresh true, so the form is
                            // rebound even when refreshForm is false.
                            cbConfigs.SelectedIndex = 0;
                        }
                    }
                }
                catch
                {
                }
                if (refreshForm)
                {
                    RefreshControls();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the form to the selected configuration's view model. Delete is enabled only for
        /// configurations not flagged as predefined, and a null selection leaves Delete enabled.
        /// </summary>
        public void RefreshControls()
        {
            try
            {
                _form.BindCurrentConfig(GetCurentConfigVM());
                var item = cbConfigs.SelectedItem as AdvancedConfigVM;
                if (item != null && item.IsPedefinedConfig == true)
                {
                    _form.TreeConfigDeleteMenuItem.IsEnabled = false;
                }
                else
                {
                    _form.TreeConfigDeleteMenuItem.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Never returns null. With nothing selected, a new empty configuration is returned, and
        /// callers such as PersistDefault read that instead.
        /// </summary>
        public AdvancedConfigVM GetCurentConfig()
        {
            try
            {
                var item = cbConfigs.SelectedItem as AdvancedConfigVM;
                if (item != null)
                {
                    return item;
                }
            }
            catch
            {
            }
            return new AdvancedConfigVM();
        }

        /// <summary>
        /// The previous view model's handlers are detached before the new one is bound, and
        /// handlers are attached only after RefreshControls. RefreshControls reuses the same
        /// instance, because GetCurentConfigVM returns _currentConfigVm while its configuration is
        /// still selected.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (_refresh)
                {
                    _currentConfigVm?.RemoveHandlers();
                    _currentConfigVm = GetCurentConfigVM();
                    _form.BindCurrentConfig(_currentConfigVm);
                    RefreshControls();
                    _currentConfigVm?.InitHandlers();
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }

        /// <summary>
        /// Stores the selected configuration's name as the default and writes it through the
        /// provider. GetDefaultConfig and GetDefaultConfiggg match against that name.
        /// </summary>
        public void PersistDefault()
        {
            try
            {
                _repository.DefaultConfigInfo.ConfigurationName = this.GetCurentConfig().ConfigurationName;
                _repository.DefaultConfigInfo.Persist();
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// While its setting is still selected, the view model of the last selection change is given
        /// again, so the form is never rebound to a view model without handlers.
        /// </summary>
        public AdvancedConfigTreeWindowVM GetCurentConfigVM()
        {
            if (_currentConfigVm != null && _currentConfigVm.SAS == this.GetCurentConfig())
            {
                return _currentConfigVm;
            }
            var cc = new AdvancedConfigTreeWindowVM(_form, this.GetCurentConfig(), _advancedExportSettingsFiltersVms, _advancedExportSettingsVisibilitySettings);
            return cc;
        }

        /// <summary>
        /// Saves first and records the default afterwards. When the placeholder is selected,
        /// save-as runs and Reload selects the new file, so the newly entered name becomes the
        /// default. Returns true even when either step fails.
        /// </summary>
        public bool SaveAndSetDefaultConfig()
        {
            try
            {
                btSave_Click(null, null);
                PersistDefault();
            }
            catch
            {
                //ignore
            }
            return true;
        }
    }
}
