/*
 * Builds the view model for a tree-style settings window in which each tree node groups several
 * tab providers, and keeps every tab's picture in step with the current settings. The window view
 * model subscribes to change events on the settings object and on several of its nested settings
 * objects. On any of those events it walks every node and tab and calls each tab's
 * RefreshTabImages method by reflection, passing the settings. Each provider then builds an image
 * file name by adding short suffixes to a base name according to the settings flags and assigns it
 * to its tab image property.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Autodesk.Revit.UI;
using Prism.Events;
using System.ComponentModel;


namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// Holds the display name, tag, node image and preview image for one node; it has no change
    /// notification, so the view does not learn of later property changes.
    /// </summary>
    public class TreeNodeInfoVM
    {
        private string _displayName;
        private string _resourceImage;
        private string _previewResourceImage;

        public string PreviewResourceImage { get => _previewResourceImage; set => _previewResourceImage = value; }

        public bool IsVisible { get => _isVisible; set => _isVisible = value; }
        public string DisplayName { get => _displayName; set => _displayName = value; }
        public string ResourceImage { get => _resourceImage; set => _resourceImage = value; }
        /// <summary>
        /// Starts as true, so a new node is visible unless a caller turns it off.
        /// </summary>
        bool _isVisible = true;
        public string TAG = "";
        /// <summary>
        /// Stores the arguments as given without checks; a null tag leaves TAG null rather than the
        /// empty default.
        /// </summary>
        public TreeNodeInfoVM(string name, string imageResource, string tag, string previewImageResource)
        {
            _displayName = name;
            _resourceImage = imageResource;
            _previewResourceImage = previewImageResource;
            TAG = tag;
        }
    }
    /// <summary>
    /// Uses the TreeNodes collection from TreeWindowVM as the list of nodes, and refreshes every
    /// tab image whenever a subscribed settings object reports a change.
    /// </summary>
    public class SmartAssembliesTreeWindowVM : TreeWindowVM
    {
        WPF_DOC_HACk _RDOC;
        public WPF_DOC_HACk RDOC { get => _RDOC; set => _RDOC = value; }
             
        public SmartAssembliesSettingsVM SAS { get => _sas; set => _sas = value; }
        
        /// <summary>
        /// The constructor always replaces this default instance with its argument. Assigning SAS
        /// later does not move the event subscriptions, but later refreshes pass the new object.
        /// </summary>
        SmartAssembliesSettingsVM _sas = new SmartAssembliesSettingsVM();
        
        /// <summary>
        /// sas must be non-null, because its event aggregator field is assigned before anything
        /// else. A null eventAggregator is stored as is.
        /// </summary>
        public SmartAssembliesTreeWindowVM(SmartAssembliesSettingsVM sas, IEventAggregator eventAggregator = null)
        {
            
            sas._eventAggregator = eventAggregator;
            _sas = sas;
            _sas.PropertyChanged += SettingsChangeed;
            // Only this subscription is guarded: if MainElementPriorities or its Priorities is
            // null, the exception is swallowed and construction goes on without it. A null object
            // in the unguarded lines below throws out of the constructor.
            try
            {
                _sas.MainElementPriorities.Priorities.ItemPropertyChanged += SettingsChangeed;
            }
            catch { }
            // VisibilityMainElement's changes go to that object's own SettingsChangeed handler,
            // not to this view model's, so this line does not trigger the tab-image refresh below.
            _sas.VisibilityMainElement.PropertyChanged += _sas.VisibilityMainElement.SettingsChangeed;
            _sas.VisibilityMainElement.PropertyChanged += _sas.VisibilityMainElement.SettingsChangeed;
            _sas.VisibilitySteelDetails.PropertyChanged += SettingsChangeed;
            _sas.VisibilityConcreteDetails.PropertyChanged += SettingsChangeed;
            _sas.MainElementSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.HostedSteelSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.HostedConcreteSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.RebarsSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.ParallelToViewPlane.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.PerpendicularToViewPlane.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.ParallelBarSetsInView.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.SingleBarInView.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.CommonDimensioningInView.PropertyChanged += SettingsChangeed;

            // Subscribes only the priority items present at this moment. Items added to the list
            // later raise no refresh.
            _sas.DimesnionPrioritys.Priority.ForEach(x => { x.PropertyChanged += SettingsChangeed; });
            _sas.DimesnionPrioritys.NotePositioningSettings.PropertyChanged += SettingsChangeed;

            // Must run after _sas is assigned, because TestInit reads HideOldUiOptions and its
            // final refresh passes SAS.
            TestInit();
        }
        
        /// <summary>
        /// Creates seven nodes and adds them to TreeNodes in this order: main element geometry,
        /// hosted metal details, hosted concrete details, smart dimensions, rebar, dimensioning
        /// priority and note positioning. Each tab provider instance belongs to exactly one node.
        /// </summary>
        void TestInit()
        { 
            var cdv = new CommonDimensioningInViewTabProvider();
            var dru = new DimensioningRulesTabProvider();
            var nsc = new NonStandartCutsTabProvider();
            var stc = new  StandartCutsTabProvider();
            var opn = new OpeningsTabProvider();
            var me = new MeSlitOnEqualityTabProvider();

            var hdcdv = new HdCommonDimensioningInViewTabProvider();
            var hddru = new HdDimensioningRulesTabProvider();
            var hdse = new HdSlitOnEqualityTabProvider();

            var hmcdv = new HmCommonDimensioningInViewTabProvider();
            var hmdru = new HmDimensioningRulesTabProvider();
            var hmse = new HmSlitOnEqualityTabProvider();

            var dim = new SmartDimensioningTabProvider();
            var me_sub = "Main Element Geometry";
            // The node takes its display text, its tabs in the order they are listed, and a tag
            // string. Its icon is a pack URI into this assembly's resources.
            var me_ = new TreeViewNodeProvider(me_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { cdv, dru, nsc, stc, opn, me },"MainElementGeometry") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\MainGeometry.png" };

            var hd_sub = "Hosted Metal Details";
            var hd_ = new TreeViewNodeProvider(hd_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { hdcdv, hddru, hdse }, "HostedNestedDetails") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\HostedDetails.png" };

            var hm_sub = "Hosted Concrete Details";
            var hm_ = new TreeViewNodeProvider(hm_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { hmcdv, hmdru, hmse },"HostedNestedMasses") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\HostedMasses.png" };

            var dim_sub = "Smart Dimensions";
            var dim_ = new TreeViewNodeProvider(dim_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { dim },"SmartDimensions") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\SmartDimensions.png" };

            TreeNodes.Add(me_);
            TreeNodes.Add(hd_);
            TreeNodes.Add(hm_);
            TreeNodes.Add(dim_);

            // The rebar node is built after the first four nodes are added, so it appears fifth in
            // TreeNodes.
            var rebarProvider = new RebarParallelAndPerpendicularTabProvider();       
            var rebarRuleDim = new RebarDimRulesTabProvider();
            var rebarSplitOnEquality = new RebarSplitOnEqualityTabProvider();

            var rPS = new RebarParallelBarSetsInViewTabProvider();
            var rWPloskost = new RebarSingleBarInViewTabProvider();
            

            var reb_sub = "Rebar Bars";
            var reb_ = new TreeViewNodeProvider(reb_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { rebarProvider, rebarRuleDim, rPS, rWPloskost, rebarSplitOnEquality },"Rebar") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\Rebars.png" };

            TreeNodes.Add(reb_);

            var prioWindow = new DimensionPriorityTabProvider();
            var dim_prio_sub = "Dimensioning Priority & Notes";
            var dim_prio_ = new TreeViewNodeProvider(dim_prio_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { prioWindow },"DimPriority") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\DimensioningPriority.png" };
            TreeNodes.Add(dim_prio_);

            var notePS = new NotePositioningTabProvider();
            var notePS_sub = "Note Positioning";
            var notePS_ = new TreeViewNodeProvider(notePS_sub, new ObservableCollectionEx<ITreeViewTabProvider>() { notePS }, "DimPriority") { ImageResourceName = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\NotePositioning.png" };
            TreeNodes.Add(notePS_);

            // These three nodes are still added but are hidden when HideOldUiOptions is true; the
            // other four nodes keep their default visibility.
            hd_.IsVisible = !_sas.HideOldUiOptions;
            hm_.IsVisible = !_sas.HideOldUiOptions;
            reb_.IsVisible = !_sas.HideOldUiOptions;
            // Fills every tab image from the starting settings before any change event fires.
            // SettingsChangeed ignores both arguments, so nulls are fine here.
            SettingsChangeed(null, null);
               
        }

        /// <summary>
        /// For each tab, finds a public method named RefreshTabImages and invokes it with SAS. Tabs
        /// without that method return null and are skipped. A failure in one tab is caught by the
        /// inner try and does not stop the others. Such failures include an ambiguous overload, an
        /// argument type mismatch, or an exception thrown inside the method, which reflection wraps
        /// in a TargetInvocationException. The outer try covers errors while enumerating the nodes
        /// or their tabs.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                foreach (var node in TreeNodes)
                {
                    foreach (var tab in node.TabsProvider)
                    {
                        try
                        {
                            var meth = tab.GetType().GetMethod("RefreshTabImages");
                            meth?.Invoke(tab, new object[] { SAS });
                            
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
    }
    /// <summary>
    /// Its side image reflects which dimensioning priority item is currently selected.
    /// </summary>
    public class DimensionPriorityTabProvider : TreeViewTabProviderBase
    {
        public DimensionPriorityTabProvider()
        {
            TAG = "DimensioningPriority";
            DisplayName = "Dimensioning Priority and Notes";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimensionPrioritySide.png";
            TabInnerImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\DimensioningPriority.png";
        }
        /// <summary>
        /// Takes the first item with IsSelected true, in list order, and adds a suffix for its item
        /// type. For example, a selected Openings item gives DimensionPrioritySideOO.png.
        /// HostedElements and HostedSteelElements both give the HE suffix. If nothing is selected,
        /// or the type has no suffix, the name stays DimensionPrioritySide.png, which matches the
        /// constructor's default image.
        /// </summary>
        public void RefreshTabImages(EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            try
            {
                var n = "DimensionPrioritySide";
                // If this inner lookup throws, for example because settings or its priority list
                // is null, the base name is still used below.
                try
                {
                    var t = settings.DimesnionPrioritys.Priority.Find(x => x.IsSelected == true);
                    if (t != null)
                    {
                        switch (t.Item)
                        {
                            case DimensionableItemType.Unknown:
                                break;
                            case DimensionableItemType.HostedElements:
                                n += "HE";
                                break;
                            case DimensionableItemType.Openings:
                                n += "OO";
                                break;
                            case DimensionableItemType.ClosedLoopHoles:
                                n += "HH";
                                break;
                            case DimensionableItemType.HoleFromDwg:
                                break;
                            case DimensionableItemType.CutByLowerLevel:
                                break;
                            case DimensionableItemType.CutByHigherLevel:
                                break;
                            case DimensionableItemType.CutByConnect:
                                break;
                            case DimensionableItemType.TotalDimenison:
                                n += "TD";
                                break;
                            case DimensionableItemType.CutOpeningByDepth:
                                n += "SC";
                                break;
                            case DimensionableItemType.CutOpeningNonStandart:
                                n += "NC";
                                break;
                            case DimensionableItemType.CutBySecondaryAxisLenI_Max:
                                break;
                            case DimensionableItemType.CutBySecondaryAxisLenU_Max:
                                break;
                            case DimensionableItemType.CutBySecondaryAxisLenUV_Max:
                                break;
                            case DimensionableItemType.CutBySecondaryAxisLenW_Max:
                                break;
                            case DimensionableItemType.HostedSteelElements:
                                n += "HE";
                                break;
                            case DimensionableItemType.HostedMasses:
                                n += "WS";
                                break;
                            case DimensionableItemType.CutByRoundObject:
                                break;
                            case DimensionableItemType.CutHole:
                                n += "PC";
                                break;
                            case DimensionableItemType.Rebar:
                                n += "RB";
                                break;
                            default:
                                break;
                        }
                    }

                }
                catch { }

                // TabOutterImage is assigned even when the lookup above failed, so the tab falls
                // back to the base side image instead of keeping a stale one.
                TabOutterImage = $"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\{n}.png";
            }
            catch { }
        }
    }
    /// <summary>
    /// The constructor sets no inner image, so TabInnerImage stays unset until the first refresh.
    /// </summary>
    public class NotePositioningTabProvider : TreeViewTabProviderBase
    {
        public NotePositioningTabProvider()
        {
            TAG = "NotesPositioning";
            DisplayName = "Note Positioning";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\NotePositioningSide.png";
        }
        /// <summary>
        /// Suffixes are added in the fixed order T, B, L, R, then C. The four side flags count only
        /// when PutNoteUnderlines is true. For example, underlines on with Top and Right set and
        /// corners joined gives NotePositioningTRC.png. Underlines off with corners joined gives
        /// NotePositioningC.png.
        /// </summary>
        public void RefreshTabImages(EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            try
            {
                string n = "NotePositioning";
                if(settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines)
                {
                    if(settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineTop)
                    {
                        n += "T";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineBottom)
                    {
                        n += "B";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineLeft)
                    {
                        n += "L";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineRight)
                    {
                        n += "R";
                    }
                }
                if (settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                {
                    n += "C";
                }
                n += ".png";
                // If any settings access above throws, the catch leaves TabInnerImage at its
                // previous value.
                TabInnerImage = $"..\\Resources\\Images\\SM\\Tabs\\{n}";
            }
            catch { }
        }
    }
    public class OpeningsSettings
    {
        string CurrentNode = "Main";
        string CurrentTab = "InView";
    }
    public class CommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public CommonDimensioningInViewTabProvider()
        {
            TAG = "CommonDimensioningInView";
            DisplayName = "Common Dimensioning in View";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\CommonDimensioningSide.png";
        }
        /// <summary>
        /// Adds F, S and B in that order for each main element view that is enabled. For example,
        /// Front and Back without Side gives CommonDimensioningFB.png, and none of them gives
        /// CommonDimensioning.png.
        /// </summary>
        public void RefreshTabImages(EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            try
            {
                string n = "CommonDimensioning";
                if (settings.MainElementPriorities.Front()) { n += "F"; }
                if (settings.MainElementPriorities.Side()) { n += "S"; }
                if (settings.MainElementPriorities.Back()) { n += "B"; }
                n += ".png";

                TabInnerImage = $"..\\Resources\\Images\\SM\\Tabs\\{n}";
            }
            catch { }
        }
    }
    public class DimensioningRulesTabProvider : TreeViewTabProviderBase
    {
        public DimensioningRulesTabProvider()
        {
            TAG = "DimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimensioningRulesSide.png";
        }
        public void RefreshTabImages(EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            try
            {
                string n = "DimensioningRules";
                // Both checks compare the same value, so at most one suffix is added. Any other
                // positioning rule leaves DimensioningRules.png.
                if (settings.PositioningRule == DimensionPositioningRules.TopLeft) { n += "TL"; }
                if (settings.PositioningRule == DimensionPositioningRules.NoRule) { n += "NS"; }
                n += ".png";
                TabInnerImage = $"..\\Resources\\Images\\SM\\Tabs\\{n}";
            }
            catch { }
        }
    }
    public class NonStandartCutsTabProvider : TreeViewTabProviderBase
    {
        public NonStandartCutsTabProvider()
        {
            TAG = "NonStandartCuts";
            DisplayName = "NonStandardCuts";
            TabOutterImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\NonStandartCutsSide.png";
        }
        /// <summary>
        /// The positioning-rule suffix and the join suffix are chosen independently. For example,
        /// TopLeft with JoinNonStandartCuts set gives NonStandartCutsTLJ.png, and NoRule without it
        /// gives NonStandartCutsNS.png.
        /// </summary>
        public void RefreshTabImages(EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            try
            {
                string n = "NonStandartCuts";
                if (settings.PositioningRule == DimensionPositioningRules.TopLeft) { n += "TL"; }
                else
                if (settings.PositioningRule == DimensionPositioningRules.NoRule) { n += "NS"; }
                // The J suffix always comes after any rule suffix, so the image names on disk must
                // follow that order.
                if (settings.JoinNonStandartCuts) { n += "J"; }
                n += ".png";

                TabInnerImage = $"..\\Resources\\Images\\SM\\Tabs\\{n}";
            }
            catch { }
        }
    }
}
