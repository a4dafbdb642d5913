/*
 * Drives the window that picks, saves, renames and deletes smart assembly configurations, each a
 * SmartAssembliesSettingsVM stored by AssemblyWorkshopConfigRepository. A constructor fills the
 * combo box through InitConfigManagerWorkShop, which also wires the menu handlers and prepares
 * type lists per configuration, then selects one and adds the hide-old-options panel. Each
 * selection change or refresh builds a new SmartAssembliesTreeWindowVM, binds it to the form and
 * rebinds the panel. After a save-as, rename or delete, Reload rereads the repository and
 * reselects by the name in _defaultConfigName. Most handlers swallow exceptions, so failures are
 * not reported.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Configuration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Views.DimensionSmartUISettings;
using Autodesk.Revit.DB;
using System.Windows.Threading;
using Ac.Mui;
using System.Windows;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.Extentions.Utilities;
using System.Windows.Controls;
using System.Collections.Generic;
using System;
using Ac.Revit.FramingIntegration;
using EvmeVik.CommonControls.UI.MessageBoxEx;
using Autodesk.Revit.UI;
using EvmeVik.Utilities.AppDomainUtils;
using System.Linq;
using EvmeVik.Repository.Configuration;
using EvmeVik.CommonControls.UI.GetValueViews;
using Prism.Events;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Common.Model;
using Localization = Ac.Mui.Localization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    public class ConfigManagerWorkShop : ConfigManagerBase, IConfigManagerVM<SmartAssembliesTreeWindowVM>
    {

        /// <summary>
        /// Raised through the aggregator created in CreateHideOldOptionsControl; the handler
        /// subscribed there responds by calling RefreshControls.
        /// </summary>
        public class HideOldUiSettingsTreeViewModelChangedEvent : PubSubEvent { }

        /// <summary>
        /// Loads the stored configurations. When the repository has none, it adds built-in defaults
        /// and stores "Example with Sdim" as the default name, but _defaultConfigName was read just
        /// before and keeps the earlier value. A non-blank activateConfiguration overrides the
        /// stored default; an unknown name makes First throw, which is caught and leaves the
        /// default in place.
        /// </summary>
        public ConfigManagerWorkShop(TreeConfigMainWindow form, Document doc, string activateConfiguration = "") : base(doc, form)
        {

            PathToConfigs = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            _repository = AssemblyWorkshopConfigRepository.GetRepository();

            List<SmartAssembliesSettingsVM> items = _repository.GetConfigBaseInfo();

            _defaultConfigName = _repository.DefaultConfigInfo.ConfigurationName;


            if (!_repository.Configurations.Any())
            {
                items.AddRange(SmartAssembliesCache.CreateDefaultConfigurations());
                _repository.DefaultConfigInfo.ConfigurationName = "Example with Sdim";
                _repository.DefaultConfigInfo.Persist();
            }

            InitConfigManagerWorkShop(items);

            DeserializedObjectFromFile<SmartAssembliesSettingsVM> sa = _repository.GetDefaultConfig();

            if (!string.IsNullOrWhiteSpace(activateConfiguration))
            {
                try
                {
                    DeserializedObjectFromFile<SmartAssembliesSettingsVM> sa2 = _repository.Configurations.First(x => x.Item.ConfigurationName == activateConfiguration);
                    if (sa2 != null)
                    {
                        sa = sa2;
                    }
                }
                catch { }
            }

            // Setting the selection here fires ComboBox_SelectionChanged before
            // CreateHideOldOptionsControl has run. That first binding therefore gets a null event
            // aggregator and has no panel to update; RefreshControls at the end binds again once
            // both exist.
            if (sa != null && sa.Item != null)
            {
                cbConfigs.SelectedItem = sa.Item;
            }

            if (cbConfigs.Items != null)
            {
                // A single item is selected even if no default matched. With several items and no
                // match, the combo box stays without a selection.
                if (cbConfigs.Items.Count == 1)
                {
                    cbConfigs.SelectedIndex = 0;
                }
            }

            CreateHideOldOptionsControl();
            RefreshControls();
        }


        /// <summary>
        /// Edits a caller-supplied list instead of the stored files. activeConfigIndex must be a
        /// valid index into configurations and picks both the selected item and the name used for
        /// reselection. The save-as, delete, rename and save controls are hidden, and
        /// SaveAndSetDefaultConfig returns false.
        /// </summary>
        public ConfigManagerWorkShop(TreeConfigMainWindow form, Document doc,
            List<SmartAssembliesSettingsVM> configurations, int activeConfigIndex) : base(doc, form)
        {

            isInstanceConfiguration = true;
            PathToConfigs = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            _repository = AssemblyWorkshopConfigRepository.GetRepository();

            _defaultConfigName = configurations[activeConfigIndex].ConfigurationName;

            InitConfigManagerWorkShop(configurations);

            cbConfigs.SelectedIndex = activeConfigIndex;

            CreateHideOldOptionsControl();
            RefreshControls();

            SetButtonVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// Must run after InitConfigManagerWorkShop, because GetCurentConfig reads cbConfigs. The
        /// panel goes into column 0 of the form's second-row grid and starts with the selected
        /// settings as its DataContext; GetCurentConfigVM later replaces that with the view model's
        /// SAS.
        /// </summary>
        void CreateHideOldOptionsControl()
        {
            _eventAggregator = new EventAggregator();
            System.Windows.Controls.Grid g = _form.SecondRowGridPlaceholder;

            _eventAggregator.GetEvent<HideOldUiSettingsTreeViewModelChangedEvent>().Subscribe(HideOldUiSettingsTreeViewModelChanged);

            _filterTreeViewUserControl1 = new HideOldUiOptionsControl()
            {
                DataContext = GetCurentConfig(),
            };

            g.Children.Add(_filterTreeViewUserControl1);
            System.Windows.Controls.Grid.SetColumn(_filterTreeViewUserControl1, 0);
        }

        void HideOldUiSettingsTreeViewModelChanged()
        {
            RefreshControls();
        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the layout space these controls take.
        /// </summary>
        void SetButtonVisibility(Visibility visibility)
        {
            _form.TreeConfigSaveAsMenuItem.Visibility = visibility;
            _form.TreeConfigDeleteMenuItem.Visibility = visibility;
            _form.TreeConfigRenameMenuItem.Visibility = visibility;
            _form.btSaveA.Visibility = visibility;

        }
        readonly AssemblyWorkshopConfigRepository _repository;
        readonly bool isInstanceConfiguration;
        IEventAggregator _eventAggregator;
        HideOldUiOptionsControl _filterTreeViewUserControl1;

        /// <summary>
        /// Attaches the click and selection handlers with +=, so it belongs in construction only.
        /// Reload repeats just the type setup and the ItemsSource assignment.
        /// </summary>
        public void InitConfigManagerWorkShop(List<SmartAssembliesSettingsVM> items)
        {
            cbConfigs = _form.cbConfigsA;
            _form.TreeConfigSaveAsMenuItem.Click += btSaveAsA_Click;
            _form.TreeConfigDeleteMenuItem.Click += btDelete_Click;
            _form.TreeConfigRenameMenuItem.Click += btRename_Click;
            _form.btSaveA.Click += btSave_Click;

            cbConfigs.SelectionChanged += ComboBox_SelectionChanged;

            InitDimensionTypes(items, _doc);

            cbConfigs.ItemsSource = items;
            cbConfigs.DisplayMemberPath = "ConfigurationName";
        }

        /// <summary>
        /// Fills each configuration's template lists from the document's dimension types, text note
        /// types and the saved smart dimension configurations. It then links the priority list and
        /// the smart dimension combo box in both directions. A failure in the shared steps abandons
        /// setup for all remaining work, while a failure inside the last loop skips only that item.
        /// </summary>
        public static void InitDimensionTypes(List<SmartAssembliesSettingsVM> aa, Document doc)
        {
            try
            {
                List<ElementAndIdAndName> dts = DimensionTypeConfigItem.GetAllDimensionTypesInProject(doc);
                List<ElementAndIdAndName> tnt = DimensionTypeConfigItem.GetAllTextNoteTypesInProject(doc);

                List<DisplayModel<ConfigurationNameAndGuid>> smartDimensionsTemplates =
                SmartDimensionsInSmartAssembliesConfigurationRepository.LoadAvailableConfigurations();

                aa.ForEach(x => x.DimesnionPrioritys.DimensionTextNoteType.SetAllTemplates<TextNoteType>(doc, tnt));
                aa.ForEach(x => x.CommonDimensionType.SetAllTemplates<DimensionType>(doc, dts));
                aa.ForEach(x => x.TotalDimensionType.SetAllTemplates<DimensionType>(doc, dts));

                // Find returns null when no TotalDimenison entry exists; that throws and skips
                // every later step. Otherwise the total dimension priority entry is always
                // disabled.
                aa.ForEach(x => x.DimesnionPrioritys.Priority.Find(y => y.Item == DimensionableItemType.TotalDimenison).IsEnabled = false);

                aa.ForEach(x => x.SmartDimensionSettings.SetAllTemplates(smartDimensionsTemplates));
                aa.ForEach(x => x.RebarSettings.SetAllTemplates(smartDimensionsTemplates));


                // Both callbacks are set before UseSmartDimensionsConfigurationChanged is called
                // once, so the priority list starts in line with the combo box's current item.
                aa.ForEach(x =>
                {
                    try
                    {
                        x.DimesnionPrioritys.WireSmartDimensionOnOffChanged();

                        x.SmartDimensionSettings.DimensionsComboboxVm
                            ._currentItemChangedCallback = x.DimesnionPrioritys.UseSmartDimensionsConfigurationChanged;

                        x.DimesnionPrioritys.SmartDimensionItemOnOffChangeCallback =
                        x.SmartDimensionSettings.DimensionsComboboxVm.PriorityItemSmartDimensionsOnOffChanged;

                        x.DimesnionPrioritys.UseSmartDimensionsConfigurationChanged(x.SmartDimensionSettings.DimensionsComboboxVm);
                        
                    }
                    catch { }
                });

            }
            catch
            {
            }
        }
        /// <summary>
        /// Saves a copy of the selected configuration under a name the user types, suggested as the
        /// current name plus " 2", so "Frame" becomes "Frame 2". An existing name asks whether to
        /// overwrite, and declining ends the handler without writing.
        /// </summary>
        public void btSaveAsA_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string cnName = null;

                SmartAssembliesSettingsVM a = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;


                if (a != null)
                {
                    GetValue gv = new GetValue(false)
                    {
                        Title = _form.TreeConfigSaveAsMenuItem.Header.ToString(),
                        labelValue = { Content = Localization.GetString("messageEnterDimRule") },
                    };
                    if (cnName != "Select Configuration")
                    {
                        gv.tbValue.Text = a.ConfigurationName + " 2";
                    }
                    else
                    {
                        gv.tbValue.Text = "Framing Configuration";
                    }

                    gv.Owner = _form;
                    gv.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    var dialogResult = gv.ShowDialog();

                    if (dialogResult == true)
                    {
                        cnName = gv.tbValue.Text;

                        if (FileNameUtils.IsFileNameValid(cnName, true))
                        {
                            if (cnName != "Select Configuration")
                            {
                                if (_repository.GetConfiguration(cnName) != null)
                                {
                                    if (MessageBoxAgaUtils.PickIfToAllowToOverwriteFile(cnName) == false)
                                    {
                                        return;
                                    }
                                }


                                // The copy is read back from disk and changed there, then written
                                // again. That way the file under cnName carries the new name, a
                                // fresh GUID and a cleared predefined flag, so RefreshControls
                                // allows it to be deleted.
                                a.Persist(cnName);

                                SmartAssembliesSettingsVM savedConfig = SmartAssembliesSettingsVM.Get(cnName);

                                if (savedConfig != null)
                                {
                                    savedConfig.ConfigurationName = cnName;
                                    savedConfig.GUID = Guid.NewGuid().ToString();
                                    savedConfig.IsPedefinedConfig = false;
                                    savedConfig.Persist();
                                }

                                // Recording the name lets Reload select the new copy.
                                _defaultConfigName = cnName;

                                Reload();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the file named after the selected ConfigurationName and reloads. If
        /// _defaultConfigName named that configuration, Reload falls back to the first item.
        /// RefreshControls disables this item for predefined configurations.
        /// </summary>
        public void btDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SmartAssembliesSettingsVM a = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;
                if (a != null)
                {
                    base.DeleteFile(a.ConfigurationName);
                    Reload();
                }
            }
            catch { }

        }

        /// <summary>
        /// Suggests the current name plus " 2" and passes the stored names to the dialog as
        /// ReservedNames. This handler has no outer try block, unlike the others.
        /// </summary>
        private void btRename_Click(object sender, RoutedEventArgs e)
        {

            var a = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;
            if (a != null)
            {
                string b = null;
                GetValue gv = new GetValue(false)
                {
                    Title = _form.TreeConfigRenameMenuItem.Header.ToString(),
                    labelValue = { Content = Localization.GetString("messageEnterDimRule") },
                    tbValue = { Text = a.ConfigurationName + " 2" },
                    Owner = _form,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    ReservedNames = _repository.Configurations.Select(x => x.Item.ConfigurationName).ToList(),
                };

                var dialogResult = gv.ShowDialog();
                if (dialogResult == true)
                {
                    b = gv.tbValue.Text;
                    if (FileNameUtils.IsFileNameValid(b, true))
                    { 
                        // The setup is saved under the new name first. If Persist fails, the old
                        // name is restored and the old file is kept.
                        string oldName = a.ConfigurationName;
                        try
                        {
                            a.ConfigurationName = b;
                            a.Persist();
                        }
                        catch
                        {
                            a.ConfigurationName = oldName;
                            return;
                        }
                        base.DeleteFile(oldName);

                        // Recording the new name lets Reload reselect the renamed configuration.
                        _defaultConfigName = b;

                        Reload();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the selected configuration under its current name without reloading the combo
        /// box.
        /// </summary>
        public void btSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SmartAssembliesSettingsVM a = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;
                if (a != null)
                {
                    a.Persist();
                }
            }
            catch { }
        }


        /// <summary>
        /// Rereads all stored configurations and rebuilds the combo box. Unlike the first
        /// constructor, it adds no built-in defaults. With nothing stored, a placeholder named "--
        /// Select Configuration --" is added in memory only, so the list is not empty. Reselection
        /// picks the item named _defaultConfigName, else the first item. With a blank
        /// _defaultConfigName, no selection is made here.
        /// </summary>
        public void Reload()
        {
            try
            {
                _repository.ReLoad();
                List<SmartAssembliesSettingsVM> items = _repository.GetConfigBaseInfo();

                if (_repository.Configurations.Count() == 0)
                {
                    SmartAssembliesSettingsVM useNothingConfig = new SmartAssembliesSettingsVM
                    {
                        ConfigurationName = "-- Select Configuration --",
                    };

                    items.Add(useNothingConfig);
                }

                InitDimensionTypes(items, _doc);
                cbConfigs.ItemsSource = items;
                cbConfigs.DisplayMemberPath = "ConfigurationName";

                try
                {
                    if (!string.IsNullOrWhiteSpace(_defaultConfigName))
                    {
                        SmartAssembliesSettingsVM oldActive = items.Find(x => x.ConfigurationName == _defaultConfigName);

                        if (oldActive != null)
                        {
                            cbConfigs.SelectedItem = oldActive;
                        }
                        else if (cbConfigs.Items.Count > 0)
                        {
                            cbConfigs.SelectedIndex = 0;
                        }
                    }
                }
                catch { }

                RefreshControls();
            }
            catch { }
        }

        /// <summary>
        /// Binds a newly built view model for the selected configuration, then disables delete for
        /// predefined configurations. With nothing selected, delete stays enabled, and
        /// btDelete_Click then does nothing.
        /// </summary>
        public void RefreshControls()
        {
            try
            {
                _form.BindCurrentConfig(GetCurentConfigVM());

                SmartAssembliesSettingsVM config = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;

                if (config != null && config.IsPedefinedConfig)
                {
                    _form.TreeConfigDeleteMenuItem.IsEnabled = false;
                }
                else
                {
                    _form.TreeConfigDeleteMenuItem.IsEnabled = true;
                }

            }
            catch { }
        }

        /// <summary>
        /// Never returns null. With no selection or on error, it gives a new empty
        /// SmartAssembliesSettingsVM that is not among the combo box items.
        /// </summary>
        internal SmartAssembliesSettingsVM GetCurentConfig()
        {
            try
            {
                var a = cbConfigs.SelectedItem as SmartAssembliesSettingsVM;
                if (a != null)
                {
                    return a;
                }
            }
            catch { }
            return new SmartAssembliesSettingsVM();
        }


        /// <summary>
        /// Each call builds a new view model around the selected settings and the shared
        /// aggregator, attaches the document through RDOC and points the panel at the view model's
        /// SAS. DataContext is cleared first so that WPF raises a change even when SAS is the same
        /// object. If a step throws, a view model without RDOC is returned.
        /// </summary>
        public SmartAssembliesTreeWindowVM GetCurentConfigVM()
        {
            try
            {
                SmartAssembliesTreeWindowVM vm2 = new SmartAssembliesTreeWindowVM(GetCurentConfig(), _eventAggregator);
                vm2.RDOC = new WPF_DOC_HACk { ProjectDocument= _doc};
                if (_filterTreeViewUserControl1 != null)
                {
                    _filterTreeViewUserControl1.DataContext = null;
                    _filterTreeViewUserControl1.DataContext = vm2.SAS;
                }
                return vm2;
            }
            catch { }
            return new SmartAssembliesTreeWindowVM(GetCurentConfig(), _eventAggregator);
        }

        /// <summary>
        /// The form is bound here and again inside RefreshControls, which also updates the delete
        /// item.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                _form.BindCurrentConfig(GetCurentConfigVM());
                RefreshControls();
            }
            catch { }
        }

        /// <summary>
        /// Stores the selected name as the default that the first constructor selects next time.
        /// With nothing selected, the stored name is that of a new empty settings object.
        /// </summary>
        public void PersistDefault()
        {
            try
            {
                _repository.DefaultConfigInfo.ConfigurationName = GetCurentConfig().ConfigurationName;
                _repository.DefaultConfigInfo.Persist();
            }
            catch { }
        }

        /// <summary>
        /// Returns false for the caller-supplied setups and when the current setup cannot be saved.
        /// Otherwise it saves the current setup, records it as default, and returns true even if
        /// recording the default failed.
        /// </summary>
        public bool SaveAndSetDefaultConfig()
        {
            if (isInstanceConfiguration)
                return false;
            try
            {
                (cbConfigs.SelectedItem as SmartAssembliesSettingsVM)?.Persist();
                PersistDefault();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
