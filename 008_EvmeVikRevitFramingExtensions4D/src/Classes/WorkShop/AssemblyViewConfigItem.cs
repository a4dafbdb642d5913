using System.ComponentModel;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Lock;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// One view of an assembly (workshop) configuration: the Revit assembly view it creates
    /// (CreateView) and the free section view around a host (CreateFreeView), with its name,
    /// templates and the tag families of the older configurations.
    /// </summary>
    [XmlInclude(typeof(AssemblyViewSheetConfigItem))]
    public class AssemblyViewConfigItem : ViewConfigItem, INotifyPropertyChanged, IViewConfigItem
    {
        private RevitAssemblyViewType _assemblieViewType = RevitAssemblyViewType.ElevationTop;
        private FrameLayerType _layerType;
        private AssemblyViewViewNumberId _viewNumber;
        private string _viewName = "";
        private bool _createView = true;
        private bool _createFreeView = true;
        private ViewTemplateConfigItem _viewTemplate;
        private TaggingConfigItem _taggingTemplate;

        public AssemblyViewConfigItem()
        {
        }

        public AssemblyViewConfigItem(RevitAssemblyViewType viewType, bool createView, string viewName)
        {
            _assemblieViewType = viewType;
            _createView = createView;
            _viewName = viewName;
            _viewTemplate = new ViewTemplateConfigItem(viewType);
        }

        [XmlIgnore]
        public Document _doc { get; set; }

        public void SetDoc(Document doc)
        {
            _doc = doc;
        }

        public RevitAssemblyViewType AssemblieViewType
        {
            get => _assemblieViewType;
            set { _assemblieViewType = value; OnPropertyChanged(nameof(AssemblieViewType)); }
        }

        public FrameLayerType LayerType
        {
            get => _layerType;
            set { _layerType = value; OnPropertyChanged(nameof(LayerType)); }
        }

        public AssemblyViewViewNumberId ViewNumber
        {
            get => _viewNumber;
            set { _viewNumber = value; OnPropertyChanged(nameof(ViewNumber)); }
        }

        /// <summary>
        /// A blank name reads as the type description.
        /// </summary>
        public string ViewName
        {
            get => string.IsNullOrWhiteSpace(_viewName) ? _assemblieViewType.GetDescription() : _viewName;
            set => _viewName = value;
        }

        /// <summary>
        /// Whether the Revit assembly view is created.
        /// </summary>
        public bool CreateView
        {
            get => _createView;
            set { _createView = value; OnPropertyChanged(nameof(CreateView)); }
        }

        /// <summary>
        /// Whether the free section view (makeshift assembly) is created; kept only for section
        /// and 3D types.
        /// </summary>
        public bool CreateFreeView
        {
            get => _createFreeView;
            set
            {
                _createFreeView = value && (_assemblieViewType.IsSectionView() || _assemblieViewType == RevitAssemblyViewType.TreeDOrtho);
                OnPropertyChanged(nameof(CreateFreeView));
            }
        }

        public ViewTypeConfigItem ViewTypeTemplate { get; set; }

        public ViewTemplateConfigItem ViewTemplate
        {
            get => _viewTemplate;
            set { _viewTemplate = value; OnPropertyChanged(nameof(ViewTemplate)); }
        }

        public DimensioningConfigItem DimensioningTemplate { get; set; }

        /// <summary>
        /// Created on first read, like the smart view item's.
        /// </summary>
        public TaggingConfigItem TaggingTemplate
        {
            get => _taggingTemplate ?? (_taggingTemplate = new TaggingConfigItem());
            set => _taggingTemplate = value;
        }

        /// <summary>
        /// The three tag families of the older configurations (converted to tagging rules on
        /// load).
        /// </summary>
        public TagTemplateConfigItem TagTemplate { get; set; } = new TagTemplateConfigItem();

        public TagTemplateConfigItem TagTemplateSecond { get; set; } = new TagTemplateConfigItem();

        public TagTemplateConfigItem TagTemplateThird { get; set; } = new TagTemplateConfigItem();

        public bool TagOtherCategories { get; set; }

        public bool IsCreateViewOrCreateFreeView(WorkshopViewType workshopViewType)
        {
            return workshopViewType == WorkshopViewType.FreeSectionView ? CreateFreeView : CreateView;
        }

        /// <summary>
        /// Applies the item to the view: its name (prefix + name), crop region, fine detail, the
        /// persisted view info, view type and template, and the 3D lock. Any failure ends the
        /// remaining steps.
        /// </summary>
        public void SetViewByConfig(View view, AssemblyViewConfig config, AssemblyData assemblyData = null, bool isUpdate = false, bool allowRotateOfNotrevitViews = true, string viewNamePrefix = "", bool setViewName = true, bool isMakeshiftAssembly = false)
        {
            try
            {
                if (setViewName)
                {
                    SetViewName(view, ViewName, viewNamePrefix);
                }
                ParameterUtilsAc.SetParameterValue(view.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION_VISIBLE), config.CropRegionVisible);
                ParameterUtilsAc.SetParameterValue(view, BuiltInParameter.VIEW_DETAIL_LEVEL, (int)ViewDetailLevel.Fine);
                new AssemblyViewInfo(this, isMakeshiftAssembly).PersistOn(view);
                ViewTypeTemplate?.ApplyTo(view);
                ViewTemplate?.ApplyTo(view, AssemblyViewConfig.InitAllViewTemplates(view.Document));
                if (view is View3D view3D)
                {
                    new ViewLocker().Set3DViewLock(view3D, config.Lock3DViews);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The kind of workshop view the view was made as (its persisted info); Invalid for other
        /// views.
        /// </summary>
        public static RevitAssemblyViewType GetViewType(View v)
        {
            return GetViewType(AssemblyViewInfo.GetPersisted(v));
        }

        public static RevitAssemblyViewType GetViewType(AssemblyViewInfo info)
        {
            return info?.AssemblieViewType ?? RevitAssemblyViewType.Invalid;
        }

        /// <summary>
        /// The layer the workshop view shows; INVALID (all layers) for other views.
        /// </summary>
        public static FrameLayerType GetLayerType(View v)
        {
            return AssemblyViewInfo.GetPersisted(v)?.LayerType ?? FrameLayerType.INVALID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
