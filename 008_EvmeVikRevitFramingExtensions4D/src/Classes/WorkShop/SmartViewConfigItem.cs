/*
 * Holds the settings for creating one assembly view: its kind, name, view family type, view
 * template, dimensioning and tagging choices, free-view flag and section rotation. The settings
 * are XML-serialized and bound to a UI through change notifications. Changing AssemblieViewType
 * updates the name and narrows or reloads the list of selectable view family types.
 * SetViewByConfig applies the stored settings to a Revit view and writes this item's data onto the
 * view. _doc is not serialized, so SetDoc must be called before the view kind changes or settings
 * are applied.
 */
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Lock;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// Registers the derived sheet item type so the XML serializer can read and write it wherever a
    /// SmartViewConfigItem is expected.
    /// </summary>
    [XmlInclude(typeof(AssemblyViewSheetConfigItem))]
    public class SmartViewConfigItem : ViewConfigItem, INotifyPropertyChanged, IDataErrorInfo, IViewConfigItem
    {
        private ViewTypeConfigItem _viewTypeTemplate;
        private bool _isSelected;
        private FrameLayerType _layerType;
        private AssemblyViewViewNumberId _viewNumber;
        private ViewTemplateConfigItem _viewTemplate;
        private DimensioningConfigItem _dimensioningTemplate;
        private TaggingConfigItem _taggingTemplate;

        public ViewTypeConfigItem ViewTypeTemplate
        {
            get { return _viewTypeTemplate; }
            set { _viewTypeTemplate = value; }
        }

        /// <summary>
        /// Not serialized, so after XML loading it stays null until SetDoc is called.
        /// </summary>
        [XmlIgnore]
        public Document _doc { get; set; }

        public void SetDoc(Document doc)
        {
            _doc = doc;
        }

        [XmlIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            set => _isSelected = value;
        }

        [DisplayName("Framing Member")]
        public FrameLayerType LayerType
        {
            get => _layerType;
            set
            {
                _layerType = value;
                OnPropertyChanged(nameof(LayerType));
            }
        }

        /// <summary>
        /// The default is ElevationTop, so the property setter does nothing when later assigned
        /// ElevationTop.
        /// </summary>
        private RevitAssemblyViewType _assemblieViewType = RevitAssemblyViewType.ElevationTop;
        private bool _createFreeView = true;
        private string _viewName = "";

        public SmartViewConfigItem() : base()
        {
        }
        /// <summary>
        /// Конструктор объекта с настройками для создания видов
        /// </summary>
        /// <param name="viewType">Тип создаваемого вида</param>
        /// <param name="createView">Создавать ли вид или только FreeSectionView если есть такая возможность</param>
        /// <param name="viewName">Имя создаваемого вида</param>
        public SmartViewConfigItem(RevitAssemblyViewType viewType, bool createView, string viewName) : this()
        {
            AssemblieViewType = viewType;
            _viewName = viewName;
            _viewTemplate = new ViewTemplateConfigItem(viewType);
            _viewTypeTemplate = new ViewTypeConfigItem(ElementId.InvalidElementId);
            _createFreeView = createView;
        }

        [XmlIgnore]
        public bool IsViewTypeVisible
        {
            get => AssemblieViewType != RevitAssemblyViewType.TreeDOrtho;
        }

        public RevitAssemblyViewType AssemblieViewType
        {
            get => _assemblieViewType;
            set
            {
                // Runs only on a real change; assigning the same kind changes nothing and raises
                // no notifications.
                if (_assemblieViewType != value)
                {
                    _assemblieViewType = value;

                    // With the global flag off, the name is replaced only when blank. With it on,
                    // every non-Sheet kind takes its description as the new name and discards any
                    // custom name.
                    if (!GLOBAL_SETTINGS.ASSEMBLY_VIEW_NAME_CHANGES_ON_VIEW_TYPE_CHANGED)
                    {
                        if (string.IsNullOrWhiteSpace(ViewName))
                        {
                            ViewName = _assemblieViewType.GetDescription();
                        }
                    }
                    else if (AssemblieViewType != RevitAssemblyViewType.Sheet)
                    {
                        string newName = _assemblieViewType.GetDescription();
                        ViewName = newName;
                    }

                    if (ViewTypeTemplate != null && ViewTypeTemplate.AllTemplates != null)
                    {
                        // Plan and elevation kinds keep only view family types whose family name
                        // is "Detail View", and the first one becomes the selected type. If none
                        // match, the list and selection stay as they were.
                        if (AssemblieViewType == RevitAssemblyViewType.PlanDetail
                            || AssemblieViewType == RevitAssemblyViewType.PlanDetailUp
                            || AssemblieViewType == RevitAssemblyViewType.ElevationTop
                            || AssemblieViewType == RevitAssemblyViewType.ElevationBottom)
                        {
                            var list = ViewTypeTemplate.AllTemplates.Where(x => x.Elem is ViewFamilyType v && v.FamilyName == "Detail View").ToList();
                            if (list != null && list.Count > 0)
                            {
                                ViewTypeTemplate.RevitElementId = list.FirstOrDefault().ElementID;


                                ViewTypeTemplate.AllTemplates = null;
                                ViewTypeTemplate.AllTemplates = list;
                            }
                        }
                        else if (ViewTypeTemplate.AllTemplates.Count == 1)
                        {
                            var allTemplatesInner = ViewTypeConfigItem.GetAllTemplatesInProject(_doc, false);
                            ViewTypeTemplate.AllTemplates = allTemplatesInner;
                        }
                    }

                    // ViewName and ViewTypeTemplate may have been changed on fields or sub-objects
                    // without notifying, so the notifications are raised here together.
                    OnPropertyChanged(nameof(ViewName));
                    OnPropertyChanged(nameof(AssemblieViewType));
                    OnPropertyChanged(nameof(IsViewTypeVisible));
                    OnPropertyChanged(nameof(ViewTypeTemplate));
                }
            }
        }

        [DisplayName("Create Free View")]
        public bool CreateFreeView
        {
            get { return _createFreeView; }
            set
            {
                // The check reads the current AssemblieViewType, so that property must be set
                // first or a true value is lost. Any kind other than a section or TreeDOrtho
                // forces false.
                if (AssemblyViewTypeUtiltes.IsSectionView(AssemblieViewType) || AssemblieViewType == RevitAssemblyViewType.TreeDOrtho)
                {
                    _createFreeView = value;
                }
                else
                {
                    _createFreeView = false;
                }


                OnPropertyChanged(nameof(CreateFreeView));
            }
        }

        public AssemblyViewViewNumberId ViewNumber
        {
            get { return _viewNumber; }
            set { _viewNumber = value; OnPropertyChanged(nameof(ViewNumber)); }
        }

        [DisplayName("View Name")]
        public string ViewName
        {
            get
            {
                // Never returns blank. An empty or whitespace name is replaced by the current
                // kind's description and stored. The setter raises no notification.
                if (string.IsNullOrWhiteSpace(_viewName))
                {
                    _viewName = _assemblieViewType.GetDescription();
                }

                return _viewName;

            }
            set { _viewName = value; }
        }

        [DisplayName("View Template")]
        public ViewTemplateConfigItem ViewTemplate
        {
            get { return _viewTemplate; }
            set { _viewTemplate = value; OnPropertyChanged(nameof(ViewTemplate)); }
        }

        public DimensioningConfigItem DimensioningTemplate
        {
            get { return _dimensioningTemplate; }
            set { _dimensioningTemplate = value; OnPropertyChanged(nameof(DimensioningTemplate)); }
        }



        public bool TagOtherCategories
        {
            // A tagging GUID of "-1" counts as no other-category tagging, as does a missing
            // template or GUID.
            get => _taggingTemplate != null && _taggingTemplate.TaggingGUID != null && _taggingTemplate.TaggingGUID.GUID != "-1";
        }



        public TaggingConfigItem TaggingTemplate
        {
            get
            {
                // Created on first read, so callers such as SetAllTaggingTemplates never see null.
                if (_taggingTemplate == null)
                {
                    _taggingTemplate = new TaggingConfigItem();
                }
                return _taggingTemplate;
            }
            set { _taggingTemplate = value; OnPropertyChanged(nameof(TaggingTemplate)); }
        }

        /// <summary>
        /// Присваивает пул семейств меток для выбора в контроле PickTemplatesComboBox. 
        /// </summary>
        /// <param name="allTemplates"></param>
        public void SetAllTaggingTemplates(List<GuidAndName> allTemplates)
        {
            TaggingTemplate.AllTemplates = allTemplates;
        }

        /// <summary>
        /// Validation always reports no errors: an empty object-level message and a null message
        /// for every property.
        /// </summary>
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        public string this[string columnName]
        {
            get
            {
                return null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public bool IsCreateViewOrCreateFreeView()
        {
            // Returns only the free-view flag.
            return CreateFreeView;
        }

        public bool IsCreateViewOrCreateFreeView(WorkshopViewType workshopViewType)
        {
            // Returns true for every workshop view kind except FreeSectionView, which depends on
            // CreateFreeView.
            return workshopViewType != WorkshopViewType.FreeSectionView || CreateFreeView;
        }

        /// <summary>
        /// Присваивает Виду его свойства определенные в ViewConfigItem
        /// </summary>
        /// <param name="view"></param>
        public void SetViewByConfig(View view, SmartViewConfig config, AssemblyData assemblyData = null, bool isUpdate = false, bool allowRotateOfNotrevitViews = true, string viewNamePrefix = "", bool setViewName = true)
        {
            // The steps run in order inside one try block. An exception in any step silently skips
            // every later step, including the type, template and 3D lock.
            try
            {
                if (setViewName)
                {
                    SetViewName(view, ViewName, viewNamePrefix);
                }

                ParameterUtilsAc.SetParameterValue(view.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION_VISIBLE), config.CropRegionVisible);
                SetViewDetail(view, ViewDetailLevel.Fine);
                FillSmartViewTypeParameter(view, true);



                // The view family type is applied before the view template, and the template
                // receives the project's template list loaded through _doc.
                var tty = SmartViewConfig.InitAllViewTemplatesInner(_doc);
                ViewTypeTemplate?.ApplyTo(view);
                ViewTemplate?.ApplyTo(view, tty);

                // Only 3D views get the lock setting from the config.
                if (view is View3D)
                {
                    new ViewLocker().Set3DViewLock(view as View3D, config.Lock3DViews);
                }
            }
            catch
            {
            }
        }

        public static void SetViewDetail(View view, ViewDetailLevel detailLevels)
        {
            try
            {
                // The enum is stored as its integer value in the built-in detail-level parameter.
                // A null view or a failing parameter write is ignored.
                if (view != null)
                {
                    ParameterUtilsAc.SetParameterValue(view, BuiltInParameter.VIEW_DETAIL_LEVEL, (int)detailLevels);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Заполнение параметра вида 
        /// </summary>
        /// <param name="view"></param>
        private void FillSmartViewTypeParameter(View view, bool isMakeshifAssembly = false)
        {
            try
            {
                if (view != null)
                {
                    // The shared parameters are created in the view's document before
                    // AssemblyViewInfo writes this item's data onto the view. Any failure is
                    // swallowed.
                    SmartTagsSharedParameters.Create(view.Document);
                    var assemblyViewInfo = new AssemblyViewInfo(this, isMakeshifAssembly);
                    assemblyViewInfo.PersistOn(view);
                }
            }
            catch
            {

            }
        }

        private bool _isDuplicateConfigItem = false;
        [XmlIgnore]
        public bool IsDuplicateConfigItem
        {
            get => _isDuplicateConfigItem;
            set
            {
                // Notifies only when the value actually changes.
                var isNeedStateChange = _isDuplicateConfigItem != value;
                _isDuplicateConfigItem = value;
                if (isNeedStateChange)
                {
                    OnPropertyChanged(nameof(IsDuplicateConfigItem));
                }
            }
        }

        public bool IsViewDimensionable()
        {
            // Dimensioning is allowed for every kind except invalid, schedules, sheets, TreeDOrtho
            // and legends.
            if (this.AssemblieViewType != RevitAssemblyViewType.Invalid &&
                this.AssemblieViewType != RevitAssemblyViewType.ScheduleMaterialakeoff &&
                this.AssemblieViewType != RevitAssemblyViewType.SchedulePartList &&
                this.AssemblieViewType != RevitAssemblyViewType.SingleCategorySchedule &&
                this.AssemblieViewType != RevitAssemblyViewType.Sheet &&
                this.AssemblieViewType != RevitAssemblyViewType.TreeDOrtho &&
                this.AssemblieViewType != RevitAssemblyViewType.Legend)
            {
                return true;
            }
            return false;
        }

        private ViewSectionRotation _viewSectionRotationType;
        public ViewSectionRotation ViewSectionRotationType
        {
            get => _viewSectionRotationType;
            set
            {
                // Every assigned value passes through the migration, including values read from
                // XML, so old "-Rotate180" data becomes the current Rotate180 value.
                _viewSectionRotationType = value;

                // migration: ранее Rotate180 кодировался как "-Rotate180"
                _viewSectionRotationType = ViewSectionRotationExtensions.MigrateMinusRotate180IfNeeded(_viewSectionRotationType);

                OnPropertyChanged(nameof(ViewSectionRotationType));
            }
        }
    }
}
