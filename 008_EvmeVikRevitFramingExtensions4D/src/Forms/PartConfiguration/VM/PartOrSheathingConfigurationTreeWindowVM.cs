/*
 * Builds the navigation tree for a part or sheathing configuration window and keeps each tab's
 * images in step with the settings. The constructor takes a settings object, or keeps a default T,
 * subscribes to its PropertyChanged when it has one, and calls InitTabs. InitTabs picks the part
 * or sheathing layout from the object's runtime type, and picks visibility from the global host
 * type and OPEN_ALL_TREE. Each node gets a localized caption, a list of tab providers, a tree
 * image path and the settings group it edits as Data, and its tabs get that group or its inner and
 * outer parts. SettingsChangeed walks every tab and calls RefreshTabImages by reflection, once
 * after the tree is built and again on each property change.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ac.Mui;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Connections;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.NotchedLConnection;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared;
using EvmeVik.Repository.Configuration.XML;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.SplitExtentions;
using EvmeVik.Utilities.ErrorLogUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// Generic over the settings type T. The class and new() constraints let the field initializer
    /// create a default T. InitTabs builds nodes only when the runtime object is a
    /// PartConfigurationVM or a SheathingConfigurationVM, so any other T produces an empty tree.
    /// TreeNodes, which every builder method appends to, comes through the TreeWindowVM base.
    /// </summary>
    public class PartOrSheathingConfigurationTreeWindowVM<T> : TreeWindowVM
    where T : class, IXmlConfiguration, IXmlConfigurationWithPersistance<T>,  new()
    {

        private WPF_DOC_HACk _RDOC;

        public WPF_DOC_HACk RDOC
        {
            get { return _RDOC; }
            set
            {
                _RDOC = value;
            }
        }

        /// <summary>
        /// SAS is the object SettingsChangeed passes to each RefreshTabImages call. Assigning it
        /// later changes only that argument. The nodes and tabs built in the constructor keep the
        /// Data objects taken from the object present at construction, and the PropertyChanged
        /// handler stays attached to that object.
        /// </summary>
        public T SAS { get { return _sas; } set { _sas = value; } }

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so a default T
        /// exists in every case but is kept only when the constructor receives null.
        /// </summary>
        private T _sas = new T();
        /// <summary>
        /// Passing null keeps the default T. The event hook is attached before InitTabs runs, and
        /// InitTabs ends with a direct SettingsChangeed call, so tab images are refreshed once at
        /// construction even for settings that never raise PropertyChanged.
        /// </summary>
        public PartOrSheathingConfigurationTreeWindowVM(T sas = null)
        {
            _sas = sas ?? _sas;
            // Only settings that implement INotifyPropertyChanged are watched. For any other T,
            // tab images are refreshed just once, at the end of InitTabs.
            if (_sas is INotifyPropertyChanged notifyingSettings)
                notifyingSettings.PropertyChanged += SettingsChangeed;
            InitTabs();
        }

        /// <summary>
        /// Base pack URI for tree node images in the part layout, under NonSheathingParts, worked
        /// out each time it is read. WallFrame gives ImagesM when the steel tool is active and
        /// Images otherwise. For example, a floor host with the steel tool off gives the
        /// ImagesFloorWood\Tree\ folder, and callers append a file name such as OpeningTree.png.
        /// </summary>
        private string TreeImagesBasePathPartConf
        {
            get
            {
                switch (GLOBAL_STATE.FRAME_HOST_TYPE)
                {
                    case FrameHostType.WallFrame:
                        if (GLOBAL_STATE.IsSteelTool())
                            return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesM\\Tree\\";
                        return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tree\\";
                    // Every host type other than WallFrame lands here, not only floors, and gets
                    // the floor image folders.
                    default:
                        if (GLOBAL_STATE.IsSteelTool())
                            return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorMetal\\Tree\\";
                        return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorWood\\Tree\\";
                }

            }
        }
        /// <summary>
        /// Same choice as TreeImagesBasePathPartConf, but the folders sit directly under Resources
        /// instead of NonSheathingParts. Only InitTabsSheathingConfiguration reads it. For example,
        /// a wall host with the steel tool on gives Resources\ImagesM\Tree\.
        /// </summary>
        private string TreeImagesBasePathSheathingConf
        {
            get
            {

                switch (GLOBAL_STATE.FRAME_HOST_TYPE)
                {
                    case FrameHostType.WallFrame:
                        if (GLOBAL_STATE.IsSteelTool())
                            return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesM\\Tree\\";
                        return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tree\\";
                    default:
                        if (GLOBAL_STATE.IsSteelTool())
                            return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorMetal\\Tree\\";
                        return "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorWood\\Tree\\";
                }

            }
        }
        /// <summary>
        /// Initilization of Tree View items called in the ctor
        /// </summary>
        private void InitTabs()
        {
            //in sheating wizard all need to be visible by default
            bool isVisibleTreeOrTab = true;
            // Any exception while building nodes is logged and swallowed, so the constructor still
            // completes. Nodes added before the failure stay in TreeNodes, and the closing
            // SettingsChangeed call is skipped, so no initial image refresh happens.
            try
            {
                // The flag turns false only when the host is not a wall frame and OPEN_ALL_TREE is
                // false. For example, a wall frame shows the connection nodes whatever the setting
                // is, while a floor frame shows them only when OPEN_ALL_TREE is true. The builders
                // apply it to the L, V and T nodes and to the start-end tabs.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame &&
                    GLOBAL_SETTINGS.OPEN_ALL_TREE == false)
                    isVisibleTreeOrTab = false;
                // The two type tests are independent, and an object that matches neither leaves
                // the tree empty.
                if (_sas is PartConfigurationVM partConfigurationVm)
                    InitTabsPartConfiguration(partConfigurationVm, isVisibleTreeOrTab);

                if (_sas is SheathingConfigurationVM sheatingConfigurationVm)
                    InitTabsSheathingConfiguration(sheatingConfigurationVm, isVisibleTreeOrTab);


                // Must run after every node exists so that the first image refresh reaches all
                // tabs. Passing null sender and arguments is harmless because SettingsChangeed
                // reads neither.
                SettingsChangeed(null, null);
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }



        /// <summary>
        /// Builds the part layout by appending ten nodes in this order: dimensions, layout,
        /// division profile, mark, opening, L, V, F and T connection, then CNC nailing. Each node's
        /// Data is a settings group, and its tabs get that group or its corner and end parts. Apart
        /// from the split settings and CNC tabs, every tab is a
        /// GenericMouseMoveChangeImageTabProviderBase set up with a name, a localized caption, an
        /// image folder URI and a further name.
        /// </summary>
        private void InitTabsPartConfiguration(PartConfigurationVM sas, bool isVisibleTreeOrTab)
        {
                // Display attributes are set once on the whole part settings object before any tab
                // is bound. The sheathing layout instead calls this on each settings group.
                sas.InitDisplayAttributes();
                //Sheating Layout Tab
                GenericMouseMoveChangeImageTabProviderBase sheatingLayoutTab1Provider =
                    new GenericMouseMoveChangeImageTabProviderBase("SheathingDimensionsTree_Tab1", Localization.GetString("globalCaptionPartDimensions"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheatingDimensions\\",
                    "SheathingDimensionsTree_Tab1");
                // The dimension node and its single tab share SheatingDimensionSettings.
                sheatingLayoutTab1Provider.Data = sas.SheatingDimensionSettings;

                //Sheating Layout
                string sheatingLayoutCaption = Localization.GetString("globalCaptionPartDimensions");
                ObservableCollectionEx<ITreeViewTabProvider> sheatingLayoutProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { sheatingLayoutTab1Provider };
                var sheatingLayoutNode = new TreeViewNodeProvider(sheatingLayoutCaption, sheatingLayoutProviders, "SheatingDimensions");
                sheatingLayoutNode.ImageResourceName = TreeImagesBasePathPartConf + "SheathingDimensionsTree.png";
                sheatingLayoutNode.Data = sas.SheatingDimensionSettings;
                TreeNodes.Add(sheatingLayoutNode);

                //Sheating Layout Tab
                GenericMouseMoveChangeImageTabProviderBase partLayoutTabProvider =
                    new GenericMouseMoveChangeImageTabProviderBase("SheathingLayoutTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionPartLayout"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheathingLayout\\",
                    "Sheathing_LayoutTree_Tab1");
                partLayoutTabProvider.Data = sas.SheatingLayoutSettings;
                //
                //split setting 
                //
                SplitSettingsTabProvider __splitSheetingSettings = new SplitSettingsTabProvider();
                // SplitS is created on demand so that the split tab has an object to bind to. The
                // new instance is stored in sas.SplitSettings, so later readers of the settings
                // see it as well.
                if (sas.SplitSettings.SplitS == null)
                {
                    sas.SplitSettings.SplitS = new SplitSettings();
                }
                __splitSheetingSettings.Data = sas.SplitSettings;

                //Sheating Layout
                string partLayoutCaption = Localization.GetString("globalCaptionPartLayout");
                // The layout node carries two tabs: the generic layout tab first, then the split
                // settings tab.
                ObservableCollectionEx<ITreeViewTabProvider> partLayoutProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { partLayoutTabProvider, __splitSheetingSettings };
                var partLayoutNode = new TreeViewNodeProvider(partLayoutCaption, partLayoutProviders, "SheathingLayout");
                partLayoutNode.ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
                partLayoutNode.Data = sas.SheatingLayoutSettings;
                TreeNodes.Add(partLayoutNode);

                //Division Profile Tab
                GenericMouseMoveChangeImageTabProviderBase divisionProfileTabProvider =
                    new GenericMouseMoveChangeImageTabProviderBase("DivisionProfileSingleLayerTab", FramingLocalizationUtils.GetString("globalCaptionPartLayout"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheathingLayout\\",
                    "Sheathing_LayoutTree_Tab1");
                // Binds to the same SheatingLayoutSettings object as the layout node, so the
                // layout and division profile nodes edit one shared settings object.
                divisionProfileTabProvider.Data = sas.SheatingLayoutSettings;
                //Part Division Profile
                string divisionProfileCaption = Localization.GetString("globalCaptionDivisionProfile");
                ObservableCollectionEx<ITreeViewTabProvider> divisionProfileProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { divisionProfileTabProvider };
                var divisionProfileNode = new TreeViewNodeProvider(divisionProfileCaption, divisionProfileProviders, "DivisionProfile");
                divisionProfileNode.ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
                divisionProfileNode.Data = sas.SheatingLayoutSettings;
                TreeNodes.Add(divisionProfileNode);


                //Sheating Mark Tab
                GenericMouseMoveChangeImageTabProviderBase partSheatingMarkTab1Provider =
                    new GenericMouseMoveChangeImageTabProviderBase("SheatingMarkTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionSheathingMark"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\Mark\\",
                    "Sheathing_MarkTree_Tab1");
                partSheatingMarkTab1Provider.Data = sas.SheatingMarkSettings;

                //Sheating Mark
                string sheatingMarkCaption = Localization.GetString("globalCaptionSheathingMark");
                ObservableCollectionEx<ITreeViewTabProvider> markProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { partSheatingMarkTab1Provider };
                var sheatingMarkNode = new TreeViewNodeProvider(sheatingMarkCaption, markProviders, "SheathingMark");
                sheatingMarkNode.ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
                sheatingMarkNode.Data = sas.SheatingMarkSettings;
                TreeNodes.Add(sheatingMarkNode);


                //
                //Additional Opening
                GenericMouseMoveChangeImageTabProviderBase additionalOpeningOffsetTabProvider =
                    new GenericMouseMoveChangeImageTabProviderBase("AdditionalOpeningOffsetTabTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionOpening"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\Opening\\",
                    "Sheathing_OpeningTree_Tab1");
                // In the part layout the whole AdditionalOpeningOffsets group goes to a single
                // tab. The sheathing layout splits it into inner and outer tabs.
                additionalOpeningOffsetTabProvider.Data = sas.AdditionalOpeningOffsets;

                //Additional Opening
                string additionalOpeningOffsetCaption = Localization.GetString("globalCaptionOpening");
                ObservableCollectionEx<ITreeViewTabProvider> additionalOpeningOffsetProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { additionalOpeningOffsetTabProvider };
                var additionalOpeningOffsetNode = new TreeViewNodeProvider(additionalOpeningOffsetCaption, additionalOpeningOffsetProviders, "Opening");
                additionalOpeningOffsetNode.ImageResourceName = TreeImagesBasePathPartConf + "OpeningTree.png";
                additionalOpeningOffsetNode.Data = sas.AdditionalOpeningOffsets;
                TreeNodes.Add(additionalOpeningOffsetNode);


                /*****************************************************************/
                //
                //          L CONNECTION
                //
                //
                //L Connection Provides Tabs
                //Outer Corner Inside Sheating Tab
                GenericMouseMoveChangeImageTabProviderBase lOutterCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionOuterCorner"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\L\\Outer-Corner-Inner-Sheating\\",
                    "LConnectionTree_Tab1");
                // Here the L connection settings are split only into an outer corner and an inner
                // corner, with one tab each. The sheathing layout further splits each corner by
                // inner and outer sheathing.
                lOutterCornerInner.Data = sas.LConnectionSettings.OuterCorner;

                //inner Corner Inside Sheating Tab
                GenericMouseMoveChangeImageTabProviderBase lInnerCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionInnerInnerCorner"),
                "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\L\\Inner-Corner-Inner-Sheating\\",
                 "LConnectionTree_Tab2");
                lInnerCornerInner.Data = sas.LConnectionSettings.InnerCorner;

                //Tree representing L Connection
                string lConnectionCaption = Localization.GetString("globalCaptionLConnection");
                // The inner corner tab is listed before the outer corner tab, even though the
                // outer one is created first.
                ObservableCollectionEx<ITreeViewTabProvider> lConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                lInnerCornerInner, lOutterCornerInner
            };
                var lConnectionNode = new TreeViewNodeProvider(lConnectionCaption, lConnectionProviders, "LOutterCornerInner");
                lConnectionNode.ImageResourceName = TreeImagesBasePathPartConf + "LConnectionTree.png";
                lConnectionNode.Data = sas.LConnectionSettings;
                // Hidden for non-wall hosts unless OPEN_ALL_TREE is set, as decided in InitTabs.
                lConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(lConnectionNode);

                /*
                 *
                 *          V CONNECTION
                 * 
                 */

                //V Connection Provides Tabs
                //Outer Corner Inside Sheating Tab
                GenericMouseMoveChangeImageTabProviderBase vOutterCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionOuterCorner"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\V\\Outer-Corner-Inner-Sheating\\",
                    "LConnectionTree_Tab1");
                // Same pattern as the L connection. Images come from the V folders and the data
                // from the VConnectionSettings corners.
                vOutterCornerInner.Data = sas.VConnectionSettings.OuterCorner;

                //inner Corner Inside Sheating Tab
                GenericMouseMoveChangeImageTabProviderBase vInnerCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionInnerInnerCorner"),
                "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\V\\Inner-Corner-Inner-Sheating\\",
                 "LConnectionTree_Tab2");
                vInnerCornerInner.Data = sas.VConnectionSettings.InnerCorner;


                //Tree representing V Connection
                string vConnectionCaption = Localization.GetString("globalCaptionVConnectionTree");
                ObservableCollectionEx<ITreeViewTabProvider> vConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { vInnerCornerInner, vOutterCornerInner };
                var vConnectionNode = new TreeViewNodeProvider(vConnectionCaption, vConnectionProviders, "LOutterCornerInner");
                vConnectionNode.ImageResourceName = TreeImagesBasePathPartConf + "VConnectionTree.png";
                vConnectionNode.Data = sas.VConnectionSettings;
                // Follows the same visibility rule as the L node.
                vConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(vConnectionNode);

                /*
                 *
                 *          F CONNECTION
                 * 
                 */
                //Fee End Provides Tabs
                //Start End Connection Tab
                GenericMouseMoveChangeImageTabProviderBase fStart = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionStartEndConnection"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Start-End-Connection-Inner\\",
                    "EndConnectionTree_Tab1");
                // Only this start-end tab follows isVisibleTreeOrTab. The two free-end tabs and
                // the F node get no visibility setting here, so on a floor host with OPEN_ALL_TREE
                // false only this tab is switched off.
                fStart.Data = sas.FreeEndConnectionSettings.StartEndConnectionSheatingSettings;
                fStart.IsVisible = isVisibleTreeOrTab;

                //Free End Start Tab
                GenericMouseMoveChangeImageTabProviderBase fFreeStart = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionFreeEndStart"),
                "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Free-End-Outer-Inner\\",
                 "EndConnectionTree_Tab3");
                fFreeStart.Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings;

                //Free End End Tab
                GenericMouseMoveChangeImageTabProviderBase fFreeEnd = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", Localization.GetString("globalCaptionFreeEndEnd"),
                "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Free-End-End-Outer-Inner\\",
                 "EndConnectionTree_Tab4");
                fFreeEnd.Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings;


                //Tree representing F Coonection
                string freeEndConnectionCaption = Localization.GetString("globalCaptionFreeEndConnection");
                // Tabs are listed in the order start-end, free-end start, free-end end. Each tab
                // is bound to its own sub-object of FreeEndConnectionSettings, and the node gets
                // the whole group.
                ObservableCollectionEx<ITreeViewTabProvider> freeEndConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { fStart, fFreeStart, fFreeEnd };
                var freeEndConnectionNode = new TreeViewNodeProvider(freeEndConnectionCaption, freeEndConnectionProviders, "FConnection");
                freeEndConnectionNode.ImageResourceName = TreeImagesBasePathPartConf + "EndConnectionTree.png";
                freeEndConnectionNode.Data = sas.FreeEndConnectionSettings;
                TreeNodes.Add(freeEndConnectionNode);



                /*
                 *
                 *          T CONNECTION
                 * 
                */

                //T Connection Tab
                GenericMouseMoveChangeImageTabProviderBase tSimpleConnection = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionTConnection"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\T\\",
                    "TConnectionTree_Tab1");
                // The T node has a single tab, and it is bound to the whole TConnectionSettings.
                tSimpleConnection.Data = sas.TConnectionSettings;

                string tConnectionCaption = Localization.GetString("globalCaptionTConnection");
                ObservableCollectionEx<ITreeViewTabProvider> tConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { tSimpleConnection };

                var tConnectionNode = new TreeViewNodeProvider(tConnectionCaption, tConnectionProviders, "TConnection");
                tConnectionNode.ImageResourceName = TreeImagesBasePathPartConf + "TConnectionTree.png";
                tConnectionNode.Data = sas.TConnectionSettings;
                // Uses the same visibility rule as the L and V nodes.
                tConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(tConnectionNode);

                /*
                 *
                 *          CNC NAILING
                 *
                */
                CncNailingTab __cncNailing = new CncNailingTab();
                // The CNC tab is not built from caption and folder strings, so its display name is
                // set directly. The sheathing layout does not set it.
                __cncNailing.DisplayName = Localization.GetString("globalCaptionPartCncNailing");
                __cncNailing.Data = sas.CncNailingSettings;

                
                string cncNailingCaption = Localization.GetString("globalCaptionPartCncNailing");
                ObservableCollectionEx<ITreeViewTabProvider> cncNailingProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { __cncNailing };

                var cncNailingNode = new TreeViewNodeProvider(cncNailingCaption, cncNailingProviders, "SheathingCncNailing");
                cncNailingNode.ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
                cncNailingNode.Data = sas.SheatingLayoutSettings;
                // CNC nailing follows OPEN_ALL_TREE alone, regardless of host type. For example,
                // with the flag off it is hidden on wall frames too, unlike the L, V and T nodes.
                cncNailingNode.IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE;
                TreeNodes.Add(cncNailingNode);

        }
        /// <summary>
        /// Builds the sheathing layout with the same ten node groups, in the same order, as the
        /// part layout. Most groups are split into inner and outer sheathing, with a dedicated
        /// provider class for each side. Captions and images come from the sheathing resource
        /// folders through TreeImagesBasePathSheathingConf.
        /// </summary>
        private void InitTabsSheathingConfiguration(SheathingConfigurationVM sas, bool isVisibleTreeOrTab)
        {

                //Initialization of all additional config (e.g. setting the display properties)
                sas.SheatingDimensionSettings.InitDisplayAttributes(false);

                // Display attributes are set on every group before any tab is created. The
                // dimension and L connection groups pass false, and the other groups call the
                // method without an argument.
                sas.LConnectionSettings.InitDisplayAttributes(false);

                sas.VConnectionSettings.InitDisplayAttributes();

                sas.TConnectionSettings.InitDisplayAttributes();


                sas.FreeEndConnectionSettings.InitDisplayAttributes();


                sas.SheatingLayoutSettings.InitDisplayAttributes();


                sas.SheatingMarkSettings.InitDisplayAttributes();


                sas.AdditionalOpeningOffsets.InitDisplayAttributes();

                //Sheating Dimensions Tab
                //  Sheating Dimension 
                SheatingDimensionsTabProvider sheatingDimensionsTab1Provider =
                    new SheatingDimensionsTabProvider();
                // Dimensions use one dedicated provider and are not split by side.
                sheatingDimensionsTab1Provider.Data = sas.SheatingDimensionSettings;

                //Sheating Dimension
                string sheatingDimensionsCaption = Localization.GetString("globalCaptionSheatingDimensions");
                ObservableCollectionEx<ITreeViewTabProvider> sheatingDimensionsProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { sheatingDimensionsTab1Provider };
                var sheatingDimensionsNode = new TreeViewNodeProvider(sheatingDimensionsCaption, sheatingDimensionsProviders, "SheatingDimensions");
                sheatingDimensionsNode.ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingDimensionsTree.png";
                sheatingDimensionsNode.Data = sas.SheatingDimensionSettings;
                TreeNodes.Add(sheatingDimensionsNode);

                //  Sheating Layout
                SheatingLayoutInnerTabProvider sheathingLayoutInnerTabProvider = new SheatingLayoutInnerTabProvider();
                // The layout tabs and the division profile tabs below are bound to the same
                // InnerSheathing and OuterSheathing objects, so both nodes edit the same per-side
                // settings.
                sheathingLayoutInnerTabProvider.Data = sas.SheatingLayoutSettings.InnerSheathing;
                SheatingLayoutOuterTabProvider sheathingLayoutOuterTabProvider = new SheatingLayoutOuterTabProvider();
                sheathingLayoutOuterTabProvider.Data = sas.SheatingLayoutSettings.OuterSheathing;

                // Division profile providers are created here but are added to their own node
                // after the layout node.
                DivisionProfileInnerTabProvider divisionProfileInner = new DivisionProfileInnerTabProvider();
                divisionProfileInner.Data = sas.SheatingLayoutSettings.InnerSheathing;
                DivisionProfileOuterTabProvider divisionProfileOuter = new DivisionProfileOuterTabProvider();
                divisionProfileOuter.Data = sas.SheatingLayoutSettings.OuterSheathing;



                //Sheating Layout
                string sheatingLayoutCaption = Localization.GetString("globalCaptionSheathingLayout");
                // Lists the inner sheathing tab first, then the outer one. The same order is used
                // for division profile, mark and opening.
                ObservableCollectionEx<ITreeViewTabProvider> sheatingLayoutProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                sheathingLayoutInnerTabProvider,
                sheathingLayoutOuterTabProvider
            };
                var sheatingLayoutNode = new TreeViewNodeProvider(sheatingLayoutCaption, sheatingLayoutProviders, "SheathingLayout");
                sheatingLayoutNode.ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
                sheatingLayoutNode.Data = sas.SheatingLayoutSettings;
                TreeNodes.Add(sheatingLayoutNode);

                //Division Profile
                string divisonProfileCaption = Localization.GetString("globalCaptionDivisionProfile");
                ObservableCollectionEx<ITreeViewTabProvider> divisionProfileProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                divisionProfileInner,
                divisionProfileOuter
            };
                var divisionProifleNode = new TreeViewNodeProvider(divisonProfileCaption, divisionProfileProviders, "DivisionProfile");
                divisionProifleNode.ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
                divisionProifleNode.Data = sas.SheatingLayoutSettings;
                TreeNodes.Add(divisionProifleNode);



                //  Sheating Mark

                SheatingMarkInnerTabProvider sheathingMarkInnerTabProvider = new SheatingMarkInnerTabProvider();
                // Mark settings are also split by side, with one tab for each side.
                sheathingMarkInnerTabProvider.Data = sas.SheatingMarkSettings.InnerSheathing;

                SheatingMarkOuterTabProvider sheathingMarkOuterTabProvider = new SheatingMarkOuterTabProvider();
                sheathingMarkOuterTabProvider.Data = sas.SheatingMarkSettings.OuterSheathing;

                //Sheating Mark
                string sheatingMarkCaption = Localization.GetString("globalCaptionSheathingMark");
                ObservableCollectionEx<ITreeViewTabProvider> sheatingMarkProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                sheathingMarkInnerTabProvider,
                sheathingMarkOuterTabProvider,
            };
                var sheatingMarkNode = new TreeViewNodeProvider(sheatingMarkCaption, sheatingMarkProviders, "SheathingMark");
                sheatingMarkNode.ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
                sheatingMarkNode.Data = sas.SheatingMarkSettings;
                TreeNodes.Add(sheatingMarkNode);

                //Additional Opening Offset 
                AdditionalOpeningOffsetInnerTabProvider additionalOpeningOffsetInner = new AdditionalOpeningOffsetInnerTabProvider();
                // Opening offsets are split by side in the same way as layout and mark.
                additionalOpeningOffsetInner.Data = sas.AdditionalOpeningOffsets.InnerSheathing;

                AdditionalOpeningOffsetOutterTabProvider additionalOpeningOffsetOutter = new AdditionalOpeningOffsetOutterTabProvider();
                additionalOpeningOffsetOutter.Data = sas.AdditionalOpeningOffsets.OuterSheathing;

                string openingOffsetCaption = Localization.GetString("globalCaptionOpening");
                ObservableCollectionEx<ITreeViewTabProvider> openingOffsetProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                additionalOpeningOffsetInner ,
                additionalOpeningOffsetOutter
            };
                var openignOffsetNode = new TreeViewNodeProvider(openingOffsetCaption, openingOffsetProviders, "Opening");
                openignOffsetNode.ImageResourceName = TreeImagesBasePathSheathingConf + "OpeningTree.png";
                openignOffsetNode.Data = sas.AdditionalOpeningOffsets;
                TreeNodes.Add(openignOffsetNode);
                /*****************************************************************/
                /*
                 *
                 *          L CONNECTION
                 * 
                */
                LOutterCornerInnerTabProvider __lOutterCornerInner = new LOutterCornerInnerTabProvider();
                // Four L connection tabs cover each pairing of outer or inner corner with inner or
                // outer sheathing. The list below puts both inner-sheathing tabs first.
                __lOutterCornerInner.Data = sas.LConnectionSettings.OuterCornerInnerSheatingSettings;

                LOuterCornerOuterTabProvider __lOutterCornerOuter = new LOuterCornerOuterTabProvider();
                __lOutterCornerOuter.Data = sas.LConnectionSettings.OuterCornerOuterSheatingSettings;

                LInnerCornerOuterTabProvider __lInnerCornerOuter = new LInnerCornerOuterTabProvider();
                __lInnerCornerOuter.Data = sas.LConnectionSettings.InnerCornerOuterSheatingSettings;

                LInnerCornerInnerTabProvider __lInnerCornerInner = new LInnerCornerInnerTabProvider();
                __lInnerCornerInner.Data = sas.LConnectionSettings.InnerCornerInnerSheatingSettings;
                // This provider is bound to TConnectionSettings.Settings. It is not added to the L
                // list; it becomes the only tab of the T connection node.
                ConnectionTabProvider __lConnection = new ConnectionTabProvider();
                __lConnection.Data = sas.TConnectionSettings.Settings;


                //Tree representing L Connection
                string lConnectionCaption = Localization.GetString("globalCaptionLConnection");
                ObservableCollectionEx<ITreeViewTabProvider> __lConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                __lOutterCornerInner, __lInnerCornerInner,__lOutterCornerOuter, __lInnerCornerOuter

            };
                // Hidden for non-wall hosts unless OPEN_ALL_TREE is set, following the flag passed
                // in from InitTabs.
                var lConnectionNode = new TreeViewNodeProvider(lConnectionCaption, __lConnectionProviders, "LOutterCornerInner");
                lConnectionNode.ImageResourceName = TreeImagesBasePathSheathingConf + "LConnectionTree.png";
                lConnectionNode.Data = sas.LConnectionSettings;
                lConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(lConnectionNode);

                /*
                 *
                 *          V CONNECTION
                 * 
                 */

                GenericMouseMoveChangeImageTabProviderBase vOutterCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionOuterInnerSheating"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Outer-Corner-Inner-Sheating\\",
                    "LConnectionTree_Tab1");
                // The V connection uses generic tabs named PartConnectionSettingsTab, without the
                // SingleLayer suffix used in the part layout. Images come from
                // Resources\Images\Tabs\V, with one tab for each corner and sheathing side.
                vOutterCornerInner.Data = sas.VConnectionSettings.OuterCornerInnerSheatingSettings;

                GenericMouseMoveChangeImageTabProviderBase vOutterCornerOutter = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionOuterOutterSheating"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Outer-Corner-Outer-Sheating\\",
                    "LConnectionTree_Tab3");
                vOutterCornerOutter.Data = sas.VConnectionSettings.OuterCornerOuterSheatingSettings;

                GenericMouseMoveChangeImageTabProviderBase vInnerCornerOutter = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionInnerOuterSheating"),
                    "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Inner-Corner-Outer-Sheating\\",
                    "LConnectionTree_Tab4");
                vInnerCornerOutter.Data = sas.VConnectionSettings.InnerCornerOuterSheatingSettings;

                GenericMouseMoveChangeImageTabProviderBase vInnerCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionInnerInnerSheating"),
                "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Inner-Corner-Inner-Sheating\\",
                 "LConnectionTree_Tab2");
                vInnerCornerInner.Data = sas.VConnectionSettings.InnerCornerInnerSheatingSettings;

                //Tree representing V Connection
                string vConnectionCaption = Localization.GetString("globalCaptionVConnectionTree");
                // Listed as outer-inner, inner-inner, outer-outer, inner-outer, so the
                // inner-sheathing tabs come first, as in the L connection.
                ObservableCollectionEx<ITreeViewTabProvider> vConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                vOutterCornerInner,
                vInnerCornerInner,
                vOutterCornerOutter ,
                vInnerCornerOutter
            };
                // Same visibility rule as the L node.
                var vConnectionNode = new TreeViewNodeProvider(vConnectionCaption, vConnectionProviders, "LOutterCornerInner");
                vConnectionNode.ImageResourceName = TreeImagesBasePathSheathingConf + "VConnectionTree.png";
                vConnectionNode.Data = sas.VConnectionSettings;
                vConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(vConnectionNode);

                /*
                 *
                 *          F CONNECTION
                 * 
                */
                //Free Start End Provider
                FreeStartEndInner __freeStartInner = new FreeStartEndInner();
                // Both start-end tabs follow isVisibleTreeOrTab. For example, on a floor host with
                // OPEN_ALL_TREE false they are switched off, and the free-end start and end tabs,
                // which get no visibility setting, remain the node's other tabs.
                __freeStartInner.Data = sas.FreeEndConnectionSettings.StartEndConnectionInnerSheatingSettings;
                __freeStartInner.IsVisible = isVisibleTreeOrTab;

                FreeStartEndOuter __freeStartOuter = new FreeStartEndOuter();
                __freeStartOuter.Data = sas.FreeEndConnectionSettings.StartEndConnectionOuterSheatingSettings;
                __freeStartOuter.IsVisible = isVisibleTreeOrTab;

                //Free Free Start End Provider
                FreeEndStartTabProvider __freeFreeStart = new FreeEndStartTabProvider();
                // The free-end tabs are not split by side. Each is bound to a single settings
                // object shared by both sheathing sides.
                __freeFreeStart.Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings;

                FreeEndEndTabProvider __freeFreeEnd = new FreeEndEndTabProvider();
                __freeFreeEnd.Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings;

                //Free End Tab Provider
                string freeEndConnectionCaption = Localization.GetString("globalCaptionFreeEndConnection");
                // Lists the two start-end tabs, inner then outer, followed by the free-end start
                // and free-end end tabs.
                ObservableCollectionEx<ITreeViewTabProvider> freeEndConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                __freeStartInner,
                __freeStartOuter,
                __freeFreeStart,
                __freeFreeEnd
            };

                var freeEndConnectionNode = new TreeViewNodeProvider(freeEndConnectionCaption, freeEndConnectionProviders, "FConnection");
                freeEndConnectionNode.ImageResourceName = TreeImagesBasePathSheathingConf + "EndConnectionTree.png";
                freeEndConnectionNode.Data = sas.FreeEndConnectionSettings;
                TreeNodes.Add(freeEndConnectionNode);

                /*
                 *
                 *          T CONNECTION
                 * 
                */

                string tConnectionCaption = Localization.GetString("globalCaptionTConnection");
                // The T node's only tab is the ConnectionTabProvider created in the L connection
                // section.
                ObservableCollectionEx<ITreeViewTabProvider> tConnectionProviders = new ObservableCollectionEx<ITreeViewTabProvider>() {
                __lConnection
            };

                var tConnectionNode = new TreeViewNodeProvider(tConnectionCaption, tConnectionProviders, "TConnection");
                tConnectionNode.ImageResourceName = TreeImagesBasePathSheathingConf + "TConnectionTree.png";
                tConnectionNode.Data = sas.TConnectionSettings;
                tConnectionNode.IsVisible = isVisibleTreeOrTab;
                TreeNodes.Add(tConnectionNode);


                /*
                 *
                 *          CNC NAILING
                 *
                */
                CncNailingTab __cncNailing = new CncNailingTab();
                // No DisplayName is set here, unlike the part layout's CNC tab, and the node
                // caption uses the sheathing CNC key.
                __cncNailing.Data = sas.CncNailingSettings;

                string cncNailingCaption = Localization.GetString("globalCaptionSheathingCncNailing");
                ObservableCollectionEx<ITreeViewTabProvider> cncNailingProviders = new ObservableCollectionEx<ITreeViewTabProvider>() { __cncNailing };

                var cncNailingNode = new TreeViewNodeProvider(cncNailingCaption, cncNailingProviders, "SheathingCncNailing");
                cncNailingNode.ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
                cncNailingNode.Data = sas.SheatingLayoutSettings;
                // Visible only when OPEN_ALL_TREE is set, whatever the host type.
                cncNailingNode.IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE;
                TreeNodes.Add(cncNailingNode);

        }
        /// <summary>
        /// Refreshes tab images whenever the settings raise PropertyChanged, and once from InitTabs
        /// with null arguments, which are never read. For each tab it looks up a public method
        /// named RefreshTabImages on the tab's runtime type and invokes it with SAS. Any provider
        /// type can take part by declaring that method, and tabs without it are skipped.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            // The outer catch covers enumeration of TreeNodes and TabsProvider. Exceptions there
            // end the refresh and are discarded without logging.
            try
            {

                // The foreach casts each node to TreeViewNodeProvider. Every node this file adds
                // is of that type.
                foreach (TreeViewNodeProvider node in TreeNodes)
                {
                    // Tabs are visited node by node in TreeNodes order, and within a node in
                    // TabsProvider order.
                    foreach (ITreeViewTabProvider tabProvider in node.TabsProvider)
                    {
                        // Catch per tab, so one failing provider does not stop the others. This
                        // includes exceptions thrown inside RefreshTabImages, which Invoke wraps
                        // in TargetInvocationException.
                        try
                        {
                            // GetMethod called with a name only searches public instance and
                            // static methods. If a provider declares overloads of
                            // RefreshTabImages, it throws AmbiguousMatchException, and the per-tab
                            // catch skips that tab.
                            MethodInfo method = tabProvider.GetType().GetMethod("RefreshTabImages");
                            // A null result means the provider has no public RefreshTabImages, so
                            // it is left unchanged.
                            if (method != null)
                            {
                                // The type test is repeated for every tab. With any other settings
                                // type nothing is invoked, even when the method exists.
                                if (SAS is PartConfigurationVM || SAS is SheathingConfigurationVM)
                                {
                                    // The argument array holds only SAS, so RefreshTabImages must
                                    // take exactly one parameter that accepts the settings object.
                                    // Otherwise Invoke throws a parameter count or argument
                                    // exception, and the tab is skipped.
                                    method.Invoke(tabProvider, new object[] { SAS });
                                }
                            }
                        }
                        catch { }
                    }
                }
            }catch { }
        }
    }
}
