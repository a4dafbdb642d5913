/*
 * Builds the tree of the advanced CNC export configuration window. For each section whose
 * visibility flag is set, the constructor creates one tree node holding one or more tab providers
 * bound to part of the AdvancedConfigVM settings. Before those nodes are built, saved filter rules
 * from the settings are loaded into filter view models, which are then attached back onto the
 * settings. Any property change on the settings, and the end of tree building, asks every tab to
 * refresh its images by reflection. After construction, InitHandlers hooks list selection so the
 * siding nailing node gets a tab control with add/delete buttons and drag and drop. The add and
 * remove callbacks of that tab control keep the list of siding nailing configs and their tabs in
 * step, between one and ten entries.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;
using EvmeVik.Revit.WPFStyles.ExtensionMethods;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Represents the view model of the advanced configuration tree window.
    /// </summary>
    public class AdvancedConfigTreeWindowVM : TreeWindowVM
    {
        #region Private Members

        /// <summary>
        /// Represents the WPF document class on the form.
        /// </summary>
        private WPF_DOC_HACk _RDOC;

        /// <summary>
        /// Represents the configuration tree main window.
        /// </summary>
        private TreeConfigMainWindow _mainView;

        /// <summary>
        /// Represents the cnc configuration setting view model.
        /// </summary>
        private AdvancedConfigVM _sas = new AdvancedConfigVM();

        /// <summary>
        /// Represents the filter advanced export settings view model.
        /// </summary>
        private AdvancedExportSettingsFiltersVms _advancedExportSettingsFiltersVms;

        /// <summary>
        /// Represents the cnc advanced export settings visibility.
        /// </summary>
        private AdvancedExportSettingsVisibility _advancedExportSettingsVisibilitySettings = null;

        /// <summary>
        /// Drop handler for the siding nailing tabs. It stays null until the siding nailing node is
        /// first selected, is created then, and is reused on every later selection of that node.
        /// </summary>
        private AdvancedConfigTabsDragDrip _sidingNailingTabsDropHandler;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// The WPF document class on the form.
        /// </summary>
        public WPF_DOC_HACk RDOC
        {
            get { return _RDOC; }
            set { _RDOC = value; }
        }

        /// <summary>
        /// Represents the advanced config view model.
        /// </summary>
        public AdvancedConfigVM SAS
        {
            get { return _sas; }
            // The setter only replaces the field. The PropertyChanged subscription made in the
            // constructor stays on the object passed there, while SettingsChangeed hands tabs
            // whatever this property currently holds.
            set { _sas = value; }
        }

        /// <summary>
        /// Represents the configuration tree main window.
        /// </summary>
        public TreeConfigMainWindow MainView
        {
            get
            {
                return _mainView;
            }

            set
            {
                _mainView = value;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Represents the view model constructor of the AdvancedConfigTreeWindowVM class.
        /// </summary>
        /// <param name="mainView">
        /// Represents the configuration tree main window.
        /// </param>
        /// <param name="sas">
        /// Represents the cnc configuration setting view model.
        /// </param>
        /// <param name="advancedExportSettingsFiltersVms">
        /// Represents the filter advanced export settings view model.
        /// </param>
        /// <param name="advancedExportSettingsVisibilitySettings">
        /// Represents the cnc advanced export settings visibility.
        /// </param>
        public AdvancedConfigTreeWindowVM(TreeConfigMainWindow mainView, AdvancedConfigVM sas, AdvancedExportSettingsFiltersVms advancedExportSettingsFiltersVms, AdvancedExportSettingsVisibility advancedExportSettingsVisibilitySettings)
        {
            // The main view must be set before InitHandlers, RemoveHandlers and the add/remove
            // callbacks are used, since they all reach through it to the list box and the tab
            // control.
            _mainView = mainView;

            _sas = sas;
            // From now on, every property change on the settings re-runs the tab image refresh
            // over all nodes built by InitTabs.
            _sas.PropertyChanged += SettingsChangeed;

            // Both values are stored before InitTabs because it reads the visibility flags and
            // loads these filter view models. InitTabs dereferences the visibility settings
            // without a null check, so this argument must not be null.
            _advancedExportSettingsFiltersVms = advancedExportSettingsFiltersVms;
            _advancedExportSettingsVisibilitySettings = advancedExportSettingsVisibilitySettings;

            // InitTabs is called only from here, so the set of nodes is fixed once the view model
            // is constructed.
            InitTabs();
        }

        /// <summary>
        /// Subscribes the selection handler on the main view's list box. Pair each call with one
        /// RemoveHandlers call: calling this twice subscribes the handler twice, and it then runs
        /// twice per selection change.
        /// </summary>
        public void InitHandlers()
        {
            _mainView.listBox.SelectionChanged += Node_SelectionChanged;
        }

        /// <summary>
        /// Removes one subscription added by InitHandlers; when none is present the removal has no
        /// effect.
        /// </summary>
        public void RemoveHandlers()
        {
            _mainView.listBox.SelectionChanged -= Node_SelectionChanged;
        }

        /// <summary>
        /// Represents the tree images base path.
        /// </summary>
        private string TreeImagesBasePath
        {
            get
            {
                // Pack URI prefix for the tree image folder in this assembly. Each node appends a
                // file name such as ElementIdTree.png to build its ImageResourceName.
                return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tree\\";
            }
        }

        /// <summary>
        /// Represents the config tabs initialization method.
        /// </summary>
        private void InitTabs()
        {
            //// Element Id/Name Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.ElementIdNameConfigTabVisible)
            {
                // Every section follows the same pattern: tab providers bound to part of the
                // settings, a localized header, an observable collection of the tabs, and a node
                // carrying a tag string, an image and the same settings as Data. Nodes appear in
                // the tree in the order these blocks run, and every tab here hides its outer image
                // and has no group box name.
                ElementNamingConfigTab elementIdNameConfigTabProvider = new ElementNamingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.ElementIdNameSettings
                };

                // GetString receives the resource key and the English caption as its second
                // argument.
                string header = Ac.Mui.Localization.GetString("globalCaptionElementIdNameConfig", "Element Identification");

                var elementIdNamingConfigTraeeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    elementIdNameConfigTabProvider
                };

                // The third argument is the node tag. Node_SelectionChanged compares tags as
                // strings, and only the siding nailing tag gets special handling.
                var elementIdNamingConfigNode = new TreeViewNodeProvider(header, elementIdNamingConfigTraeeViewModel, "ElementIdNameConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "ElementIdTree.png",
                    Data = _sas.ElementIdNameSettings
                };

                this.TreeNodes.Add(elementIdNamingConfigNode);
            }

            //// MainFrame Nailing Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.MainFrameTabVisible)
            {
                // Saved rules are copied into the three filters of the rotated plates view model:
                // entry 0 goes to Filter1, entry 1 to Filter2 and entry 2 to Filter3. When Filters
                // is null, the null-conditional index passes null for each of them.
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesNailingFilteringVm.Filter1, _sas.MainFrameConfig.Filters.RotatedPlatesNailingFilterRules.Filters?[0]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesNailingFilteringVm.Filter2, _sas.MainFrameConfig.Filters.RotatedPlatesNailingFilterRules.Filters?[1]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesNailingFilteringVm.Filter3, _sas.MainFrameConfig.Filters.RotatedPlatesNailingFilterRules.Filters?[2]);

                // The loaded view model is attached to the settings, so the settings and the
                // filters container point at the same view model object.
                _sas.MainFrameConfig.Filters.RotatedPlatesNailingFiltersVm = _advancedExportSettingsFiltersVms.RotatedPlatesNailingFilteringVm;


                // The rotated plates studs filters are loaded the same way, again mapping entries
                // 0 to 2 onto Filter1 to Filter3.
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesStudsNailingFilteringVm.Filter1, _sas.MainFrameConfig.Filters.RotatedPlatesStudsNailingFilterRules.Filters?[0]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesStudsNailingFilteringVm.Filter2, _sas.MainFrameConfig.Filters.RotatedPlatesStudsNailingFilterRules.Filters?[1]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.RotatedPlatesStudsNailingFilteringVm.Filter3, _sas.MainFrameConfig.Filters.RotatedPlatesStudsNailingFilterRules.Filters?[2]);

                _sas.MainFrameConfig.Filters.RotatedPlatesStudsNailingFiltersVm = _advancedExportSettingsFiltersVms.RotatedPlatesStudsNailingFilteringVm;


                // The rotated plates tab and the pads tab both take MainFrameConfig as Data. They
                // therefore sit under a single Main Frame node and edit the same object.
                RotatedPlatesNailingConfigTab rotatedPlatesNailingConfigTabProvider = new RotatedPlatesNailingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.MainFrameConfig
                };

                PadsNailingConfigTab padsNailingConfigTabProvider = new PadsNailingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.MainFrameConfig
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionMainFrame", "Main Frame");

                var rotatedPlatesNailingConfigTraeeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    rotatedPlatesNailingConfigTabProvider,
                    padsNailingConfigTabProvider
                };

                var rotatedPlatesNailingConfigNode = new TreeViewNodeProvider(header, rotatedPlatesNailingConfigTraeeViewModel, "MainFrameConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "ElementIdTree.png",
                    Data = _sas.MainFrameConfig
                };

                this.TreeNodes.Add(rotatedPlatesNailingConfigNode);
            }

            //// Membrane Nailing Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.MembraneNailingConfigTabVisible)
            {
                MembraneNailingConfigTab membraneNailingConfigTabProvider = new MembraneNailingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.MembraneNailingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionMembraneNailingConfig", "Membrane Nailing");

                var membraneNailingConfigrditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    membraneNailingConfigTabProvider
                };

                var membraneNailingConfigNode = new TreeViewNodeProvider(header, membraneNailingConfigrditionalTreeViewModel, "MembraneNailingConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "MembraneNailingTree.png",
                    Data = _sas.MembraneNailingSettings
                };

                this.TreeNodes.Add(membraneNailingConfigNode);
            }

            //// Interior Sheating Nailing Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.InteriorSheatingNailingTabVisible)
            {
                // List.Find returns the first config item whose offset type is
                // NailersFilteringRules, or null when none matches. Only that first item receives
                // the interior nailers filter view model.
                SheatingNailingConfigItem currentBestConfigItem = _sas.SheatingInteriorNailingSettings.ConfigItems.Find(x => x.NailingOffsetType == EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing.NailingLineOffsetType.NailersFilteringRules);

                if (currentBestConfigItem != null)
                {
                    currentBestConfigItem.NailersFilteringVM = _advancedExportSettingsFiltersVms.InteriorSheatingNailersFilteringVm;
                }

                // PartsFilterRules is also null-checked here, so a missing rule set or a missing
                // Filters list passes null to all three filters.
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.InteriorSheatingFilteringVm.Filter1, _sas.SheatingInteriorNailingSettings.PartsFilterRules?.Filters?[0]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.InteriorSheatingFilteringVm.Filter2, _sas.SheatingInteriorNailingSettings.PartsFilterRules?.Filters?[1]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.InteriorSheatingFilteringVm.Filter3, _sas.SheatingInteriorNailingSettings.PartsFilterRules?.Filters?[2]);

                _sas.SheatingInteriorNailingSettings.PartsFilteringVM = _advancedExportSettingsFiltersVms.InteriorSheatingFilteringVm;


                InteriorSheatingNailingTab interiorSheatingNailingTabProvider = new InteriorSheatingNailingTab(
                    "globalCaptionInteriorSheathingNailingStampling", 
                    "Interior Sheating Nailing/Stampling", 
                    "globalCaptionInteriorSheathingNailingStampling", 
                    "Interior Sheating Nailing/Stampling")
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.SheatingInteriorNailingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionInteriorSheathingNailingStampling", "Interior Sheating Nailing/Stampling");

                var sheatingInteriorNailingConfigraditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    interiorSheatingNailingTabProvider
                };

                // The interior and exterior nodes share the SheathingLayoutTree.png image and are
                // told apart by their tags.
                var sheatingInteriorNailingConfigNode = new TreeViewNodeProvider(header, sheatingInteriorNailingConfigraditionalTreeViewModel, "InteriorSheatingNailing")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "SheathingLayoutTree.png",
                    Data = _sas.SheatingInteriorNailingSettings
                };

                this.TreeNodes.Add(sheatingInteriorNailingConfigNode);
            }

            //// Exterior Sheating Nailing Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.ExteriorSheatingNailingTabVisible)
            {
                // Mirrors the interior block, using the exterior settings and the exterior view
                // models. The same first-match rule from Find applies.
                SheatingNailingConfigItem currentBestConfigItem = _sas.SheatingExteriorNailingSettings.ConfigItems.Find(x => x.NailingOffsetType == EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing.NailingLineOffsetType.NailersFilteringRules);

                if (currentBestConfigItem != null)
                {
                    currentBestConfigItem.NailersFilteringVM = _advancedExportSettingsFiltersVms.ExteriorSheatingNailersFilteringVm;
                }

                // As for the interior settings, the three exterior parts filters are loaded from
                // entries 0 to 2 and the view model is then attached to the exterior settings.
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.ExteriorSheatingFilteringVm.Filter1, _sas.SheatingExteriorNailingSettings.PartsFilterRules?.Filters?[0]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.ExteriorSheatingFilteringVm.Filter2, _sas.SheatingExteriorNailingSettings.PartsFilterRules?.Filters?[1]);
                EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                    .SetValuesByConfig(_advancedExportSettingsFiltersVms.ExteriorSheatingFilteringVm.Filter3, _sas.SheatingExteriorNailingSettings.PartsFilterRules?.Filters?[2]);

                _sas.SheatingExteriorNailingSettings.PartsFilteringVM = _advancedExportSettingsFiltersVms.ExteriorSheatingFilteringVm;


                ExteriorSheatingNailingTab exteriorSheatingNailingTabProvider = new ExteriorSheatingNailingTab(
                    "globalCaptionExteriorSheathingNailingStampling", 
                    "Exterior Sheating Nailing/Stampling", 
                    "globalCaptionExteriorSheathingNailingStampling", 
                    "Exterior Sheating Nailing/Stampling")
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.SheatingExteriorNailingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionExteriorSheathingNailingStampling", "Exterior Sheating Nailing/Stampling");

                var sheatingExteriorNailingConfigraditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    exteriorSheatingNailingTabProvider
                };

                var sheatingExteriorNailingConfigNode = new TreeViewNodeProvider(header, sheatingExteriorNailingConfigraditionalTreeViewModel, "ExteriorSheatingNailing")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "SheathingLayoutTree.png",
                    Data = _sas.SheatingExteriorNailingSettings
                };

                this.TreeNodes.Add(sheatingExteriorNailingConfigNode);
            }

            //// Sheeting Trimming Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.SheetingTrimmingConfigTabVisible)
            {
                // The sheeting trimming, position marking and siding trimming sections each build
                // a single tab and load no filters.
                SheetingTrimmingConfigTab sheetingTrimmingConfigTabProvider = new SheetingTrimmingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.SheetingTrimmingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionSheetingTrimmingConfig", "Sheathing Trimming");

                var sheetingTrimmingConfigrditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    sheetingTrimmingConfigTabProvider
                };

                var sheetingTrimmingNailingConfigNode = new TreeViewNodeProvider(header, sheetingTrimmingConfigrditionalTreeViewModel, "SheetingTrimmingConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "OpeningTrimmingTree.png",
                    Data = _sas.SheetingTrimmingSettings
                };

                this.TreeNodes.Add(sheetingTrimmingNailingConfigNode);
            }

            //// Nailers Marking Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.NailersMarkingConfigTabProviderVisible)
            {
                NailersMarkingConfigTabProvider nailersMarkingConfigTabProvider = new NailersMarkingConfigTabProvider
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.NailersMarkingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionNailersMarkingConfig", "Position Marking");

                var nailersMarkingConfigConfigrditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    nailersMarkingConfigTabProvider
                };

                var nailersMarkingNailingConfigNode = new TreeViewNodeProvider(header, nailersMarkingConfigConfigrditionalTreeViewModel, "NailersMarkingConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "NailersMarkingTree.png",
                    Data = _sas.NailersMarkingSettings
                };

                this.TreeNodes.Add(nailersMarkingNailingConfigNode);
            }

            //// Siding Trimming Configuration Tabs
            if (_advancedExportSettingsVisibilitySettings.SidingTrimmingConfigTabVisible)
            {
                SidingTrimmingConfigTab sidingTrimmingConfigTabProvider = new SidingTrimmingConfigTab
                {
                    TabOutterImageVisible = false,
                    GroupBoxDisplayName = null,
                    Data = _sas.SidingTrimmingSettings
                };

                string header = Ac.Mui.Localization.GetString("globalCaptionSidingTrimmingConfig", "Siding Trimming");

                var sidingTrimmingConfigrditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>
                {
                    sidingTrimmingConfigTabProvider
                };

                var sidingTrimmingConfigNode = new TreeViewNodeProvider(header, sidingTrimmingConfigrditionalTreeViewModel, "SidingTrimmingConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "SidingTrimmingTree.png",
                    Data = _sas.SidingTrimmingSettings
                };

                this.TreeNodes.Add(sidingTrimmingConfigNode);
            }

            //// Siding Nailing Configuration Tabs
            if (_advancedExportSettingsFiltersVms.AvailableStructuralFramingFilters != null && _advancedExportSettingsVisibilitySettings.SidingNailingConfigTabVisible)
            {
                // This section is built only when structural framing filters are available,
                // because every siding tab builds its filter view models from them.
                List<SidingNailingConfigTab> sidingNailingConfigTabProviders = new List<SidingNailingConfigTab>();

                // When the list is reported null or empty, it is replaced by a list holding one
                // new default config, so the node always starts with at least one tab.
                // RemoveSidingNailingConfigTab keeps this minimum of one.
                if (CollectionUtils.IsNullOrEmptyIList(_sas.SidingNailingSettings))
                {
                    _sas.SidingNailingSettings = new List<SidingNailingConfig> { SidingNailingConfig.InitNew() };
                }

                // One tab is built per saved config, in list order.
                foreach (SidingNailingConfig sidingNailingConfig in _sas.SidingNailingSettings)
                {
                    SidingNailingConfigTab sidingNailingConfigTab = ConstructSidingNailingConfigTabProvider(sidingNailingConfig);

                    sidingNailingConfigTabProviders.Add(sidingNailingConfigTab);
                }

                string header = Ac.Mui.Localization.GetString("globalCaptionSidingNailingConfig", "Siding Nailing");

                // Unlike the other sections, this collection is filled from a list, because the
                // number of tabs follows the number of saved configs.
                var sidingNailingConfigrditionalTreeViewModel = new ObservableCollectionEx<ITreeViewTabProvider>(sidingNailingConfigTabProviders);

                var sidingNailingConfigNode = new TreeViewNodeProvider(header, sidingNailingConfigrditionalTreeViewModel, "SidingNailingConfig")
                {
                    VisibilitySettings = _advancedExportSettingsVisibilitySettings,
                    ImageResourceName = TreeImagesBasePath + "SidingNailingTree.png"
                };
                // Data is assigned after the initializer because a variable cannot be referenced
                // inside its own object initializer. It points to the node itself rather than to a
                // settings object.
                sidingNailingConfigNode.Data = sidingNailingConfigNode;

                // The siding nailing node is added last, after every other section.
                this.TreeNodes.Add(sidingNailingConfigNode);
            }

            //// Refresh the content images if needed
            SettingsChangeed(null, null);
        }

        /// <summary>
        /// Builds a siding nailing tab for one config and wires two filtering-by-3 view models into
        /// that config, calling ConstructFilteringBy3ViewModel separately for each. It runs both
        /// while the tree is built and whenever a tab is added.
        /// </summary>
        private SidingNailingConfigTab ConstructSidingNailingConfigTabProvider(SidingNailingConfig sidingNailingConfig)
        {
            // First view model: the parts filter, loaded from FilterRules entries 0 to 2 and
            // stored on FilteringVM.
            var filteringBy3ViewModel = this._advancedExportSettingsFiltersVms.ConstructFilteringBy3ViewModel(this._advancedExportSettingsFiltersVms.AvailableStructuralFramingFilters);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel.Filter1, sidingNailingConfig.FilterRules?.Filters?[0]);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel.Filter2, sidingNailingConfig.FilterRules?.Filters?[1]);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel.Filter3, sidingNailingConfig.FilterRules?.Filters?[2]);
            sidingNailingConfig.FilteringVM = filteringBy3ViewModel;

            // Second view model: the siding filter, loaded from SidingFilterRules and stored on
            // SidingFilteringVM. Null rules or a null Filters list load null into all three
            // filters.
            var filteringBy3ViewModel2 = this._advancedExportSettingsFiltersVms.ConstructFilteringBy3ViewModel(this._advancedExportSettingsFiltersVms.AvailableStructuralFramingFilters);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel2.Filter1, sidingNailingConfig.SidingFilterRules?.Filters?[0]);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel2.Filter2, sidingNailingConfig.SidingFilterRules?.Filters?[1]);
            EvmeVik.CommonControls.Filtering.Implementations.Persistance.PersitedFilterWithBooleanOperationManager<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>
                .SetValuesByConfig(filteringBy3ViewModel2.Filter3, sidingNailingConfig.SidingFilterRules?.Filters?[2]);
            sidingNailingConfig.SidingFilteringVM = filteringBy3ViewModel2;

            // The tab gets weak callbacks to AddSidingNailingConfigTab and
            // RemoveSidingNailingConfigTab. Those callbacks read the config from the Data of the
            // tab they receive, which is the config set here.
            var sidingNailingConfigTab = new SidingNailingConfigTab(new WeakAction<TreeViewTabProviderWithAddRemove>(AddSidingNailingConfigTab, false), new WeakAction<TreeViewTabProviderWithAddRemove>(RemoveSidingNailingConfigTab, false))
            {
                TabOutterImageVisible = false,
                GroupBoxDisplayName = null,
                Data = sidingNailingConfig
            };

            return sidingNailingConfigTab;
        }

        /// <summary>
        /// Refreshes the tab images of all tree nodes when the settings change.
        /// </summary>
        /// <param name="sender">
        /// Represents the object the notifies the settings changeed.
        /// </param>
        /// <param name="e">
        /// Represents the property changed event data.
        /// </param>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            // Both argument values are ignored, which lets InitTabs call this with nulls once all
            // nodes exist.
            try
            {
                // The foreach casts each node to TreeViewNodeProvider and throws if TreeNodes
                // holds another type. The outer catch then ends the whole refresh silently.
                foreach (TreeViewNodeProvider advancedConfigviewModel in this.TreeNodes)
                {
                    foreach (ITreeViewTabProvider item in advancedConfigviewModel.TabsProvider)
                    {
                        try
                        {
                            // Reflection calls a public method named RefreshTabImages with the
                            // settings as its only argument. A provider without that method makes
                            // GetMethod return null and Invoke throw. The inner catch skips only
                            // that tab, so the remaining tabs still refresh.
                            item.GetType().GetMethod("RefreshTabImages").Invoke(item, new object[] { this.SAS });
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void Node_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a bubbling routed event, so selections in nested selectors,
                // such as a ComboBox inside the list, also arrive here. Only events whose source
                // is a ListBox are handled.
                if (e.Source is ListBox)
                {
                    // The selection is read from the list box rather than from the event
                    // arguments. An item that is not a TreeViewNodeProvider leaves the tab control
                    // unchanged.
                    if (_mainView.listBox.SelectedItem is TreeViewNodeProvider nodeTag)
                    {
                        if (nodeTag.TAG == "SidingNailingConfig")
                        {
                            // The handler is created on first use and then reused for later
                            // selections of the siding node.
                            if (this._sidingNailingTabsDropHandler == null)
                            {
                                this._sidingNailingTabsDropHandler = new AdvancedConfigTabsDragDrip(this);
                            }

                            // The siding node gets the tab control style with add and delete
                            // buttons. If the resource key is not found, FindResource throws and
                            // the catch swallows it, leaving drag and drop unset.
                            _mainView.tc.Style = _mainView.FindResource("TabControlWithAddDeleteButtonsStyle") as Style;
                            _mainView.tc.SetDragDropGongSolutions(this._sidingNailingTabsDropHandler);
                        }
                        else
                        {
                            // Any other node clears the style back to the default and removes drag
                            // and drop, so the add/delete buttons show only for siding nailing.
                            _mainView.tc.Style = null;
                            _mainView.tc.RemoveDragDrop();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a copy of the config of the given tab; once there are ten configs the call does
        /// nothing. For example, with three configs, adding from the second tab appends a copy of
        /// config two as a fourth tab and selects it.
        /// </summary>
        public void AddSidingNailingConfigTab(TreeViewTabProviderWithAddRemove rule)
        {
            try
            {
                if (this._sas.SidingNailingSettings.Count < 10)
                {
                    // When the tab's Data is not a SidingNailingConfig, the as cast yields null.
                    var newItem = rule.Data as SidingNailingConfig;
                    var newSidingNailingConfig = ObjectCopier.CloneXML(newItem);

                    // If the clone is null, no config and no tab are added.
                    if (newSidingNailingConfig != null)
                    {
                        this._sas.SidingNailingSettings.Add(newSidingNailingConfig);

                        // The copy gets its own filter view models, loaded from the rules it
                        // carries, so it shares no filter state with the tab it was copied from.
                        var newProvider = ConstructSidingNailingConfigTabProvider(newSidingNailingConfig);

                        (this.MainView.NodeData as TreeViewNodeProvider).TabsProvider.Add(newProvider);
                        // The tab control is pointed at the collection of the main view's NodeData
                        // before the new tab is selected.
                        this.MainView.tc.ItemsSource = (this.MainView.NodeData as TreeViewNodeProvider).TabsProvider;
                        this.MainView.tc.SelectedItem = newProvider;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the given tab and its config only while more than one config exists. This keeps
        /// the minimum of one config that InitTabs sets up.
        /// </summary>
        public void RemoveSidingNailingConfigTab(TreeViewTabProviderWithAddRemove rule)
        {
            try
            {
                if (this._sas.SidingNailingSettings.Count > 1)
                {
                    this._sas.SidingNailingSettings.Remove(rule.Data as SidingNailingConfig);

                    // The index is read before removal so that a neighbouring tab can be selected
                    // afterwards.
                    var index = (this.MainView.NodeData as TreeViewNodeProvider).TabsProvider.IndexOf(rule);
                    (this.MainView.NodeData as TreeViewNodeProvider).TabsProvider.Remove(rule);

                    this.MainView.tc.ItemsSource = (this.MainView.NodeData as TreeViewNodeProvider).TabsProvider;
                    // Selects the tab before the removed one: removing index 2 selects index 1,
                    // while removing index 0 selects the tab that moved into index 0. If the tab
                    // was not found, IndexOf gives -1, which passes through unchanged and leaves
                    // no tab selected.
                    this.MainView.tc.SelectedIndex = index > 0 ? index - 1 : index;
                }
            }
            catch
            {
            }
        }
    }
}
