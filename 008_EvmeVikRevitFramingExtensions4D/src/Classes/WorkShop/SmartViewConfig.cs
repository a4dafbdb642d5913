/*
 * Holds the assembly view settings for the framing tools: which assembly views to create, the
 * templates each one uses, and a set of switches for orientation, isolation, tagging and cropping.
 * The whole object is saved to and loaded from an XML file with XmlSerializer. GetConfig loads the
 * saved file, or a library copy if that fails, or builds defaults through InitDefault. It then
 * trims view names in PostGet and fills every item's template choices from the Revit document
 * through SetAllViewTemplates. Callers look up the item for a given Revit view through
 * GetViewParameters and can check the item list for duplicates with IsAllItemsUniquelyComparable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Element = Autodesk.Revit.DB.Element;
using EvmeVik.Revit.Extentions.Utilities;
using Ac.Mui;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Utilities.UnitUtilities;
using Autodesk.Revit.DB.Structure;
using Castle.Core.Internal;
using EvmeVik.CollectionExtensions;
using View = Autodesk.Revit.DB.View;
using System.ComponentModel;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// XmlInclude registers the sheet item type with XmlSerializer so SheetConfig can be written
    /// and read back. Properties marked XmlIgnore are not written, so after loading they hold their
    /// field defaults or computed values.
    /// </summary>
    [XmlInclude(typeof(AssemblyViewSheetConfigItem))]
    public class SmartViewConfig : IRuleParameterExtendedProvider, INotifyPropertyChanged, IViewConfig
    {
        [XmlIgnore]
        public Document Doc { get; set; }

        /// <summary>
        /// The ordered list of view items. It is null until InitDefault runs or deserialization
        /// sets it, and most methods here assume it is non-null.
        /// </summary>
        private ObservableCollection<SmartViewConfigItem> _assemblyViewConfigItems;
        private AssemblyViewSheetConfigItem _sheetConfig;

        /// <summary>
        /// Created at construction so the constructor can remove the assembly-only naming
        /// parameters from it before any caller sees it.
        /// </summary>
        private DetailViewNameModel _detailViewNameSettings = new DetailViewNameModel();

        private bool _flipFrontView;
        private bool _createDetailViewsOnlyForPrimaryAssembly;
        /// <summary>
        /// These two flags default to true, so they are on for a new config and for a file that
        /// omits them.
        /// </summary>
        private bool _createDetailViewsLaterWithOtherCommand = true;
        private bool _persistConfigurationAssemblyWasCreatedWith = true;

        private bool _insertGravityPoint;

        private bool _reverseFrontBackViews;
        private bool _reverseFloorTopBottomViews;
        private bool _reverseGenericModelTopBottomViews;

        private bool _includeOpeningsToAssembly;

        private bool _rotateViews90;

        private bool _isolateSelected;
        private bool _isolateSelectedCategories;
        private bool _includeHostedElements;
        private bool _cropRegionVisible;
        private bool _isVisible = true;

        private ViewSectionRotation _viewSectionRotationType;
        /// <summary>
        /// INVALID is the value when no stud type has been chosen or loaded.
        /// </summary>
        private StudType _studsType = StudType.INVALID;

        private bool _tagWithLeaders;

        private bool _extendViewers;
        private bool _shrinkViewers;

        /// <summary>
        /// With the separation flag false, this bare file name is passed to ApplicationData, which
        /// resolves its location. With the flag true, it is put under a Metric or Imperial
        /// subfolder chosen by the current display units.
        /// </summary>
        private static string _configFileName = "AssemblyViewsConfig.xml";
        public static bool ASSEMBLY_VIEW_CONFIGS_SPARATE_FOR_METRIC_IMPERIAL = false;

        /// <summary>
        /// Both crop values are XmlIgnore, so a loaded config always starts with 1.5 and 2 unless
        /// code sets them at runtime.
        /// </summary>
        private double _cropViewExtensionFactor = 1.5;
        private int _cropViewNumberOfDiemnsions = 2;



        #region CTOR

        /// <summary>
        /// XmlSerializer also calls this constructor before it sets properties, so the default
        /// naming model is stripped even when a file is loaded.
        /// </summary>
        public SmartViewConfig()
        {
            var availableItems = _detailViewNameSettings.AvailableItems;
            RemoveNonSmartViewDetailViewAvailableItems(ref availableItems);
            _detailViewNameSettings.AvailableItems = availableItems;
        }

        /// <summary>
        /// Removes non smart view detail view available items.
        /// </summary>
        /// <param name="availableItems">The available items.</param>
        private static void RemoveNonSmartViewDetailViewAvailableItems(ref TrulyObservableCollection<DetailViewNameParameterItem> availableItems)
        {
            // Runs from the end so RemoveAt does not shift items that are still to be checked. For
            // example, [AssemblyMark, AssemblyName, X] keeps X at i=2, then removes index 1 and
            // index 0, which leaves [X].
            for (int i = availableItems.Count - 1; i >= 0; i--)
            {
                if (availableItems[i].Parameter == DetailViewNameParameterItemType.AssemblyMark ||
                    availableItems[i].Parameter == DetailViewNameParameterItemType.AssemblyName)
                {
                    availableItems.RemoveAt(i);
                }
            }
        }
        #endregion

        #region Properties

        public AssemblyViewSheetConfigItem SheetConfig
        {
            get { return _sheetConfig; }
            set { _sheetConfig = value; }
        }

        public ObservableCollection<SmartViewConfigItem> AssemblyViewConfigItems
        {
            get
            {
                return _assemblyViewConfigItems;
            }
            set
            {
                _assemblyViewConfigItems = value;
            }

        }

        [XmlIgnore]
        public IList<SmartViewConfigItem> IListViewConfigItems
        {
            get
            {
                return _assemblyViewConfigItems;
            }
        }

        /// <summary>
        /// Deserialized or replaced naming models go through the same stripping, and then the
        /// selected items are brought in line with the reduced available list. A null value throws
        /// on the first access.
        /// </summary>
        public DetailViewNameModel DetailViewNameSettings
        {
            get { return _detailViewNameSettings; }
            set
            {
                var availableItems = value.AvailableItems;
                RemoveNonSmartViewDetailViewAvailableItems(ref availableItems);
                value.AvailableItems = availableItems;

                _detailViewNameSettings = value;
                _detailViewNameSettings.SynchronizeSelectedWithAvailabale();
            }
        }


        #endregion

        #region Init

        /// <summary>
        /// Builds the default config: a sheet item kept apart from the list, plus seven view items
        /// in a fixed order (3D, plan, two sections, front, back and top elevations). Every item is
        /// set to be created and has no section rotation. Templates are not assigned here;
        /// GetConfig calls SetAllViewTemplates afterwards.
        /// </summary>
        public void InitDefault(Document doc)
        {
            _assemblyViewConfigItems = new ObservableCollection<SmartViewConfigItem>();

            //сначала инициируем те, которые надо
            _sheetConfig = new AssemblyViewSheetConfigItem(
                null, RevitAssemblyViewType.Sheet, true, RevitAssemblyViewType.Sheet.GetDescription(), doc, null, false);

            var isCreateView = Convert.ToBoolean(true);

            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.TreeDOrtho, isCreateView,
                RevitAssemblyViewType.TreeDOrtho.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.PlanDetail, isCreateView,
                RevitAssemblyViewType.PlanDetail.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.DetailSectionA, isCreateView,
                RevitAssemblyViewType.DetailSectionA.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.DetailSectionB, isCreateView,
                RevitAssemblyViewType.DetailSectionB.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.ElevationFront, isCreateView,
                RevitAssemblyViewType.ElevationFront.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.ElevationBack, isCreateView,
                RevitAssemblyViewType.ElevationBack.GetDescription()));
            _assemblyViewConfigItems.Add(new SmartViewConfigItem(RevitAssemblyViewType.ElevationTop, isCreateView,
                RevitAssemblyViewType.ElevationTop.GetDescription()));

            _assemblyViewConfigItems.ForEach(x =>
            {
                x.ViewSectionRotationType = ViewSectionRotation.None;
            });


        }

        /// <summary>
        /// View templates are filled before view type templates. Each step catches its own
        /// exceptions, so a failure in the first does not stop the second.
        /// </summary>
        public void SetAllViewTemplates(Document doc)
        {
            GetViewTemplates(doc);
            GetViewTypeTemplates(doc);
        }

        /// <summary>
        /// Gives every item without a ViewTemplate a new one for its view type, then hands each
        /// item the full list of document templates so it can resolve its choice.
        /// </summary>
        private void GetViewTemplates(Document doc)
        {
            try
            {
                List<ElementAndIdAndName> AllTemplates = new List<ElementAndIdAndName>();

                //Init AllViewTemplate
                AllTemplates = InitAllViewTemplates(doc);

                // Null items are skipped here, but the later ForEach touches every item, so a null
                // entry throws there and the whole method stops silently in the catch.
                var customElevationTemplates = _assemblyViewConfigItems.Where(x => x != null && x.ViewTemplate == null);

                if (customElevationTemplates != null)
                    foreach (SmartViewConfigItem configItem in customElevationTemplates)
                    {
                        configItem.ViewTemplate = new ViewTemplateConfigItem(configItem.AssemblieViewType);
                    }

                _assemblyViewConfigItems.ForEach(x =>
                {
                    x.ViewTemplate.SetAllViewTemplates(doc, AllTemplates, x.AssemblieViewType);
                });
            }
            catch { }
        }

        /// <summary>
        /// Assigns view family types to items that have none or have Id -1. Plan, plan-up, top and
        /// bottom elevation items prefer the first "Detail View" family type. Any other unset item
        /// gets the first type in the project. Each item then receives its list of choices.
        /// </summary>
        private void GetViewTypeTemplates(Document doc)
        {
            try
            {
                var allTemplates = ViewTypeConfigItem.GetAllTemplatesInProject(doc, false);

                List<ElementAndIdAndName> customDetailViewTemplates = null;


                // The Where query is deferred and runs again on each foreach. Items given a detail
                // view type in the first loop no longer match, so the second loop only reaches
                // items that are still unset.
                var customElevationTemplates = _assemblyViewConfigItems.Where(x => x != null && (x.ViewTypeTemplate==null || x.ViewTypeTemplate.Id == -1));

                

                var detailViewTemplates = allTemplates.Where(x => x.Elem is ViewFamilyType && ((ViewFamilyType)x.Elem).FamilyName == "Detail View").ToList();

                if (detailViewTemplates != null && detailViewTemplates.Count > 0)
                {
                    // Every matching plan or top/bottom item gets the same first detail view
                    // family type, so the default for all four view kinds is one type.
                    var first = detailViewTemplates.FirstOrDefault().ElementID;

                    foreach (SmartViewConfigItem configItem in customElevationTemplates)
                    {
                        if (configItem.AssemblieViewType == RevitAssemblyViewType.PlanDetail ||
                            configItem.AssemblieViewType == RevitAssemblyViewType.PlanDetailUp ||
                            configItem.AssemblieViewType == RevitAssemblyViewType.ElevationTop ||
                            configItem.AssemblieViewType == RevitAssemblyViewType.ElevationBottom)
                        { configItem.ViewTypeTemplate = new ViewTypeConfigItem(first); }
                    }

                    // Keeping this list makes the four plan and top/bottom view kinds offer only
                    // detail view family types. When the document has none, they fall back to all
                    // types.
                    customDetailViewTemplates = detailViewTemplates;
                }

                foreach (SmartViewConfigItem configItem in customElevationTemplates)
                {
                    if (configItem != null)
                        if (configItem.ViewTypeTemplate == null || configItem.ViewTypeTemplate.Id == -1)
                            configItem.ViewTypeTemplate = new ViewTypeConfigItem(allTemplates.FirstOrDefault().ElementID);
                }

                _assemblyViewConfigItems.Where(x => x.AssemblieViewType == RevitAssemblyViewType.PlanDetail ||
                                                    x.AssemblieViewType == RevitAssemblyViewType.PlanDetailUp ||
                                                    x.AssemblieViewType == RevitAssemblyViewType.ElevationTop ||
                                                    x.AssemblieViewType == RevitAssemblyViewType.ElevationBottom)
                    .ForEach(x =>
                    {
                        x.ViewTypeTemplate.SetTemplates(customDetailViewTemplates ?? allTemplates, doc);
                    });

                // Items whose choice list is still empty, which covers all kinds other than the
                // four above, get the full list of family types.
                _assemblyViewConfigItems.Where(x => x.ViewTypeTemplate.AllTemplates == null || x.ViewTypeTemplate.AllTemplates.Count==0)
                    .ForEach(x =>
                    {
                        x.ViewTypeTemplate.SetTemplates(allTemplates, doc);
                    });

            }
            catch { }
        }

        /// <summary>
        /// The parameter is used only for dimensioning choices. It is then replaced by the
        /// repository's tagging configs, so the caller's list never reaches tagging.
        /// </summary>
        public void SetAllDimensioningAndTaggingTemplates(List<GuidAndName> allTemplates)
        {
            try
            {
                // Gives each item that has no dimensioning template a new empty one, so the
                // following ForEach can fill its choices.
                var customElevationTemplates = _assemblyViewConfigItems.Where(x => x != null && x.DimensioningTemplate == null);
                if (customElevationTemplates != null)
                    foreach (SmartViewConfigItem configItem in customElevationTemplates)
                    {
                        configItem.DimensioningTemplate = new DimensioningConfigItem();
                    }

                _assemblyViewConfigItems.ForEach(x =>
                {
                    x.DimensioningTemplate.SetAllTemplates(allTemplates);
                });

                // Init AllTaggingTemplates
                allTemplates = TaggingRepository.GetAllTaggingConfigs();
                _assemblyViewConfigItems.ForEach(x =>
                {
                    x.SetAllTaggingTemplates(allTemplates);
                });
            }
            catch { }
        }

        /// <summary>
        /// Each list comes from GlobalCache under its own key and is built by
        /// InitAllViewTemplatesInner only on a cache miss. The result is the first list minus any
        /// entries also found in the other two.
        /// </summary>
        public static List<ElementAndIdAndName> InitAllViewTemplates(Document doc)
        {
            List<ElementAndIdAndName> allTemplates = GlobalCache.CacheManager.Get(
                WorkshopCache.AllViewTemplatesKey,
                () => InitAllViewTemplatesInner(doc));
            List<ElementAndIdAndName> allScheduleTemplates = GlobalCache.CacheManager.Get(
                WorkshopCache.AllScheduleViewTemplatesKey,
                () => InitAllViewTemplatesInner(doc));
            List<ElementAndIdAndName> allLegendsTemplates = GlobalCache.CacheManager.Get(
                WorkshopCache.AllLegendsViewTemplatesKey,
                () => InitAllViewTemplatesInner(doc));

            return allTemplates.Except(allScheduleTemplates).Except(allLegendsTemplates).ToList();
        }

        /// <summary>
        /// Builds a list from the document's view templates. Templates with blank names are
        /// skipped, the no-template entry is added, and the list is sorted by name. For example,
        /// templates "B", "" and "A" give "A", "B" and the localized no-template caption, ordered
        /// by name.
        /// </summary>
        public static List<ElementAndIdAndName> InitAllViewTemplatesInner(Document doc)
        {
            List<ElementAndIdAndName> allTemplates = new List<ElementAndIdAndName>();

            List<View> templates = ViewUtils.GetViewTemplatesInDocument(doc);
            if (templates != null && templates.Count > 0)
            {
                foreach (View template in templates)
                {
                    if (!String.IsNullOrWhiteSpace(template.Name))
                    {
                        allTemplates.Add(new ElementAndIdAndName(template));
                    }

                }
            }



            // Any real entry with the invalid id is removed first, so the placeholder added next
            // is the only one that carries InvalidElementId.
            allTemplates.RemoveAll(x => x.ElementID == ElementId.InvalidElementId);
            allTemplates.Add(new ElementAndIdAndName(null, ElementId.InvalidElementId, Localization.GetString("globalCaptionNoTemplate", "-- No Template --")));

            allTemplates = allTemplates.OrderBy(x => x.Name).ToList();

            return allTemplates;
        }

        #endregion

        #region Persist And Create

        /// <summary>
        /// Persists this instance.
        /// </summary>
        public bool Persist()
        {
            // Every exception during serialization is caught, so the method returns true whether
            // or not the file was written.
            try
            {
                if (ASSEMBLY_VIEW_CONFIGS_SPARATE_FOR_METRIC_IMPERIAL)
                {
                    String result = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Metric" + "\\" + _configFileName;
                    if (GLOBAL_PARAMETERS.DUT == DisplayUnit.IMPERIAL)
                    {
                        result = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Imperial" + "\\" + _configFileName;
                    }

                    ApplicationData.SerializeXmlWithPath(this, result);
                }
                else
                {
                    ApplicationData.SerializeXml(this, _configFileName);
                }
                
            }
            catch
            {
            }


            return true;
        }

        /// <summary>
        /// Uses the same folder rule as Persist: Metric by default, Imperial only when the current
        /// display unit is imperial.
        /// </summary>
        public static String GetPathToMetricImperial(String fileName)
        {
            String result = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Metric" + "\\" + fileName;
            if (GLOBAL_PARAMETERS.DUT == DisplayUnit.IMPERIAL)
            {
                result = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Imperial" + "\\" + fileName;
            }
            return result;
        }
        /// <summary>
        /// Gets the config.
        /// </summary>
        /// <returns></returns>
        public static SmartViewConfig GetConfig(Document doc)
        {
            // Loading order: the user file first, then a copy under the configured library path if
            // that gives null. When a config is found, each item is bound to the document, names
            // are trimmed and templates are filled. If nothing loads or anything throws, a default
            // config is built and goes through the same PostGet and template steps.
            try
            {
                SmartViewConfig config = null;
                if (ASSEMBLY_VIEW_CONFIGS_SPARATE_FOR_METRIC_IMPERIAL)
                {
                    // In this branch the file name is written out again instead of using
                    // _configFileName.
                    String filePathMetricImperial = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Metric" + "\\" + "AssemblyViewsConfig.xml";
                    if (GLOBAL_PARAMETERS.DUT == DisplayUnit.IMPERIAL)
                    {
                        filePathMetricImperial = ApplicationData.GetApplicationDataAndToolFolder() + "\\" + "Imperial" + "\\" + "AssemblyViewsConfig.xml";
                    }

                    config = ApplicationData.DeserializeXml(typeof(SmartViewConfig), filePathMetricImperial) as SmartViewConfig;
                    if (config == null)
                    {
                        try
                        {
                            // The two branches read different app-domain keys and build their
                            // paths differently: this one appends the file name to the full
                            // library path, while the else branch adds a Metric subfolder.
                            filePathMetricImperial = ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.4MG.LibraryPathFull", "") + "\\" + "AssemblyViewsConfig.xml";

                            config = ApplicationData.DeserializeXml(typeof(SmartViewConfig), filePathMetricImperial) as SmartViewConfig;
                        }
                        catch { }
                    }
                }
                else
                {
                    config = ApplicationData.DeserializeXml(typeof(SmartViewConfig), _configFileName) as SmartViewConfig;
                    if (config == null)
                    {
                        try
                        {
                            String filePathMetricImperial = ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.4MG.LibraryPath", "") + "Metric\\AssemblyViewsConfig.xml";

                            config = ApplicationData.DeserializeXml(typeof(SmartViewConfig), filePathMetricImperial) as SmartViewConfig;
                        }
                        catch { }
                    }
                }

                if (config != null)
                {
                    try
                    {
                        // SetDoc failures are caught separately, so one item that cannot bind to
                        // the document does not throw away the loaded config.
                        config.AssemblyViewConfigItems.ForEach(x => x.SetDoc(doc));
                    }
                    catch { }
                    PostGet(config, doc);
                    config.SetAllViewTemplates(doc);
                    return config;
                }
            }
            catch { }
            // Reached when no file gave a config or when any step above threw.
            SmartViewConfig result = new SmartViewConfig();
            result.InitDefault(doc);
            PostGet(result, doc);
            result.SetAllViewTemplates(doc);

            return result;

        }

        /// <summary>
        /// Backward compatibility and checking
        /// </summary>
        /// <param name="fromXml"></param>
        public static void PostGet(SmartViewConfig fromXml, Document doc)
        {
            try
            {
                fromXml.AssemblyViewConfigItems.ForEach(x =>
                    {
                        if (x != null && x.ViewName != null)
                            x.ViewName = x.ViewName.Trim();
                    });

            }
            catch
            {
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        [XmlIgnore]
        public string GroupName
        {
            // Fixed value. The setter does nothing, so assigned values are dropped, and XmlIgnore
            // keeps it out of the file.
            get { return "Assembly"; }
            set { }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IRuleParameterExtendedProvider Members

        [XmlIgnore]
        public string TAG
        {
            // Always the same as GroupName, and assignments are ignored.
            get { return GroupName; }
            set { }
        }
        public string DisplayName { get; set; }

        public StudType StudsType
        {
            get { return _studsType; }
            set { _studsType = value; }
        }

        public bool FlipFrontView
        {
            get { return _flipFrontView; }
            set { _flipFrontView = value; }
        }

        public bool InsertGravityPoint
        {
            get { return _insertGravityPoint; }
            set { _insertGravityPoint = value; }
        }

        /// <summary>
        /// Only some setters raise PropertyChanged. The plain ones, such as StudsType or
        /// FlipFrontView, do not notify a bound view when changed in code.
        /// </summary>
        public bool ReverseFrontBackViews
        {
            get { return _reverseFrontBackViews; }
            set
            {
                _reverseFrontBackViews = value;

                OnPropertyChanged("ReverseFrontBackViews");
            }
        }
        public bool ReverseFloorTopBottomViews
        {
            get { return _reverseFloorTopBottomViews; }
            set
            {
                _reverseFloorTopBottomViews = value;
                OnPropertyChanged("ReverseFloorTopBottomViews");
            }
        }
        public bool ReverseGenericModelTopBottomViews
        {
            get { return _reverseGenericModelTopBottomViews; }
            set
            {
                _reverseGenericModelTopBottomViews = value;
                OnPropertyChanged("ReverseGenericModelTopBottomViews");
            }
        }

        [XmlIgnore]
        public double CropViewExtensionFactor
        {
            get { return _cropViewExtensionFactor; }
            set { _cropViewExtensionFactor = value; }
        }

        [XmlIgnore]
        public int CropViewNumberOfDiemnsions
        {
            get { return _cropViewNumberOfDiemnsions; }
            set { _cropViewNumberOfDiemnsions = value; }
        }

        public bool TagWithLeaders
        {
            get { return _tagWithLeaders; }
            set { _tagWithLeaders = value; }
        }

        /// <summary>
        /// Turning isolation off also clears DimensionIsolatedElement. Either way the computed
        /// visibility is re-announced, since it depends on this flag.
        /// </summary>
        public bool IsolateSelected
        {
            get { return _isolateSelected; }
            set
            {
                _isolateSelected = value;
                if (!_isolateSelected)
                {
                    DimensionIsolatedElement = false;
                    OnPropertyChanged("DimensionIsolatedElement");
                }

                OnPropertyChanged("DimensionIsolatedElementVisibility");
            }
        }

        /// <summary>
        /// Isolating by categories turns off dimensioning of the isolated element. The visibility
        /// below is true only when isolating selected elements without categories.
        /// </summary>
        public bool IsolateSelectedCategories
        {
            get { return _isolateSelectedCategories; }
            set
            {
                _isolateSelectedCategories = value;
                if (_isolateSelectedCategories)
                {
                    DimensionIsolatedElement = false;
                    OnPropertyChanged("DimensionIsolatedElement");
                }

                OnPropertyChanged("DimensionIsolatedElementVisibility");
            }
        }
        public bool IncludeHostedElements
        {
            get { return _includeHostedElements; }
            set { _includeHostedElements = value; }
        }

        public bool CropRegionVisible
        {
            get { return _cropRegionVisible; }
            set { _cropRegionVisible = value; }
        }

        public bool IgnoreIdentical { get; set; }
        /// <summary>
        /// A plain auto property, so the isolation setters change it without raising its own
        /// notification; they raise it themselves.
        /// </summary>
        public bool DimensionIsolatedElement { get; set; }

        [XmlIgnore]
        public bool DimensionIsolatedElementVisibility { get { return IsolateSelected && !IsolateSelectedCategories; } }

        /// <summary>
        /// ExtendViewers and ShrinkViewers exclude each other. Setting one to true clears the other
        /// through its setter, which raises the other's notification. The chain ends because the
        /// cleared setter receives false.
        /// </summary>
        public bool ExtendViewers
        {
            get { return _extendViewers; }
            set
            {
                _extendViewers = value;
                if (value && ShrinkViewers)
                {
                    ShrinkViewers = false;
                }
                OnPropertyChanged("ExtendViewers");
            }
        }
        public bool ShrinkViewers
        {
            get { return _shrinkViewers; }
            set
            {
                _shrinkViewers = value;
                if (value && ExtendViewers)
                {
                    ExtendViewers = false;
                }
                OnPropertyChanged("ShrinkViewers");
            }
        }
        public bool RotateViews90
        {
            get { return _rotateViews90; }
            set { _rotateViews90 = value; }
        }
        public ViewSectionRotation ViewSectionRotationType
        {
            get { return _viewSectionRotationType; }
            set
            {
                _viewSectionRotationType = value;
                // The stored value is whatever MigrateMinusRotate180IfNeeded returns for the
                // input, so reading the property back may not give the assigned value.
                _viewSectionRotationType = _viewSectionRotationType.MigrateMinusRotate180IfNeeded();

                OnPropertyChanged("ViewSectionRotationType");
            }
        }

        public bool CreateDetailViewsOnlyForPrimaryAssembly
        {
            get { return _createDetailViewsOnlyForPrimaryAssembly; }
            set { _createDetailViewsOnlyForPrimaryAssembly = value; }
        }

        public bool CreateDetailViewsLaterWithOtherCommand
        {
            get { return _createDetailViewsLaterWithOtherCommand; }
            set { _createDetailViewsLaterWithOtherCommand = value; }
        }

        public bool PersistConfigurationAssemblyWasCreatedWith
        {
            get { return _persistConfigurationAssemblyWasCreatedWith; }
            set { _persistConfigurationAssemblyWasCreatedWith = value; }
        }
        public bool IncludeOpeningsToAssembly
        {
            get { return _includeOpeningsToAssembly; }
            set { _includeOpeningsToAssembly = value; }
        }

        public bool Lock3DViews { get; set; }
        public bool Sync3DViewsOrientationFromTemplate { get; set; }
        public bool MoveSectionsBetweenAssemblieAndFirstDiemnsionInFrontView { get; set; }
        public bool PlaceSpotDimensionsInFrontView { get; set; }

        #endregion IRuleParameterExtendedProvider Members
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a null call.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }




        /// <summary>
        /// Find Config Item
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public SmartViewConfigItem GetViewParameters(View v)
        {
            // Returns null when nothing matches or any step throws, including when First finds no
            // item in the non-framing branch.
            try
            {
                if (UniqueComparer.IsFramingTool && v != null)
                {
                    // In the framing tool the lookup goes through data persisted on the view,
                    // which stays valid between sessions, unlike the view's element id.
                    return this.GetViewParameters(AssemblyViewInfo.GetPersisted(v), v);
                }
                else
                {
                    return AssemblyViewConfigItems.First(x => UniqueComparer.IsEqual(x, v));
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Exposes the typed lookup through the IViewConfig interface without changing the result.
        /// </summary>
        public IViewConfigItem GetIViewParameters(Autodesk.Revit.DB.View v)
        {
            return GetViewParameters(v);
        }

        /// <summary>
        /// Find Config Item based on Persistent(!Valid between sessions as opposed to standard View.Id)
        /// </summary>
        /// <param name="viewInfo"></param>
        /// <returns></returns>
        private SmartViewConfigItem GetViewParameters(AssemblyViewInfo viewInfo, View v)
        {
            // Returns null when viewInfo is null, when nothing matches, or when several items
            // match and none has the persisted view template id.
            try
            {
                if (viewInfo != null)
                {
                    var items =
                        AssemblyViewConfigItems.ToList().FindAll(x => UniqueComparer.IsEqual(x, v));
                    if (items.Any())
                    {
                        if (items.Count == 1)
                        {
                            return items.First();
                        }
                        else
                        {
                            // Several items can compare equal to one view. The tie is broken by
                            // the view template recorded with the view, and the first item using
                            // that template wins.
                            var tempListBest = items.FindAll(x =>
                                x.ViewTemplate != null && x.ViewTemplate.ViewTemplateID == viewInfo.ViewTemplateId);
                            if (tempListBest.Any())
                                return tempListBest.First();
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Marks every item that duplicates another and returns false after showing a warning if
        /// any exist. Two items are duplicates when both are set to create a free view, neither is
        /// Invalid or Legend, the comparer matches them and they share the same view template id.
        /// Errors are caught and give true.
        /// </summary>
        public bool IsAllItemsUniquelyComparable()
        {
            try
            {
                var comparer = UniqueComparer.GetComparer();
                // Flags are reset first, so marks from an earlier run do not survive once the
                // items have been changed.
                AssemblyViewConfigItems.ForEach(x => x.IsDuplicateConfigItem = false);
                bool findDuplicate = false;
                for (int i = 0; i < AssemblyViewConfigItems.Count; i++)
                {
                    var currentConfigItem = AssemblyViewConfigItems[i];
                    // An item already marked from an earlier pair is skipped as the outer item.
                    // For example, with A, B, C where A and C match, the pair A–C marks both, and
                    // at i=2 C is not checked again.
                    if (!currentConfigItem.IsDuplicateConfigItem && currentConfigItem.CreateFreeView && currentConfigItem.AssemblieViewType != RevitAssemblyViewType.Invalid && currentConfigItem.AssemblieViewType!=RevitAssemblyViewType.Legend)
                    {
                        for (int j = i + 1; j < AssemblyViewConfigItems.Count; j++)
                        {
                            var currentConfigItem1 = AssemblyViewConfigItems[j];
                            if (currentConfigItem1.CreateFreeView && currentConfigItem1.AssemblieViewType != RevitAssemblyViewType.Invalid && currentConfigItem1.AssemblieViewType != RevitAssemblyViewType.Legend)
                                if (comparer(currentConfigItem1, currentConfigItem, null))
                                {
                                    // Views that compare equal are allowed as long as their view
                                    // templates differ, which matches the warning text.
                                    if (currentConfigItem.ViewTemplate.ViewTemplateID == currentConfigItem1.ViewTemplate.ViewTemplateID)
                                    {
                                        findDuplicate = true;
                                        currentConfigItem1.IsDuplicateConfigItem = true;
                                        currentConfigItem.IsDuplicateConfigItem = true;
                                    }
                                }
                        }
                    }
                }

                if (findDuplicate)
                {
                    MessageBoxUtilities.ShowMessage1(Localization.GetString("messageConfigurationContainsDuplicateItemsSmartViews", "Configuration contains duplicate items!\n\nSame views must have different View templates."), System.Windows.Forms.MessageBoxIcon.Warning, true, false);
                    return false;
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Uses the host's parent element; a null framing host gives false.
        /// </summary>
        public bool GetReverseFrontBackViews(FramingHost frameHost)
        {
            return frameHost != null && GetReverseFrontBackViews(frameHost.ParentHost);
        }

        /// <summary>
        /// Front and back are reversed only when the setting is on and the host is a wall. A null
        /// element also gives false, because the type test fails.
        /// </summary>
        public bool GetReverseFrontBackViews(Element frameHost)
        {
            return ReverseFrontBackViews && frameHost is Wall;
        }
    }
}
