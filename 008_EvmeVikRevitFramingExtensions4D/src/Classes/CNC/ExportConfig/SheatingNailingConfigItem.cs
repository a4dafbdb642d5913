/*
 * Holds two configuration types for nailing export settings. SheatingNailingConfigItem wraps a
 * CncNailingConfigItem and exposes its layer values, storage type, offset type and per-layer
 * nailer filter rules as pass-through properties marked XmlIgnore, so only NailingConfig carries
 * them when serialized; static factories build preset items. SidingNailingConfig keeps its own
 * fields and raises change notifications on set. Both open a three-filter window: the view model
 * must be assigned before a command runs, stored rules are loaded into it, and results are written
 * back only when the dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.Filtering;
using EvmeVik.CommonControls.Filtering.Implementations.FilteringControls;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing;
using EvmeVik.Revit.FramingExtensions4D.Forms.Converters;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Common.Filtering.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    #region IIIIIIIIIIIIIIIIIIIIInterior Nailinng

    /// <summary>
    /// Описывает выбранную в интерфейсе линию гвоздей
    /// </summary>
    public class SheatingNailingConfigItem : BindableBase
    {
        #region Fields

        /// <summary>
        /// The parameterless constructor leaves this null, so NailingConfig must be assigned before
        /// any delegated property is read or written.
        /// </summary>
        private CncNailingConfigItem _nailingConfig;

        #endregion

        /// <summary>
        /// Вся информация о рассчете линий гвоздей
        /// </summary>
        public CncNailingConfigItem NailingConfig
        {
            get => _nailingConfig;
            set { _nailingConfig = value; }
        }


        #region Делегируемые свойства

        /// <summary>
        /// Pass-through to NailingConfig; XmlIgnore leaves serialization of this value to the
        /// NailingConfig property.
        /// </summary>
        [XmlIgnore]
        public StorageEnum StorageType
        {
            get { return NailingConfig.StorageType; }
            set { NailingConfig.StorageType = value; }
        }

        [XmlIgnore]
        public NailingLineOffsetType NailingOffsetType
        {
            get { return NailingConfig.NailingOffsetType; }
            set { NailingConfig.NailingOffsetType = value; }
        }

        [XmlIgnore]
        public double FirstLayer
        {
            get { return NailingConfig.FirstLayer; }
            set { NailingConfig.FirstLayer = value; }
        }

        [XmlIgnore]
        public double SecondLayer
        {
            get { return NailingConfig.SecondLayer; }
            set { NailingConfig.SecondLayer = value; }
        }


        [XmlIgnore]
        public double ThirdLayer
        {
            get { return NailingConfig.ThirdLayer; }
            set { NailingConfig.ThirdLayer = value; }
        }

        [XmlIgnore]
        public FilteringRules FirstLayerNailersFilterRules
        {
            get { return NailingConfig.FirstLayerNailersFilterRules; }
            set { NailingConfig.FirstLayerNailersFilterRules = value; }
        }

        [XmlIgnore]
        public FilteringRules SecondLayerNailersFilterRules
        {
            get { return NailingConfig.SecondLayerNailersFilterRules; }
            set { NailingConfig.SecondLayerNailersFilterRules = value; }
        }


        [XmlIgnore]
        public FilteringRules ThirdLayerNailersFilterRules
        {
            get { return NailingConfig.ThirdLayerNailersFilterRules; }
            set { NailingConfig.ThirdLayerNailersFilterRules = value; }
        }

        /// <summary>
        /// Computed from NailingOffsetType on every read, so it follows whatever offset type
        /// NailingConfig currently holds.
        /// </summary>
        [XmlIgnore]
        public string NailingOffsetTypeCaption
        {
            get
            {
                return NailingLineOffsetTypeUtils.GetCaption(NailingOffsetType);
            }
        }

        [XmlIgnore]
        public string NailingOffsetTypePosition
        {
            get
            {
                return NailingLineOffsetTypeUtils.GetPossition(NailingOffsetType);
            }
        }

        /// <summary>
        /// Lets one UI field show either a number or a named position: while FirstLayerLayout is
        /// None the double FirstLayer is returned, otherwise the NailingLinePosition value is
        /// returned instead.
        /// </summary>
        [XmlIgnore]
        public object FirstLayerDoubleOrString
        {
            get
            {
                if (NailingConfig.FirstLayerLayout == NailingLinePosition.None)
                {
                    return NailingConfig.FirstLayer;
                }
                else
                {
                    return NailingConfig.FirstLayerLayout;
                }
            }
            set
            {
                // Text that parses as a double, e.g. "12.5", resets the layout to None and stores
                // 12.5; any other value is cast to NailingLinePosition, so it must already be that
                // enum, and FirstLayer keeps its previous number. Parsing uses the current
                // culture, and a null value throws at ToString.
                if (double.TryParse(value.ToString(), out double a))
                {
                    NailingConfig.FirstLayerLayout = NailingLinePosition.None;
                    NailingConfig.FirstLayer = a;
                }
                else
                {
                    NailingConfig.FirstLayerLayout = (NailingLinePosition)value;

                }
            }
        }

        /// <summary>
        /// Same double-or-position switch as FirstLayerDoubleOrString, applied to SecondLayer and
        /// SecondLayerLayout.
        /// </summary>
        [XmlIgnore]
        public object SecondLayerDoubleOrString
        {
            get
            {
                if (NailingConfig.SecondLayerLayout == NailingLinePosition.None)
                {
                    return NailingConfig.SecondLayer;
                }
                else
                {
                    return NailingConfig.SecondLayerLayout;
                }
            }
            set
            {
                if (double.TryParse(value.ToString(), out double a))
                {
                    NailingConfig.SecondLayerLayout = NailingLinePosition.None;
                    NailingConfig.SecondLayer = a;
                }
                else
                {
                    NailingConfig.SecondLayerLayout = (NailingLinePosition)value;
                }
            }
        }

        /// <summary>
        /// Same double-or-position switch as FirstLayerDoubleOrString, applied to ThirdLayer and
        /// ThirdLayerLayout.
        /// </summary>
        [XmlIgnore]
        public object ThirdLayerDoubleOrString
        {
            get
            {
                if (NailingConfig.ThirdLayerLayout == NailingLinePosition.None)
                {
                    return NailingConfig.ThirdLayer;
                }
                else
                {
                    return NailingConfig.ThirdLayerLayout;
                }
            }
            set
            {
                if (double.TryParse(value.ToString(), out double a))
                {
                    NailingConfig.ThirdLayerLayout = NailingLinePosition.None;
                    NailingConfig.ThirdLayer = a;
                }
                else
                {
                    NailingConfig.ThirdLayerLayout = (NailingLinePosition)value;
                }
            }
        }

        /// <summary>
        /// Created lazily the first time the public command property is read, unless a command was
        /// assigned earlier.
        /// </summary>
        private ICommand _showFirstLayerNailersFilteringCommand { get; set; }

        [XmlIgnore]
        public ICommand ShowFirstLayerNailersFilteringCommand
        {
            get
            {
                if (_showFirstLayerNailersFilteringCommand == null)
                {
                    // The command parameter is cast to string and used as the layer name in the
                    // filter window title.
                    _showFirstLayerNailersFilteringCommand = new RelayCommand(ExecuteShowFirstLayerNailersFilteringCommand);
                }

                return _showFirstLayerNailersFilteringCommand;
            }
            set
            {
                _showFirstLayerNailersFilteringCommand = value;
            }
        }

        private ICommand _showSecondLayerNailersFilteringCommand { get; set; }

        [XmlIgnore]
        public ICommand ShowSecondLayerNailersFilteringCommand
        {
            get
            {
                if (_showSecondLayerNailersFilteringCommand == null)
                {
                    _showSecondLayerNailersFilteringCommand = new RelayCommand(ExecuteShowSecondLayerNailersFilteringCommand);
                }

                return _showSecondLayerNailersFilteringCommand;
            }
            set
            {
                _showSecondLayerNailersFilteringCommand = value;
            }
        }

        private ICommand _showThirdLayerNailersFilteringCommand { get; set; }

        [XmlIgnore]
        public ICommand ShowThirdLayerNailersFilteringCommand
        {
            get
            {
                if (_showThirdLayerNailersFilteringCommand == null)
                {
                    _showThirdLayerNailersFilteringCommand = new RelayCommand(ExecuteShowThirdLayerNailersFilteringCommand);
                }

                return _showThirdLayerNailersFilteringCommand;
            }
            set
            {
                _showThirdLayerNailersFilteringCommand = value;
            }
        }

        /// <summary>
        /// Shared by all three layer commands: each loads its own layer's rules into this view
        /// model before showing the window, so it must be set before any of them runs.
        /// </summary>
        [XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> NailersFilteringVM
        {
            get => _nailersFilteringVm;
            set
            {
                SetProperty(ref _nailersFilteringVm, value);
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SheatingNailingConfigItem"/> по умолчанию
        /// </summary>
        public SheatingNailingConfigItem()
        {
        }

        /// <summary>
        /// Builds the wrapped CncNailingConfigItem from one offset type, three per-layer numbers
        /// and a storage type that defaults to Double.
        /// </summary>
        public SheatingNailingConfigItem(NailingLineOffsetType nailingOffsetType, double firstLayer, double secondLayer, double thirdLayer
            , StorageEnum storageType = StorageEnum.Double)
        {
            NailingConfig = new CncNailingConfigItem(nailingOffsetType, firstLayer, secondLayer, thirdLayer, storageType);
        }

        /// <summary>
        /// Builds the wrapped item from per-layer filter rules instead of numbers, for offset types
        /// driven by nailer filters.
        /// </summary>
        public SheatingNailingConfigItem(NailingLineOffsetType nailingOffsetType, FilteringRules firstLayer, FilteringRules secondLayer, FilteringRules thirdLayer)
        {
            NailingConfig = new CncNailingConfigItem(nailingOffsetType, firstLayer, secondLayer, thirdLayer);
        }

        /// <summary>
        /// Создает новый <see cref="SheatingNailingConfigItem"/> по умолчанию
        /// </summary>
        public static SheatingNailingConfigItem CreateDefaultNailingDeviceConfigItem()
        {
            // Device index preset: the value 20 for each of the three layers, stored as Integer.
            return new SheatingNailingConfigItem(NailingLineOffsetType.NailingDeviceIndex, 20, 20, 20
                , StorageEnum.Integer);
        }

        public static SheatingNailingConfigItem CreateDefaultNailToStudsConfigItem()
        {
            // Stores 1 for each layer with Boolean storage; the next factory stores 0 for each
            // layer.
            return new SheatingNailingConfigItem(NailingLineOffsetType.NailToStuds, 1, 1, 1, StorageEnum.Boolean);
        }

        public static SheatingNailingConfigItem CreateDefaultTopHeaderNailedWithStudsConfigItem()
        {
            return new SheatingNailingConfigItem(NailingLineOffsetType.TopHeaderNailedWithStuds, 0, 0, 0, StorageEnum.Boolean);
        }

        /// <summary>
        /// Unlike the other presets, the storage type is chosen by the caller; the three layers get
        /// different offsets.
        /// </summary>
        public static SheatingNailingConfigItem CreateVerticalSideOffsetConfigItem(StorageEnum storageType)
        {
            double firstLayer = 0.0590551181;
            double secondLayer = 0.0721784777;
            double thirdLayer = 0.0853018373;


            return new SheatingNailingConfigItem(NailingLineOffsetType.FromSideEdge_Nr1_Vertical, firstLayer, secondLayer, thirdLayer
                , storageType);
        }

        public static SheatingNailingConfigItem CreateDefaultNailersFilteringConfigItem()
        {
            // Each layer receives its own new FilteringRules instance, so editing one layer's
            // filters leaves the others unchanged.
            return new SheatingNailingConfigItem(NailingLineOffsetType.NailersFilteringRules, new FilteringRules(), new FilteringRules(), new FilteringRules());
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The cast runs outside the try block in ExecuteShowFilteringCommand, so a non-string
        /// parameter throws here.
        /// </summary>
        private void ExecuteShowFirstLayerNailersFilteringCommand(object layerName)
        {
            // Assigns back through the delegated setter; the result is the same rules object that
            // was passed in, edited in place when the dialog is accepted.
            FirstLayerNailersFilterRules = ExecuteShowFilteringCommand((string)layerName, FirstLayerNailersFilterRules);
        }

        private void ExecuteShowSecondLayerNailersFilteringCommand(object layerName)
        {
            SecondLayerNailersFilterRules = ExecuteShowFilteringCommand((string)layerName, SecondLayerNailersFilterRules);
        }

        private void ExecuteShowThirdLayerNailersFilteringCommand(object layerName)
        {
            ThirdLayerNailersFilterRules = ExecuteShowFilteringCommand((string)layerName, ThirdLayerNailersFilterRules);
        }

        /// <summary>
        /// Copies filters 0 to 2 of rules into NailersFilteringVM, shows the modal window, and
        /// after a true result converts the view model filters back into the same three slots.
        /// rules.Filters needs at least three entries; if it has fewer, or NailersFilteringVM is
        /// null, the exception is swallowed and rules is returned without edits.
        /// </summary>
        private FilteringRules ExecuteShowFilteringCommand(string layerName, FilteringRules rules)
        {
            try
            {
                var wnd = new ThreeFilterWindow();
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(NailersFilteringVM.Filter1, rules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(NailersFilteringVM.Filter2, rules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(NailersFilteringVM.Filter3, rules.Filters[2]);

                wnd.DataContext = NailersFilteringVM;
                // Title is the layer name, a dash, then a localized label.
                wnd.Title = layerName + " - " + Ac.Mui.Localization.GetString("labelNailersFilter");

                var dialogResult = wnd.ShowDialog();
                // A false or null result, from cancel or closing the window, leaves rules
                // untouched.
                if (dialogResult == true)
                {
                    rules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(NailersFilteringVM.Filter1);
                    rules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(NailersFilteringVM.Filter2);
                    rules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(NailersFilteringVM.Filter3);
                }
            }
            catch { }
            return rules;
        }
        #endregion

        private FilteringBy3ViewModel<Element, Parameter, object> _nailersFilteringVm;
    }
    #endregion

    /// <summary>
    /// Siding nailing settings stored in its own fields rather than in a CncNailingConfigItem; each
    /// public setter raises OnPropertyChanged.
    /// </summary>
    public class SidingNailingConfig : UiGroupCaption
    {
        private string _guid;
        private FilteringBy3ViewModel<Element, Parameter, object> _filteringVm;
        private FilteringBy3ViewModel<Element, Parameter, object> _sidingFilteringVm;
        /// <summary>
        /// Filled by CreateDefaultLayout, which returns a new object on each call, so every
        /// instance starts with its own layout.
        /// </summary>
        private XAxisSettings _layoutSetting = CreateDefaultLayout();
        private SidingNailingCommand _nailingCommand;
        /// <summary>
        /// Starting values: device index 20 and NoNailsInBlockedAreas true.
        /// </summary>
        private int _nailingDeviceIndex = 20;
        private bool _noNailsInBlockedAreas = true;
        private List<SidingNailingCommand> _availableNailingCommands;

        public string Guid
        {
            get
            {
                // Generated on first read when empty or whitespace and kept afterwards; assigning
                // a blank value makes the next read create a new one.
                if (string.IsNullOrWhiteSpace(_guid))
                {
                    _guid = System.Guid.NewGuid().ToString();
                }
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Created lazily the first time ShowFilteringCommand is read.
        /// </summary>
        private ICommand _showNailersFilterCommand { get; set; }

        [XmlIgnore]
        public ICommand ShowFilteringCommand
        {
            get
            {
                if (_showNailersFilterCommand == null)
                {
                    // ExecuteShowFilteringCommand ignores the command parameter.
                    _showNailersFilterCommand = new RelayCommandWithRS(ExecuteShowFilteringCommand);
                }

                return _showNailersFilterCommand;
            }
            set
            {
                _showNailersFilterCommand = value;
            }
        }

        /// <summary>
        /// Stored form of the filters edited through FilteringVM; a new instance exists by default
        /// and is changed in place.
        /// </summary>
        public EvmeVik.CommonControls.Filtering.Implementations.Persistance.FilteringRules FilterRules { get; set; } = new FilteringRules();

        /// <summary>
        /// Must be set before ShowFilteringCommand runs; assigning it raises a change notification.
        /// </summary>
        [XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> FilteringVM
        {
            get => _filteringVm;
            set
            {
                _filteringVm = value;
                OnPropertyChanged(nameof(FilteringVM));
            }
        }

        private ICommand _showSidingFilteringCommand { get; set; }

        [XmlIgnore]
        public ICommand ShowSidingFilteringCommand
        {
            get
            {
                if (_showSidingFilteringCommand == null)
                {
                    // ExecuteShowSidingFilteringCommand also ignores the command parameter.
                    _showSidingFilteringCommand = new RelayCommandWithRS(ExecuteShowSidingFilteringCommand);
                }

                return _showSidingFilteringCommand;
            }
            set
            {
                _showSidingFilteringCommand = value;
            }
        }

        /// <summary>
        /// Stored form of the filters edited through SidingFilteringVM, kept apart from
        /// FilterRules.
        /// </summary>
        public EvmeVik.CommonControls.Filtering.Implementations.Persistance.FilteringRules SidingFilterRules { get; set; } = new FilteringRules();

        [XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> SidingFilteringVM
        {
            get => _sidingFilteringVm;
            set
            {
                _sidingFilteringVm = value;
                OnPropertyChanged(nameof(SidingFilteringVM));
            }
        }

        public XAxisSettings LayoutSetting
        {
            get => _layoutSetting;
            set
            {
                _layoutSetting = value; 
                OnPropertyChanged(nameof(LayoutSetting));
            }
        }

        /// <summary>
        /// Индекс устройства гвоздезабивки
        /// </summary>
        public int NailingDeviceIndex
        {
            get => _nailingDeviceIndex;
            set
            {
                _nailingDeviceIndex = value;
                OnPropertyChanged(nameof(NailingDeviceIndex));
            }
        }

        /// <summary>
        /// Панели не будут иметь гвоздей в обозначенных зонах
        /// </summary>
        public bool NoNailsInBlockedAreas
        {
            get => _noNailsInBlockedAreas;
            set
            {
                _noNailsInBlockedAreas = value;
                OnPropertyChanged(nameof(NoNailsInBlockedAreas));
            }
        }

        /// <summary>
        /// Команда
        /// </summary>
        public SidingNailingCommand NailingCommand
        {
            get => _nailingCommand;
            set
            {
                _nailingCommand = value;
                OnPropertyChanged(nameof(NailingCommand));
            }
        }

        /// <summary>
        /// Built on first read with three choices, Both, FST and NPA; XmlIgnore keeps the list out
        /// of serialized output.
        /// </summary>
        [XmlIgnore]
        public List<SidingNailingCommand> AvailableNailingCommands
        {
            get
            {
                if (_availableNailingCommands == null)
                {
                    _availableNailingCommands = new List<SidingNailingCommand>
                    {
                       SidingNailingCommand.Both,
                       SidingNailingCommand.FST,
                       SidingNailingCommand.NPA,
                    };
                }
                return _availableNailingCommands;
            }
            set
            {
                _availableNailingCommands = value;
                OnPropertyChanged(nameof(AvailableNailingCommands));
            }
        }

        #region Private methods

        /// <summary>
        /// Loads filters 0 to 2 of FilterRules into FilteringVM, shows the modal window, and after
        /// a true result writes converted filters back into FilterRules in place. FilteringVM must
        /// be set and FilterRules must hold three filters; otherwise the exception is swallowed and
        /// nothing changes.
        /// </summary>
        private void ExecuteShowFilteringCommand(object param)
        {
            try
            {
                var wnd = new ThreeFilterWindow();

                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(FilteringVM.Filter1, FilterRules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(FilteringVM.Filter2, FilterRules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(FilteringVM.Filter3, FilterRules.Filters[2]);

                wnd.DataContext = FilteringVM;
                wnd.Title = Ac.Mui.Localization.GetString("labelNailersFilter");

                // Only a true result writes the filters back; false or null keeps FilterRules as
                // it was.
                var dialogResult = wnd.ShowDialog();
                if (dialogResult == true)
                {
                    FilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(FilteringVM.Filter1);
                    FilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(FilteringVM.Filter2);
                    FilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(FilteringVM.Filter3);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same load, show and write-back sequence as ExecuteShowFilteringCommand, applied to
        /// SidingFilteringVM and SidingFilterRules under the localized siding label.
        /// </summary>
        private void ExecuteShowSidingFilteringCommand(object param)
        {
            try
            {
                var wnd = new ThreeFilterWindow();

                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(SidingFilteringVM.Filter1, SidingFilterRules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(SidingFilteringVM.Filter2, SidingFilterRules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(SidingFilteringVM.Filter3, SidingFilterRules.Filters[2]);

                wnd.DataContext = SidingFilteringVM;
                wnd.Title = Ac.Mui.Localization.GetString("labelSidingFilter");

                var dialogResult = wnd.ShowDialog();
                if (dialogResult == true)
                {
                    SidingFilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(SidingFilteringVM.Filter1);
                    SidingFilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(SidingFilteringVM.Filter2);
                    SidingFilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(SidingFilteringVM.Filter3);

                }
            }
            catch { }
        }
        #endregion

        #region Init

        /// <summary>
        /// Создает новый <see cref="SidingNailingConfig"/> по умолчанию
        /// </summary>
        public static SidingNailingConfig InitNew()
        {
            // Returns an instance holding the field defaults declared above.
            return new SidingNailingConfig();
        }

        public static XAxisSettings CreateDefaultLayout()
        {
            // The same value fills FixedNumber and FixedMaximalDistance; the layout is centered
            // with FixedNumberInteger 1 and the fixed-number-and-fixed-distance rule.
            return new XAxisSettings() { FixedNumber = 0.03280839895013123, FixedMaximalDistance = 0.03280839895013123, FixedNumberInteger = 1, LayoutDirection = LayoutDirection.Center, LayoutRule = LayoutRule.fixednumberAndfixeddistance };
        }
        #endregion
    }
}
