/*
 * Holds the main-frame export settings: pad types, pad nailing values, the rotated-plate nailing
 * layout, and two stored sets of filter rules, one for rotated plates and one for their studs.
 * MainFrameConfiguration owns one instance of each settings class plus a MainFrameFilteringRules
 * object, and most setters raise property-change notifications so WPF bindings refresh. Members
 * marked XmlIgnore (commands, view models and live filters) are excluded from XML serialization,
 * while the FilteringRules lists are what gets persisted. Opening a filter dialog copies the
 * stored rules into a three-filter view model, and only a confirmed dialog writes the edited
 * filters back.
 */
using System.Windows.Input;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.View;
using EvmeVik.Revit.WPFStyles.Base;
using Autodesk.Revit.DB;
using Ac.Mui;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Filtering.Model;
using RelayCommand = EvmeVik.Revit.WPFStyles.Base.RelayCommand;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Root settings object. Field initializers give each new instance its own pad, pad-nailing and
    /// rotated-plate settings, so InitNew and the plain constructor produce the same defaults.
    /// </summary>
    public class MainFrameConfiguration : UiGroupCaption
    {
        private PadsConfiguration _padsSettings = PadsConfiguration.InitNew();
        private PadsNailingConfiguration _padsNailingSettings = PadsNailingConfiguration.InitNew();
        private RotatedPlatesNailingConfiguration _rotatedPlatesNailingSettings = new RotatedPlatesNailingConfiguration();

        public MainFrameFilteringRules Filters { get; set; } = new MainFrameFilteringRules();

        /// <summary>
        /// Unlike RotatedPlatesNailingSettings, replacing this object or PadsNailingSettings raises
        /// no change notification, so a bound view keeps showing the previous instance until it
        /// reads the property again.
        /// </summary>
        public PadsConfiguration PadsSettings
        {
            get { return _padsSettings; }
            set { _padsSettings = value; }
        }

        public PadsNailingConfiguration PadsNailingSettings
        {
            get { return _padsNailingSettings; }
            set { _padsNailingSettings = value; }
        }

        public RotatedPlatesNailingConfiguration RotatedPlatesNailingSettings
        {
            get { return _rotatedPlatesNailingSettings; }
            set
            {
                _rotatedPlatesNailingSettings = value;
                OnPropertyChanged(nameof(RotatedPlatesNailingSettings));
            }
        }

        /// <summary>
        /// Returns a plain new instance, which carries the defaults set by the field initializers.
        /// </summary>
        public static MainFrameConfiguration InitNew()
        {
            return new MainFrameConfiguration();
        }
    }

    /// <summary>
    /// Pairs each persisted FilteringRules list with a view model and a command that edits it in a
    /// ThreeFilterWindow. Nothing in this class creates the view models, so they must be assigned
    /// from outside before either command runs.
    /// </summary>
    public class MainFrameFilteringRules : BindableBase
    {
        private FilteringBy3ViewModel<Element, Parameter, object> _rotatedPlatesNailingFiltersVm;
        private FilteringBy3ViewModel<Element, Parameter, object> _rotatedPlatesStudsNailingFiltersVm;
        /// <summary>
        /// A private auto-property backs the lazily created command; it stays null until the public
        /// getter first runs.
        /// </summary>
        private ICommand _showRotatedPlatesNailingFiltersCommand { get; set; }

        /// <summary>
        /// Persisted rule lists. Each Show command reads and writes indexes 0 to 2, so each list
        /// needs at least three entries before it can be edited.
        /// </summary>
        public FilteringRules RotatedPlatesNailingFilterRules { get; set; } = new FilteringRules();
        public FilteringRules RotatedPlatesStudsNailingFilterRules { get; set; } = new FilteringRules();

        /// <summary>
        /// The command is created on first read and then cached, so every binding gets the same
        /// RelayCommand instance. The setter lets a caller substitute another command.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ICommand ShowRotatedPlatesNailingFiltersCommand
        {
            get
            {
                if (_showRotatedPlatesNailingFiltersCommand == null)
                {
                    _showRotatedPlatesNailingFiltersCommand =
                        new RelayCommand(ExecuteShowRotatedPlatesNailingFiltersCommand);
                }
                return _showRotatedPlatesNailingFiltersCommand;
            }
            set { _showRotatedPlatesNailingFiltersCommand = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> RotatedPlatesNailingFiltersVm
        {
            get { return _rotatedPlatesNailingFiltersVm; }
            set
            {
                _rotatedPlatesNailingFiltersVm = value;
                OnPropertyChanged(nameof(RotatedPlatesNailingFiltersVm));
            }
        }

        /// <summary>
        /// The three stored rules are loaded into the view model's Filter1 to Filter3, and the
        /// dialog is shown modally. Converted filters are written back only when ShowDialog returns
        /// true. Cancel or close (false or null) leaves the stored rules untouched, and the next
        /// opening reloads the view model from them.
        /// </summary>
        private void ExecuteShowRotatedPlatesNailingFiltersCommand(object param)
        {
            // Any exception, such as a null view model or a rule list with fewer than three
            // entries, is caught and dropped. The command then ends without a dialog or without
            // saving, and an error after the first load can leave the view model partly updated.
            try
            {
                var threeFilterWindow = new ThreeFilterWindow();

                // Load order has to match the write-back below: index 0 goes with Filter1, 1 with
                // Filter2 and 2 with Filter3. Otherwise rules would swap between filters after one
                // open-and-confirm round trip.
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesNailingFiltersVm.Filter1, RotatedPlatesNailingFilterRules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesNailingFiltersVm.Filter2, RotatedPlatesNailingFilterRules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesNailingFiltersVm.Filter3, RotatedPlatesNailingFilterRules.Filters[2]);

                threeFilterWindow.DataContext = RotatedPlatesNailingFiltersVm;
                threeFilterWindow.Title = Localization.GetString("labelPlateFilters");

                if (threeFilterWindow.ShowDialog() == true)
                {
                    // Each stored entry is replaced by a newly converted object rather than edited
                    // in place, so the rule list holds only what the confirmed dialog produced.
                    RotatedPlatesNailingFilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesNailingFiltersVm.Filter1);
                    RotatedPlatesNailingFilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesNailingFiltersVm.Filter2);
                    RotatedPlatesNailingFilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesNailingFiltersVm.Filter3);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Backs the stud command in the same lazy way as the plate command above.
        /// </summary>
        private ICommand _showRotatedPlatesStudsNailingFiltersCommand { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public ICommand ShowRotatedPlatesStudsNailingFiltersCommand
        {
            get
            {
                if (_showRotatedPlatesStudsNailingFiltersCommand == null)
                {
                    _showRotatedPlatesStudsNailingFiltersCommand =
                        new RelayCommand(ExecuteShowRotatedPlatesStudsNailingFiltersCommand);
                }
                return _showRotatedPlatesStudsNailingFiltersCommand;
            }
            set { _showRotatedPlatesStudsNailingFiltersCommand = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> RotatedPlatesStudsNailingFiltersVm
        {
            get { return _rotatedPlatesStudsNailingFiltersVm; }
            set
            {
                _rotatedPlatesStudsNailingFiltersVm = value;
                OnPropertyChanged(nameof(RotatedPlatesStudsNailingFiltersVm));
            }
        }

        /// <summary>
        /// Same load, show and save flow as the plate command, applied to the stud rule list and
        /// stud view model, with a different localized window title.
        /// </summary>
        private void ExecuteShowRotatedPlatesStudsNailingFiltersCommand(object param)
        {
            try
            {
                var threeFilterWindow = new ThreeFilterWindow();

                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesStudsNailingFiltersVm.Filter1, RotatedPlatesStudsNailingFilterRules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesStudsNailingFiltersVm.Filter2, RotatedPlatesStudsNailingFilterRules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(RotatedPlatesStudsNailingFiltersVm.Filter3, RotatedPlatesStudsNailingFilterRules.Filters[2]);

                threeFilterWindow.DataContext = RotatedPlatesStudsNailingFiltersVm;
                threeFilterWindow.Title = Localization.GetString("labelStudFilters");

                if (threeFilterWindow.ShowDialog() == true)
                {
                    RotatedPlatesStudsNailingFilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesStudsNailingFiltersVm.Filter1);
                    RotatedPlatesStudsNailingFilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesStudsNailingFiltersVm.Filter2);
                    RotatedPlatesStudsNailingFilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(RotatedPlatesStudsNailingFiltersVm.Filter3);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// These runtime filters default to EmptyFilter and are excluded from XML. After loading,
        /// they are EmptyFilter again until other code assigns them, because this class never
        /// builds them from the rule lists.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IFilter<Element> RotatedPlatesNailingFilter { get; set; } = new EmptyFilter<Element>();

        [System.Xml.Serialization.XmlIgnore]
        public IFilter<Element> RotatedPlatesStudsNailingFilter { get; set; } = new EmptyFilter<Element>();
    }

    /// <summary>
    /// Both pad choices start at their enum's zero value and raise change notifications when set.
    /// </summary>
    public class PadsConfiguration : UiGroupCaption
    {
        private BottomPadType _bottomPadsAs;
        private TopPadType _topPadsAs;

        public BottomPadType BottomPadsAs
        {
            get { return _bottomPadsAs; }
            set
            {
                _bottomPadsAs = value;
                OnPropertyChanged(nameof(BottomPadsAs));
            }
        }

        public TopPadType TopPadsAs
        {
            get { return _topPadsAs; }
            set
            {
                _topPadsAs = value;
                OnPropertyChanged(nameof(TopPadsAs));
            }
        }

        /// <summary>
        /// Plain factory, kept in line with the other settings classes' InitNew.
        /// </summary>
        public static PadsConfiguration InitNew()
        {
            return new PadsConfiguration();
        }
    }

    /// <summary>
    /// All pad nailing values start at zero or false. No range or unit check is made here, so any
    /// double, including a negative or zero spacing, is stored exactly as given.
    /// </summary>
    public class PadsNailingConfiguration : UiGroupCaption
    {
        private bool _performPadsNailing;
        private double _startOffset;
        private double _endOffset;
        private double _sideOffset;
        private double _nailingSpacing;
        private double _incrementalNailingSpacing;
        private int _nailingDeviceIndex;

        public bool PerformPadsNailing
        {
            get { return _performPadsNailing; }
            set
            {
                _performPadsNailing = value;
                OnPropertyChanged(nameof(PerformPadsNailing));
            }
        }

        public double StartOffset
        {
            get { return _startOffset; }
            set
            {
                _startOffset = value;
                OnPropertyChanged(nameof(StartOffset));
            }
        }

        public double EndOffset
        {
            get { return _endOffset; }
            set
            {
                _endOffset = value;
                OnPropertyChanged(nameof(EndOffset));
            }
        }

        public double SideOffset
        {
            get { return _sideOffset; }
            set
            {
                _sideOffset = value;
                OnPropertyChanged(nameof(SideOffset));
            }
        }

        public double NailingSpacing
        {
            get { return _nailingSpacing; }
            set
            {
                _nailingSpacing = value;
                OnPropertyChanged(nameof(NailingSpacing));
            }
        }

        public double IncrementalNailingSpacing
        {
            get { return _incrementalNailingSpacing; }
            set
            {
                _incrementalNailingSpacing = value;
                OnPropertyChanged(nameof(IncrementalNailingSpacing));
            }
        }

        /// <summary>
        /// Starts at 0, unlike the rotated-plate NailingDeviceIndex, which starts at 20.
        /// </summary>
        public int NailingDeviceIndex
        {
            get { return _nailingDeviceIndex; }
            set
            {
                _nailingDeviceIndex = value;
                OnPropertyChanged(nameof(NailingDeviceIndex));
            }
        }

        public static PadsNailingConfiguration InitNew()
        {
            return new PadsNailingConfiguration();
        }
    }

    /// <summary>
    /// Perform starts false. The layout field initializer calls CreateDefaultLayout, so every
    /// instance gets its own XAxisSettings rather than one shared object.
    /// </summary>
    public class RotatedPlatesNailingConfiguration : BindableBase
    {
        private bool _perform;

        /// <summary>
        /// Because the initializer calls a static method, the default layout exists before any
        /// constructor code runs and is replaced when XML deserialization assigns LayoutSettings.
        /// </summary>
        private XAxisSettings _layoutSettings = CreateDefaultLayout();

        public bool Perform
        {
            get { return _perform; }
            set
            {
                _perform = value;
                OnPropertyChanged(nameof(Perform));
            }
        }

        public XAxisSettings LayoutSettings
        {
            get { return _layoutSettings; }
            set
            {
                _layoutSettings = value;
                OnPropertyChanged(nameof(LayoutSettings));
            }
        }
        /// <summary>
        /// Defaults to 20 with no range check; any int a caller sets is kept.
        /// </summary>
        private int _nailingDeviceIndex = 20;

        public int NailingDeviceIndex
        {
            get { return _nailingDeviceIndex; }
            set
            {
                _nailingDeviceIndex = value;
                OnPropertyChanged(nameof(NailingDeviceIndex));
            }
        }

        /// <summary>
        /// Builds a fresh XAxisSettings on every call: centred layout direction, the
        /// fixed-number-and-fixed-distance rule, FixedNumberInteger of 2, and FixedNumber and
        /// FixedMaximalDistance set to the same value. Callers can reset LayoutSettings with it
        /// without two configurations ending up sharing one layout object.
        /// </summary>
        public static XAxisSettings CreateDefaultLayout()
        {
            return new XAxisSettings
            {
                FixedNumber = 0.03280839895013123,
                FixedMaximalDistance = 0.03280839895013123,
                FixedNumberInteger = 2,
                LayoutDirection = Forms.SmartDetails.WorkShop.LayoutDirection.Center,
                LayoutRule = Forms.SmartDetails.WorkShop.LayoutRule.fixednumberAndfixeddistance
            };
        }
    }
}
