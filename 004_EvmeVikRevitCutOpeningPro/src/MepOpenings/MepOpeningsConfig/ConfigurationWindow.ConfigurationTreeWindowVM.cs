/*
 * Builds the tree of settings pages for the MEP openings configuration window from one
 * ConfigurationVM and keeps the tabs' images in step with it. The constructor stores the
 * configuration, subscribes SettingsChangeed to its PropertyChanged event and then calls InitTabs.
 * InitTabs appends one TreeViewNodeProvider per settings group to the inherited TreeNodes
 * collection, giving each node its tabs, its Data, an image URI and a ShowNotificationCircle flag
 * read once from the configuration. InitTabs ends by running SettingsChangeed itself, and later
 * property changes run it again. Each run calls a RefreshTabImages method on every tab by
 * reflection and ignores any failure.
 */
using System.Linq;
using System.Text;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Ac.Mui;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig
{
    /// <summary>
    /// View model of the configuration tree window. Everything it shows comes from the
    /// ConfigurationVM held in _sas, and its node list is built only once, from the constructor.
    /// </summary>
    public class ConfigurationTreeWindowVM : TreeWindowVM
    {
        /// <summary>
        /// The configuration that SettingsChangeed passes to each tab. Assigning a new value only
        /// swaps the field. TreeNodes, the tabs' Data and the PropertyChanged subscription stay
        /// tied to the object given to the constructor, while later refreshes pass the new one.
        /// </summary>
        public ConfigurationVM SAS
        {
            get { return _sas; }
            set { _sas = value; }
        }
        /// <summary>
        /// The constructor replaces this initial instance before anything reads it, so the window
        /// always works on the object that was passed in.
        /// </summary>
        private ConfigurationVM _sas = new ConfigurationVM();

        /// <summary>
        /// sas must not be null. The subscription below dereferences it at once and would throw a
        /// NullReferenceException, and InitTabs reads many of its sub-objects without checks, such
        /// as InsulationSettings.DuctsInsulations.Insulations.
        /// </summary>
        public ConfigurationTreeWindowVM(ConfigurationVM sas)
        {
            _sas = sas;

            // Only PropertyChanged events raised by this root object reach the handler. A change
            // raised only by a nested object triggers a refresh only if the root raises its own
            // event as well.
            _sas.PropertyChanged += SettingsChangeed;
            // This call must come after _sas is assigned, because every node reads from it. The
            // handler attached just before does not need TreeNodes yet, since InitTabs runs the
            // first refresh itself once the list is full.
            InitTabs();
        }

        /// <summary>
        /// Appends thirteen nodes in a fixed order: main settings, insulation, three duct kinds,
        /// five pipe kinds, cable trays, conduits and beams. Each category node from rectangular
        /// ducts on holds an Offsets, a JoinOpenings and an Interference tab. Nothing clears
        /// TreeNodes first, so a second call would append a second set of thirteen nodes.
        /// </summary>
        private void InitTabs()
        {
            #region MainSettings
            // The main settings node has a single tab, and the tab and the node both get the same
            // MainSettings object as Data.
            MainSettingsTab mainSettingsTab = new MainSettingsTab(); mainSettingsTab.Data = _sas.MainSettings;
            // The third argument is a fixed identifier string, distinct for each node built here.
            var mainSettingsProvider = new TreeViewNodeProvider(Localization.GetString("globalCaptionMainSettings", "Main Settings"),
                new ObservableCollectionEx<ITreeViewTabProvider>() { mainSettingsTab }, "MainSettings");
            mainSettingsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\MainSettings.png";
            mainSettingsProvider.Data = _sas.MainSettings;
            // The flag is copied once, here. SettingsChangeed only refreshes images, so later
            // changes to MainSettings.ShowNotificationCircle are not carried to the node by this
            // class. The same holds for every ShowNotificationCircle assignment below.
            mainSettingsProvider.ShowNotificationCircle = _sas.MainSettings.ShowNotificationCircle;
            TreeNodes.Add(mainSettingsProvider);
            #endregion
            #region InsulationSettings
            // The Insulation Settings node holds two tabs, ducts first and then pipes. Each takes
            // a side image, a localized caption and a tooltip image, with both images given as WPF
            // pack URIs into this assembly's resources.
            var insulationDuctsTabTab = new InsulationSettingTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\InsulationConfigRect.png",
            Localization.GetString("globalCaptionDucts", "Ducts"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\InsulationConfigRectToolTip.png");
            // Each insulation tab binds to its own group, while the node further down binds to the
            // whole InsulationSettings object.
            insulationDuctsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            insulationDuctsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.ShowNotificationCircle;
            // The pipes tab mirrors the ducts tab, with round images in place of rectangular ones.
            var insulationPipesTabTab = new InsulationSettingTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\InsulationConfigRound.png",
             Localization.GetString("globalCaptionPipes", "Pipes"),
             "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\InsulationConfigRoundToolTip.png");
            insulationPipesTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            insulationPipesTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.ShowNotificationCircle;

            // The tabs sit in the collection in this order, ducts then pipes, and SettingsChangeed
            // visits them in the same order.
            var insulationSettingsProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionInsulationSettings", "Insulation Settings"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                     {
                         insulationDuctsTabTab,
                         insulationPipesTabTab
                     }, "InsulationSettings");
            insulationSettingsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\InsulationConfig.png";
            insulationSettingsProvider.Data = _sas.InsulationSettings;
            // The node shows a circle when either group flags one. For example, ducts false and
            // pipes true gives true. The cable tray, conduit and beam groups also live under
            // InsulationSettings but do not feed this OR.
            insulationSettingsProvider.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.ShowNotificationCircle ||
                                                                _sas.InsulationSettings.PipesInsulations.ShowNotificationCircle;

            // Nodes are appended, so their position in TreeNodes follows the order of these
            // regions.
            TreeNodes.Add(insulationSettingsProvider);

            #endregion
            #region RectangularDucts

            // Rectangular ducts set the three-tab pattern that every later category repeats. Only
            // the Offsets tab takes images and a caption; the JoinOpenings and Interference tabs
            // are created without arguments.
            var rectangularDuctsOffsetsTabTab = new OffsetsTab(
                "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\RectangularDuctOpening.png",
                Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
                "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\RectangularDuctOpeningToolTip.png");

            // All three tabs bind to the whole DuctsInsulations group, the same object as the
            // ducts tab of the Insulation Settings node, not to a rectangular-only slice. The
            // category matters here only in the circle checks, which pick each insulation's
            // settings for ElementCategory.RectangularDuct.
            rectangularDuctsOffsetsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // Any is true when at least one insulation has settings for this category, those
            // settings have an Offsets object, and that object flags a circle. The && chain
            // short-circuits, so a null settings object or a null Offsets makes that item false
            // instead of throwing. An empty Insulations list gives false. Example: insulation A
            // returns null and B returns settings with Offsets.ShowNotificationCircle true, so A
            // is false, B is true, and Any is true.
            rectangularDuctsOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).Offsets.ShowNotificationCircle);

            // The JoinOpenings tab takes no constructor arguments, so it gets no images or caption
            // here.
            var rectangularDuctsJoinOpeningsTabTab = new JoinOpeningsTab();
            rectangularDuctsJoinOpeningsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // This is the same test as the Offsets tab but reads the JoinOpenings part of each
            // insulation's settings. The two tabs can therefore differ: a circle on one says
            // nothing about the other.
            rectangularDuctsJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).JoinOpenings.ShowNotificationCircle);

            // The Interference tab is built the same way as the JoinOpenings tab.
            var rectangularDuctsInterferenceTabTab = new InterferenceTab();
            rectangularDuctsInterferenceTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // This is the same null-guarded test, applied to the Interference part.
            rectangularDuctsInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RectangularDuct).Interference.ShowNotificationCircle);

            // The tabs are stored in this order, offsets, join openings, interference, and
            // SettingsChangeed visits them in the same order.
            var rectangularDuctsProvider = new TreeViewNodeProvider(Localization.GetString("globalCaptionRectangularDucts", "Rectangular Ducts"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    rectangularDuctsOffsetsTabTab,
                    rectangularDuctsJoinOpeningsTabTab,
                    rectangularDuctsInterferenceTabTab
                }, "RectangularDucts");

            // The node's Data is the per-category RectangularDuctsConfig, not the DuctsInsulations
            // group its tabs use, so the node and its tabs read different objects.
            rectangularDuctsProvider.Data = _sas.RectangularDuctsConfig;
            // The node's circle comes from RectangularDuctsConfig alone. It is not combined with
            // the three tab flags worked out above.
            rectangularDuctsProvider.ShowNotificationCircle = _sas.RectangularDuctsConfig.ShowNotificationCircle;
            rectangularDuctsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\RectangularDucts.png";
            TreeNodes.Add(rectangularDuctsProvider);
            #endregion
            #region RoundDucts

            // Round ducts repeat the rectangular pattern with their own images and
            // ElementCategory.RoundDuct, over the same shared DuctsInsulations group.
            var roundDuctsOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\RoundDuctOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\RoundDuctOpeningToolTip.png");

            roundDuctsOffsetsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // Because the duct group is shared, one insulation can raise a round-duct circle and
            // not a rectangular one, depending on what it returns for each category.
            roundDuctsOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).Offsets.ShowNotificationCircle);

            var roundDuctsJoinOpeningsTabTab = new JoinOpeningsTab();
            roundDuctsJoinOpeningsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // This is the join-openings test again, now keyed on RoundDuct.
            roundDuctsJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).JoinOpenings.ShowNotificationCircle);

            var roundDuctsInterferenceTabTab = new InterferenceTab();
            roundDuctsInterferenceTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // This is the interference test again, now keyed on RoundDuct.
            roundDuctsInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.RoundDuct).Interference.ShowNotificationCircle);

            var roundDuctsProvider = new TreeViewNodeProvider(Localization.GetString("globalCaptionRoundDucts", "Round Ducts"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    roundDuctsOffsetsTabTab,
                    roundDuctsJoinOpeningsTabTab,
                    roundDuctsInterferenceTabTab
                }, "RoundDucts");
            // The node binds to RoundDuctsConfig, and its circle comes from that object alone.
            roundDuctsProvider.Data = _sas.RoundDuctsConfig;
            roundDuctsProvider.ShowNotificationCircle = _sas.RoundDuctsConfig.ShowNotificationCircle;
            roundDuctsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\RoundDucts.png";
            TreeNodes.Add(roundDuctsProvider);
            #endregion
            #region OvalDucts

            // Oval ducts repeat the same pattern with ElementCategory.OvalDuct and their own
            // images, still over DuctsInsulations.
            var ovalDuctsOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\OvalDuctOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\OvalDuctOpeningToolTip.png");

            ovalDuctsOffsetsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            // The offsets circle for oval ducts uses the same null-guarded Any test as the two
            // duct kinds above.
            ovalDuctsOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).Offsets.ShowNotificationCircle);

            var ovalDuctsJoinOpeningsTabTab = new JoinOpeningsTab();
            ovalDuctsJoinOpeningsTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            ovalDuctsJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).JoinOpenings.ShowNotificationCircle);

            var ovalDuctsInterferenceTabTab = new InterferenceTab();
            ovalDuctsInterferenceTabTab.Data = _sas.InsulationSettings.DuctsInsulations;
            ovalDuctsInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.DuctsInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.OvalDuct).Interference.ShowNotificationCircle);

            var ovalDuctsProvider = new TreeViewNodeProvider(Localization.GetString("globalCaptionOvalDucts", "Oval Ducts"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    ovalDuctsOffsetsTabTab,
                    ovalDuctsJoinOpeningsTabTab,
                    ovalDuctsInterferenceTabTab
                }, "OvalDucts");
            // The node binds to OvalDuctsConfig rather than to the duct insulation group.
            ovalDuctsProvider.Data = _sas.OvalDuctsConfig;
            ovalDuctsProvider.ShowNotificationCircle = _sas.OvalDuctsConfig.ShowNotificationCircle;
            ovalDuctsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\OvalDuct.png";
            TreeNodes.Add(ovalDuctsProvider);
            #endregion
            #region PipesFireProtection

            // Five pipe nodes follow: fire protection, plumbing, sanitary, hydronic and other.
            // They use identical side, tooltip and tree images and all bind their tabs to
            // PipesInsulations. Only the ElementCategory in the circle checks, the caption, the
            // identifier and the node's Data config differ.
            var pipesFireProtectionOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\PipeOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\PipeOpeningToolTip.png");

            // PipesInsulations is the same object the pipes tab of the Insulation Settings node
            // edits, so tabs in several nodes share it.
            pipesFireProtectionOffsetsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            // This is the offsets test keyed on PipesFireProtection. An insulation that returns
            // null for this category counts as false.
            pipesFireProtectionOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).Offsets.ShowNotificationCircle);

            var pipesFireProtectionJoinOpeningsTabTab = new JoinOpeningsTab();
            pipesFireProtectionJoinOpeningsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesFireProtectionJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).JoinOpenings.ShowNotificationCircle);

            var pipesFireProtectionInterferenceTabTab = new InterferenceTab();
            pipesFireProtectionInterferenceTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesFireProtectionInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesFireProtection).Interference.ShowNotificationCircle);

            var pipesFireProtectionProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionPipesFireProtection", "Pipes: Fire Protection"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    pipesFireProtectionOffsetsTabTab,
                    pipesFireProtectionJoinOpeningsTabTab,
                    pipesFireProtectionInterferenceTabTab
                }, "PipesFireProtection");
            // The node binds to PipesFireProtectionConfig, and its circle is read from that config
            // alone.
            pipesFireProtectionProvider.Data = _sas.PipesFireProtectionConfig;
            pipesFireProtectionProvider.ShowNotificationCircle = _sas.PipesFireProtectionConfig.ShowNotificationCircle;
            pipesFireProtectionProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Pipes.png";
            TreeNodes.Add(pipesFireProtectionProvider);
            #endregion
            #region PipesPlumbing

            // Plumbing follows the fire protection pattern, with ElementCategory.PipesPlumbing in
            // every check.
            var pipesPlumbingOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\PipeOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\PipeOpeningToolTip.png");

            pipesPlumbingOffsetsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            // The same PipesInsulations items are tested again, now for their plumbing settings.
            pipesPlumbingOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).Offsets.ShowNotificationCircle);

            var pipesPlumbingJoinOpeningsTabTab = new JoinOpeningsTab();
            pipesPlumbingJoinOpeningsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesPlumbingJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).JoinOpenings.ShowNotificationCircle);

            var pipesPlumbingInterferenceTabTab = new InterferenceTab();
            pipesPlumbingInterferenceTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesPlumbingInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesPlumbing).Interference.ShowNotificationCircle);

            var pipesPlumbingProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionPipesPlumbing", "Pipes: Plumbing"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    pipesPlumbingOffsetsTabTab,
                    pipesPlumbingJoinOpeningsTabTab,
                    pipesPlumbingInterferenceTabTab
                }, "PipesPlumbing");
            // The node's Data is PipesPlumbingConfig.
            pipesPlumbingProvider.Data = _sas.PipesPlumbingConfig; ;
            pipesPlumbingProvider.ShowNotificationCircle = _sas.PipesPlumbingConfig.ShowNotificationCircle;
            pipesPlumbingProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Pipes.png";
            TreeNodes.Add(pipesPlumbingProvider);
            #endregion
            #region PipesSanitary

            // Sanitary follows the same pipe pattern, with ElementCategory.PipesSanitary.
            var pipesSanitaryOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\PipeOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\PipeOpeningToolTip.png");

            pipesSanitaryOffsetsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesSanitaryOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).Offsets.ShowNotificationCircle);

            var pipesSanitaryJoinOpeningsTabTab = new JoinOpeningsTab();
            pipesSanitaryJoinOpeningsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesSanitaryJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).JoinOpenings.ShowNotificationCircle);

            var pipesSanitaryInterferenceTabTab = new InterferenceTab();
            pipesSanitaryInterferenceTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesSanitaryInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesSanitary).Interference.ShowNotificationCircle);

            var pipesSanitaryProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionPipesSanitary", "Pipes: Sanitary"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    pipesSanitaryOffsetsTabTab,
                    pipesSanitaryJoinOpeningsTabTab,
                    pipesSanitaryInterferenceTabTab
                }, "PipesSanitary");
            // The node's Data is PipesSanitaryConfig.
            pipesSanitaryProvider.Data = _sas.PipesSanitaryConfig; ;
            pipesSanitaryProvider.ShowNotificationCircle = _sas.PipesSanitaryConfig.ShowNotificationCircle;
            pipesSanitaryProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Pipes.png";
            TreeNodes.Add(pipesSanitaryProvider);
            #endregion
            #region PipesHydronic

            // Hydronic follows the same pipe pattern, with ElementCategory.PipesHydronic.
            var pipesHydronicOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\PipeOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\PipeOpeningToolTip.png");

            pipesHydronicOffsetsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesHydronicOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).Offsets.ShowNotificationCircle);

            var pipesHydronicJoinOpeningsTabTab = new JoinOpeningsTab();
            pipesHydronicJoinOpeningsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesHydronicJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).JoinOpenings.ShowNotificationCircle);

            var pipesHydronicInterferenceTabTab = new InterferenceTab();
            pipesHydronicInterferenceTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesHydronicInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesHydronic).Interference.ShowNotificationCircle);

            var pipesHydronicProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionPipesHydronic", "Pipes: Hydronic"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    pipesHydronicOffsetsTabTab,
                    pipesHydronicJoinOpeningsTabTab,
                    pipesHydronicInterferenceTabTab
                }, "PipesHydronic");
            // The node's Data is PipesHydronicConfig.
            pipesHydronicProvider.Data = _sas.PipesHydronicConfig; ;
            pipesHydronicProvider.ShowNotificationCircle = _sas.PipesHydronicConfig.ShowNotificationCircle;
            pipesHydronicProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Pipes.png";
            TreeNodes.Add(pipesHydronicProvider);
            #endregion
            #region PipesOther

            // The last pipe node uses ElementCategory.PipesOther with the same shared group and
            // images.
            var pipesOtherOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\PipeOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\PipeOpeningToolTip.png");

            pipesOtherOffsetsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesOtherOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).Offsets != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).Offsets.ShowNotificationCircle);

            var pipesOtherJoinOpeningsTabTab = new JoinOpeningsTab();
            pipesOtherJoinOpeningsTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesOtherJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).JoinOpenings != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).JoinOpenings.ShowNotificationCircle);

            var pipesOtherInterferenceTabTab = new InterferenceTab();
            pipesOtherInterferenceTabTab.Data = _sas.InsulationSettings.PipesInsulations;
            pipesOtherInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.PipesInsulations.Insulations
                .Any(x => x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther) != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).Interference != null &&
                          x.GetOffsetJoinInterferenceSettingsVM(ElementCategory.PipesOther).Interference.ShowNotificationCircle);

            var pipesOtherProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionPipesOther", "Pipes: Other"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    pipesOtherOffsetsTabTab,
                    pipesOtherJoinOpeningsTabTab,
                    pipesOtherInterferenceTabTab
                }, "PipesOther");
            // The node's Data is PipesOtherConfig.
            pipesOtherProvider.Data = _sas.PipesOtherConfig; ;
            pipesOtherProvider.ShowNotificationCircle = _sas.PipesOtherConfig.ShowNotificationCircle;
            pipesOtherProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Pipes.png";
            TreeNodes.Add(pipesOtherProvider);
            #endregion
            #region CableTrays

            // Cable trays use a different lookup. Each insulation exposes one
            // OffsetJoinInterferenceSettings property, with no category argument, in place of the
            // per-category method used for ducts and pipes.
            var ccableTraysOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\CableTrayOffset.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\CableTrayOffsetToolTip.png");

            // The tabs bind to CableTraysInsulations, which is not one of the two groups shown on
            // the Insulation Settings node.
            ccableTraysOffsetsTabTab.Data = _sas.InsulationSettings.CableTraysInsulations;
            // This is the same null-guarded Any test over that single property. An insulation
            // whose settings object or Offsets is null counts as false, and an empty list gives
            // false.
            ccableTraysOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.CableTraysInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Offsets != null &&
                          x.OffsetJoinInterferenceSettings.Offsets.ShowNotificationCircle);

            var ccableTraysJoinOpeningsTabTab = new JoinOpeningsTab();
            ccableTraysJoinOpeningsTabTab.Data = _sas.InsulationSettings.CableTraysInsulations;
            // This reads the JoinOpenings part of the same single settings object.
            ccableTraysJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.CableTraysInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings.ShowNotificationCircle);

            var ccableTraysInterferenceTabTab = new InterferenceTab();
            ccableTraysInterferenceTabTab.Data = _sas.InsulationSettings.CableTraysInsulations;
            // This reads the Interference part of the same single settings object.
            ccableTraysInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.CableTraysInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Interference != null &&
                          x.OffsetJoinInterferenceSettings.Interference.ShowNotificationCircle);

            var ccableTraysProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionCableTrays", "Cable Trays"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    ccableTraysOffsetsTabTab,
                    ccableTraysJoinOpeningsTabTab,
                    ccableTraysInterferenceTabTab
                }, "CableTrays");
            // The node's Data is CableTraysConfig, separate from the insulation group its tabs
            // use.
            ccableTraysProvider.Data = _sas.CableTraysConfig; ;
            ccableTraysProvider.ShowNotificationCircle = _sas.CableTraysConfig.ShowNotificationCircle;
            ccableTraysProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\CableTrays.png";
            TreeNodes.Add(ccableTraysProvider);
            #endregion
            #region Conduits

            // Conduits follow the cable-tray pattern over ConduitsInsulations, each insulation
            // again exposing a single OffsetJoinInterferenceSettings.
            var ccconduitsOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\ConduitOpening.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\ConduitOpeningToolTip.png");

            ccconduitsOffsetsTabTab.Data = _sas.InsulationSettings.ConduitsInsulations;
            // This is the same three-step null-guarded check as for cable trays, applied to the
            // conduit insulations.
            ccconduitsOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.ConduitsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Offsets != null &&
                          x.OffsetJoinInterferenceSettings.Offsets.ShowNotificationCircle);

            var ccconduitsJoinOpeningsTabTab = new JoinOpeningsTab();
            ccconduitsJoinOpeningsTabTab.Data = _sas.InsulationSettings.ConduitsInsulations;
            ccconduitsJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.ConduitsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings.ShowNotificationCircle);

            var ccconduitsInterferenceTabTab = new InterferenceTab();
            ccconduitsInterferenceTabTab.Data = _sas.InsulationSettings.ConduitsInsulations;
            ccconduitsInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.ConduitsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Interference != null &&
                          x.OffsetJoinInterferenceSettings.Interference.ShowNotificationCircle);

            var ccconduitsProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionConduits", "Conduits"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    ccconduitsOffsetsTabTab,
                    ccconduitsJoinOpeningsTabTab,
                    ccconduitsInterferenceTabTab
                }, "Conduits");
            // The node's Data is ConduitsConfig.
            ccconduitsProvider.Data = _sas.ConduitsConfig; ;
            ccconduitsProvider.ShowNotificationCircle = _sas.ConduitsConfig.ShowNotificationCircle;
            ccconduitsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Conduits.png";
            TreeNodes.Add(ccconduitsProvider);
            #endregion
            #region Beams

            // Beams follow the cable-tray pattern over BeamsInsulations, and their Offsets tab
            // uses the cable-tray side and tooltip images.
            var ccbeamsOffsetsTabTab = new OffsetsTab("pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Side\\CableTrayOffset.png",
            Localization.GetString("globalCaptionCutOffsets", "Cut Offsets"),
            "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\ToolTips\\CableTrayOffsetToolTip.png");

            ccbeamsOffsetsTabTab.Data = _sas.InsulationSettings.BeamsInsulations;
            // Each beam insulation exposes a single OffsetJoinInterferenceSettings, tested with
            // the same null-guarded chain.
            ccbeamsOffsetsTabTab.ShowNotificationCircle = _sas.InsulationSettings.BeamsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Offsets != null &&
                          x.OffsetJoinInterferenceSettings.Offsets.ShowNotificationCircle);

            var ccbeamsJoinOpeningsTabTab = new JoinOpeningsTab();
            ccbeamsJoinOpeningsTabTab.Data = _sas.InsulationSettings.BeamsInsulations;
            ccbeamsJoinOpeningsTabTab.ShowNotificationCircle = _sas.InsulationSettings.BeamsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings != null &&
                          x.OffsetJoinInterferenceSettings.JoinOpenings.ShowNotificationCircle);

            var ccbeamsInterferenceTabTab = new InterferenceTab();
            ccbeamsInterferenceTabTab.Data = _sas.InsulationSettings.BeamsInsulations;
            ccbeamsInterferenceTabTab.ShowNotificationCircle = _sas.InsulationSettings.BeamsInsulations.Insulations
                .Any(x => x.OffsetJoinInterferenceSettings != null &&
                          x.OffsetJoinInterferenceSettings.Interference != null &&
                          x.OffsetJoinInterferenceSettings.Interference.ShowNotificationCircle);

            var ccbeamsProvider = new TreeViewNodeProvider(
                Localization.GetString("globalCaptionBeams", "Beams"),
                new ObservableCollectionEx<ITreeViewTabProvider>()
                {
                    ccbeamsOffsetsTabTab,
                    ccbeamsJoinOpeningsTabTab,
                    ccbeamsInterferenceTabTab
                }, "Beams");
            // The node's Data is BeamsConfig, and its circle comes from that config alone.
            ccbeamsProvider.Data = _sas.BeamsConfig; ;
            ccbeamsProvider.ShowNotificationCircle = _sas.BeamsConfig.ShowNotificationCircle;
            ccbeamsProvider.ImageResourceName = "pack://application:,,,/EvmeVik.Revit.CutOpeningPro;component\\MepOpenings\\MepOpeningsConfig\\Resources\\Images\\Tree\\Beams64x64.png";
            TreeNodes.Add(ccbeamsProvider);
            #endregion

            // This is the first refresh. No property has changed yet, so the handler is called
            // directly with a null sender and null args, which it never reads. It runs last so
            // that every node and tab already exists.
            SettingsChangeed(null, null);
        }

        /// <summary>
        /// Asks every tab to refresh its images for the current SAS. It walks each node's
        /// TabsProvider and calls a public instance method named RefreshTabImages through
        /// reflection rather than through ITreeViewTabProvider, so any tab type with such a method
        /// takes part. The sender and e are ignored, so every property change causes the same full
        /// pass.
        /// </summary>
        public void SettingsChangeed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // The outer try catches anything thrown while enumerating TreeNodes or a node's
                // TabsProvider, such as a null TabsProvider. In that case the pass simply stops,
                // with no error surfaced.
                foreach (var prov in TreeNodes)
                {
                    foreach (var t in prov.TabsProvider)
                    {
                        // The per-tab try keeps one failing tab from stopping the refresh of the
                        // tabs after it.
                        try
                        {
                            // GetMethod returns null for a tab with no public method of that name,
                            // so Invoke throws a NullReferenceException and the tab is skipped.
                            // GetMethod throws AmbiguousMatchException when several overloads
                            // exist. An exception inside RefreshTabImages arrives wrapped in
                            // TargetInvocationException. A method whose parameters cannot take the
                            // single SAS argument makes Invoke throw. All of these are swallowed
                            // here.
                            t.GetType().GetMethod("RefreshTabImages").Invoke(t, new object[] { SAS });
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
    }
}
