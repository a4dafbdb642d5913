/*
 * View models for the cut-opening configuration page, serialized to XML. They hold size-ranged
 * rows of offset and join-opening settings, plus general and marking options. Each ranged
 * collection keeps rows with From/To bounds; when a cut element is processed, the row matching its
 * dimensions is found and its values are copied onto the element. When called with the config-page
 * action and no row matches, a collection widens the closest row or appends a new one flagged with
 * a notification circle. It then passes the list through the range manager and replaces its stored
 * collection with the result. OffsetJoinInterferenceSettingsVM groups the offset, join and
 * interference collections and passes one insulation value to each of them.
 */
using EvmeVik.CollectionExtensions.RangedCollection;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// Serialized under the XmlType name JoinOpenings; the rows live in the base class's Items and
    /// are exposed here as JoinOpenings.
    /// </summary>
    [XmlType("JoinOpenings")]
    public class JoinOpeningsCollectionVM : RangeItemsBaseViewModel<JoinOpeningsVM>
    {
        #region Properties

        /// <summary>
        /// Alias of the base Items list, so the XML element and the bindings use the JoinOpenings
        /// name. The setter raises a change for Items, while edits inside a row raise one for
        /// JoinOpenings through ItemsPropertyChanged.
        /// </summary>
        public ObservableCollectionWithItemChangeEvent<JoinOpeningsVM> JoinOpenings
        {
            get => Items;
            set
            {
                Items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        #endregion

        #region Constructor

        public JoinOpeningsCollectionVM()
        {
            // Hooks the base handler to the initial list's item-changed event, so edits inside a
            // row are reported by the collection.
            _items.ItemPropertyChanged += Items_ItemPropertyChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by the base class when rows change; re-raises the change under the JoinOpenings
        /// name.
        /// </summary>
        protected override void ItemsPropertyChanged() => OnPropertyChanged(nameof(JoinOpenings));
        /// <summary>
        /// Builds the next row for the add action. It starts where the last row ends (or at 0 when
        /// the list is empty) and spans the imperial or metric addition, chosen by the document's
        /// display units. The shape is always Rectangle here, while the offsets collection takes
        /// the document's shape.
        /// </summary>
        protected override JoinOpeningsVM InitNewItem(DoubleOpeningShapeDocument doubleOpeningShape) => new JoinOpeningsVM(OpeningShape.Rectangle)
        {
            From = Items.Count == 0 ? 0 : Items.Last().To,
            To = (Items.Count == 0 ? 0 : Items.Last().To) + (doubleOpeningShape.Doc.DisplayUnitSystem == DisplayUnit.IMPERIAL
                ? GlobalParametersOpenings.AdditionToOffsetI
                : GlobalParametersOpenings.AdditionToOffsetM),
            Insulation = doubleOpeningShape.Insulation
        };
        /// <summary>
        /// Copy used when duplicating a row; bounds, shape, insulation, auto-join and intersection
        /// offset are carried over, but GUID and the UI flags are not.
        /// </summary>
        protected override JoinOpeningsVM InitNewItem(JoinOpeningsVM item) => new JoinOpeningsVM(item.From, item.To, item.Shape, item.Insulation, item.AutoJoin, item.IntersectionOffsetFeet);

        /// <summary>
        /// Returns the row whose range fits the cut element, or null when none fits or the fitting
        /// row has its notification circle set. With FromConfigPage and no fit, the rows are
        /// adjusted or extended for the element, but the call still returns null.
        /// </summary>
        public JoinOpeningsVM GetJoinOpeningSettings(
            ElementPair cutElement,
            RecDimmensionPriority rectDimPriority,
            Global.PerformAction action = Global.PerformAction.Execute)
        {
            // The lookup runs for every action; only the config-page action below changes the
            // rows.
            var currentJoinOpeningSettings = AppropriateSettingSearchByBoundaries.FindAppropriateSettingByBoundings(cutElement, rectDimPriority, _items);
            if (action == Global.PerformAction.FromConfigPage)
            {
                if (currentJoinOpeningSettings is null)
                {
                    // A null list is replaced with an empty one, so the rebuild can start from
                    // nothing.
                    if (_items == null) _items = new ObservableCollectionWithItemChangeEvent<JoinOpeningsVM>();
                    // Works on a plain copy; the result replaces _items in one step at the end,
                    // instead of editing the bound collection row by row.
                    var offsetSettingsList = _items.ToList();

                    // fromWidth is the element's smaller dimension and toWidth its larger; for
                    // example, 0.6 by 0.3 gives fromWidth 0.3 and toWidth 0.6.
                    double fromWidth = Math.Min(cutElement.Dimentions.HeightOrOuterDiameter, cutElement.Dimentions.WidthOrInnerDiameter);
                    double toWidth = Math.Max(cutElement.Dimentions.HeightOrOuterDiameter, cutElement.Dimentions.WidthOrInnerDiameter);

                    if (offsetSettingsList.Count == 0)
                    {
                        // First row for an empty list: From stays 0, To is the element's larger
                        // dimension, and the row is flagged.
                        offsetSettingsList.Add(new JoinOpeningsVM(cutElement.ElementForm)
                        {
                            ShowNotificationCircle = true,
                            To = toWidth,
                            Insulation = cutElement.CuttingElement.InsulationThickness,
                        });
                    }
                    else
                    {
                        // Keyed by list index, so the chosen row can be edited in place in
                        // offsetSettingsList.
                        var suitableItems = new Dictionary<int, JoinOpeningsVM>();

                        for (var i = 0; i < offsetSettingsList.Count; i++)
                        {
                            // Null rows and rows starting at 0 are never candidates.
                            if (offsetSettingsList[i] is null ||
                                DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].From, 0)) continue;
                            // A row is a candidate when its From is at or below fromWidth (within
                            // tolerance) and its insulation is at least the element's.
                            if ((fromWidth - offsetSettingsList[i].From > 0 ||
                                 DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].From - fromWidth, 0))
                                && (offsetSettingsList[i].Insulation - cutElement.CuttingElement.InsulationThickness > 0 ||
                                    DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].Insulation, cutElement.CuttingElement.InsulationThickness)))
                            {
                                suitableItems.Add(i, offsetSettingsList[i]);
                            }
                        }

                        if (suitableItems.Count > 0)
                        {
                            // Picks the candidate with the smallest gap fromWidth - From, which is
                            // the highest From not above fromWidth. On a tie the later entry wins
                            // because the comparison is strict. For example, fromWidth 0.3 with
                            // candidates From 0.2 and 0.25 picks 0.25.
                            var lastSuitableOffsetId = suitableItems.Aggregate((x, y) => fromWidth - x.Value.From < fromWidth - y.Value.From ? x : y).Key;
                            // To becomes the larger of toWidth and From plus the metric addition.
                            // For example, with From 0.25 and toWidth 0.6, To becomes 0.6 if 0.25
                            // plus the addition is below 0.6.
                            offsetSettingsList[lastSuitableOffsetId].To = offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM < toWidth &&
                                                                          !DoubleUtilities.IsDoublesEqual(offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM, toWidth)
                                ? toWidth
                                : offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM;
                            // Marks the changed row, so the return below and later lookups yield
                            // null for it.
                            offsetSettingsList[lastSuitableOffsetId].ShowNotificationCircle = true;
                            // The range manager re-processes the From/To bounds after the change,
                            // and its result replaces the list.
                            offsetSettingsList = _rangeCollectionItemsManager.ProcessToFromRanges(offsetSettingsList);
                        }
                        else
                        {
                            // lastId holds the last row's From, not an index.
                            var lastId = offsetSettingsList.Last().From;
                            var lastTo = offsetSettingsList.Last().To;
                            // Reached when no row qualified, for example because the row covering
                            // fromWidth has lower insulation or starts at 0. If the last row
                            // straddles fromWidth (From 0.1, To 0.4 with fromWidth 0.3), its To is
                            // raised to toWidth when it is at or below it; a larger To is kept.
                            if (lastTo > fromWidth && lastId < fromWidth)
                            {
                                offsetSettingsList.Last().To = lastTo < toWidth || DoubleUtilities.IsDoublesEqual(lastTo - toWidth, 0)
                                    ? toWidth
                                    : lastTo;
                            }
                            else
                            {
                                // Otherwise a new flagged row is appended. It starts at the last
                                // To when that is at or below fromWidth, closing the gap (last To
                                // 0.2 with fromWidth 0.3 gives From 0.2); otherwise it starts at
                                // fromWidth itself.
                                var newJoinOpening = new JoinOpeningsVM(cutElement.ElementForm)
                                {
                                    ShowNotificationCircle = true,
                                    From = lastTo < fromWidth || DoubleUtilities.IsDoublesEqual(lastTo - fromWidth, 0)
                                        ? offsetSettingsList.Last().To
                                        : fromWidth,
                                    Insulation = cutElement.CuttingElement.InsulationThickness
                                };
                                // Same rule as for a chosen row: To is the larger of toWidth and
                                // From plus the metric addition.
                                newJoinOpening.To = newJoinOpening.From + GlobalParametersOpenings.AdditionToOffsetM < toWidth &&
                                                    !DoubleUtilities.IsDoublesEqual(newJoinOpening.From + GlobalParametersOpenings.AdditionToOffsetM, toWidth)
                                    ? toWidth
                                    : newJoinOpening.From + GlobalParametersOpenings.AdditionToOffsetM;
                                offsetSettingsList.Add(newJoinOpening);
                            }
                            offsetSettingsList = _rangeCollectionItemsManager.ProcessToFromRanges(offsetSettingsList);
                        }
                    }

                    // Replaces the collection with a new instance holding the rebuilt rows.
                    _items = new ObservableCollectionWithItemChangeEvent<JoinOpeningsVM>(offsetSettingsList);
                }
            }
            // Uses the result of the lookup made before any rebuild, so the config-page path with
            // no match returns null even after rows were added.
            return currentJoinOpeningSettings is null || currentJoinOpeningSettings.ShowNotificationCircle ? null : currentJoinOpeningSettings;
        }

        /// <summary>
        /// Overwrites the insulation of every row with one value; a null or empty list is left
        /// alone, and any exception is swallowed.
        /// </summary>
        public void CorrectSettingsIfNeeded(double insulation)
        {
            try
            {
                if (JoinOpenings != null && JoinOpenings.Count > 0)
                {
                    foreach (var item in JoinOpenings)
                        item.Insulation = insulation;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// One size-ranged join-opening row, serialized as JoinOpening; the default lengths are given
    /// in feet.
    /// </summary>
    [XmlType("JoinOpening")]
    public class JoinOpeningsVM : BindableBase, IRangeItemWithInsulation
    {
        /// <summary>
        /// Default upper bound, so a row created without explicit bounds spans 0 to 100 mm.
        /// </summary>
        private double _to = 0.328083989501312; /*= 100 mm || 0.328 ft*/
        private bool _showNotificationCircle;
        private OpeningShape _shape = OpeningShape.Rectangle;
        private bool _isSelectedEdited;
        private double _from;
        private double _insulation;
        private bool _autoJoin;
        /// <summary>
        /// Default intersection offset: 30 mm, expressed in feet.
        /// </summary>
        private double _intersectionOffsetFeet = 0.0984251968503937; /*= 30 mm || 0.0984 ft*/

        #region Properties

        /// <summary>
        /// Serialized as is; nothing in this class sets it.
        /// </summary>
        public string GUID { get; set; }

        /// <summary>
        /// A UI-only flag left out of the XML, so rows flagged during a config rebuild lose the
        /// flag once saved and reloaded.
        /// </summary>
        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set => SetProperty(ref _showNotificationCircle, value);
        }

        [XmlIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// The setter writes the field directly rather than through SetProperty, unlike the other
        /// properties.
        /// </summary>
        [XmlIgnore]
        public bool IsSelectedCellEdited
        {
            get => _isSelectedEdited;
            set => _isSelectedEdited = value;
        }

        /// <summary>
        /// From and To bound the element-size range this row applies to; the collection's rebuild
        /// compares them with the element's smaller and larger dimensions.
        /// </summary>
        public double From
        {
            get => _from;
            set => SetProperty(ref _from, value);
        }
        public double To
        {
            get => _to;
            set => SetProperty(ref _to, value);
        }

        public OpeningShape Shape
        {
            get => _shape;
            set => SetProperty(ref _shape, value);
        }

        public double Insulation
        {
            get => _insulation;
            set => SetProperty(ref _insulation, value);
        }
        public bool AutoJoin
        {
            get => _autoJoin;
            set => SetProperty(ref _autoJoin, value);
        }
        public double IntersectionOffsetFeet
        {
            get => _intersectionOffsetFeet;
            set => SetProperty(ref _intersectionOffsetFeet, value);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs; keeps the field defaults.
        /// </summary>
        public JoinOpeningsVM()
        {
        }

        /// <summary>
        /// From stays 0 and To keeps the 100 mm default.
        /// </summary>
        public JoinOpeningsVM(OpeningShape shape)
        {
            _shape = shape;
        }

        /// <summary>
        /// Sets every field directly, without going through SetProperty; used by the collection's
        /// copy for duplicated rows.
        /// </summary>
        public JoinOpeningsVM(double from, double to, OpeningShape shape, double insulation, bool autoJoin, double intersectionOffsetFeet)
        {
            _from = from;
            _to = to;
            _shape = shape;
            _insulation = insulation;
            _autoJoin = autoJoin;
            _intersectionOffsetFeet = intersectionOffsetFeet;
        }

        #endregion
    }

    /// <summary>
    /// General add-in options, serialized as MainSettings.
    /// </summary>
    [XmlType("MainSettings")]
    public class MainSettingsVM : BindableBase
    {
        #region Fields
        private bool _showNotificationCircle;
        private bool _checkCuttingElementsPresence;
        private bool _createOpeningsForFittings;
        private bool _checkOpeningFamilySymbol;
        private bool _clearApprovalParameters;
        /// <summary>
        /// Modeless dialogs are on by default; the other flags start false.
        /// </summary>
        private bool _useModelessDialogs = true;

        private string _sharedParametersPath = "";
        private ParameterInfoBase _markParameter;
        private ParameterInfoBase _shapeParameter;
        private ParameterInfoBase _elevationParameter;
        #endregion

        #region Properties

        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set => SetProperty(ref _showNotificationCircle, value);
        }
        public bool UseModelessDialogs
        {
            get => _useModelessDialogs;
            set => SetProperty(ref _useModelessDialogs, value);
        }
        public bool CheckCuttingElementsPresence
        {
            get => _checkCuttingElementsPresence;
            set => SetProperty(ref _checkCuttingElementsPresence, value);
        }
        public bool CreateOpeningsForFittings
        {
            get => _createOpeningsForFittings;
            set => SetProperty(ref _createOpeningsForFittings, value);
        }
        public bool CheckOpeningFamilySymbol
        {
            get => _checkOpeningFamilySymbol;
            set => SetProperty(ref _checkOpeningFamilySymbol, value);
        }
        public bool ClearApprovalParameters
        {
            get => _clearApprovalParameters;
            set => SetProperty(ref _clearApprovalParameters, value);
        }
        /// <summary>
        /// The getter fills a blank or whitespace path with the default shared-parameters file name
        /// from the application data folder, so a saved blank value reads back as that default. It
        /// writes the field directly, so no change is raised for that fill.
        /// </summary>
        public string SharedParametersPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_sharedParametersPath))
                {
                    _sharedParametersPath = AppDomainUtils.ApplicationData.GetFileName(GlobalParametersOpenings.File_T4R_Cut_Opening_SharedParameters, false);
                }
                return _sharedParametersPath;
            }
            set => SetProperty(ref _sharedParametersPath, value);
        }

        /// <summary>
        /// The three parameter descriptors are marked XmlIgnore, so they are not written to the
        /// XML.
        /// </summary>
        [XmlIgnore]
        [XmlElement("MarkParameter")]
        public ParameterInfoBase MarkParameter
        {
            get => _markParameter;
            set => SetProperty(ref _markParameter, value);
        }

        [XmlIgnore]
        [XmlElement("ShapeParameter")]
        public ParameterInfoBase ShapeParameter
        {
            get => _shapeParameter;
            set => SetProperty(ref _shapeParameter, value);
        }

        [XmlIgnore]
        [XmlElement("ElevationParameter")]
        public ParameterInfoBase ElevationParameter
        {
            get => _elevationParameter;
            set => SetProperty(ref _elevationParameter, value);
        }

        #endregion

        #region Methods

        [XmlIgnore]
        private ICommand _selectParameter;
        [XmlIgnore]
        public ICommand SelectParameter
        {
            get
            {
                if (_selectParameter is null)
                {
                    _selectParameter = new RelayCommandWithRS(param => InvokeParameterSelection(param), param => true);
                }
                return _selectParameter;
            }
            set => _selectParameter = value;
        }
        public void InvokeParameterSelection(object parameters)
        {
        }

        [XmlIgnore]
        private ICommand _browseForSharedParametersFile;
        [XmlIgnore]
        public ICommand BrowseForSharedParametersFile
        {
            get
            {
                if (_browseForSharedParametersFile is null)
                {
                    _browseForSharedParametersFile = new RelayCommandWithRS(param => InvokeBrowseForSharedParametersFile(), param => true);
                }
                return _browseForSharedParametersFile;
            }
            set => _browseForSharedParametersFile = value;
        }

        /// <summary>
        /// Opens a picker filtered to .txt files and stores the result through the property setter.
        /// It passes the raw field, which is still blank if the getter has not yet filled in the
        /// default. Any exception is discarded, leaving the path as it was.
        /// </summary>
        public void InvokeBrowseForSharedParametersFile()
        {
            try
            {
                SharedParametersPath = BrowseUtilities.BrowseForFilePath(_sharedParametersPath, "TXT files (*.txt)|*.txt", false, true);
            }
            catch
            {
                // ignored
            }
        }

        #endregion
    }

    /// <summary>
    /// A marking rule serialized as Marking: a mark string tied to an opening shape and a minimum
    /// width and height.
    /// </summary>
    [XmlType("Marking")]
    public class MarkingVM : BindableBase
    {
        #region Fields

        private OpeningShape _shape = OpeningShape.Rectangle;
        private double _minWidth;
        private double _minHeight;
        private string _mark;

        #endregion

        #region Properties

        [XmlIgnore]
        public bool IsSelected { get; set; }
        public OpeningShape Shape
        {
            get => _shape;
            set => SetProperty(ref _shape, value);
        }
        public double MinWidth
        {
            get => _minWidth;
            set => SetProperty(ref _minWidth, value);
        }
        public double MinHeight
        {
            get => _minHeight;
            set => SetProperty(ref _minHeight, value);
        }
        public string Mark
        {
            get => _mark;
            set => SetProperty(ref _mark, value);
        }

        #endregion

        #region Methods


        /// <summary>
        /// Parameterless constructor that XmlSerializer needs.
        /// </summary>
        public MarkingVM()
        {
        }

        public MarkingVM(
            OpeningShape shape,
            double minWidth,
            double minHeight,
            string mark)
        {
            _shape = shape;
            _minWidth = minWidth;
            _minHeight = minHeight;
            _mark = mark;
        }

        #endregion
    }

    /// <summary>
    /// Container for the three size-ranged setting collections; each is created up front, so a new
    /// instance is usable without loading.
    /// </summary>
    public class OffsetJoinInterferenceSettingsVM : BindableBase
    {
        #region Fields
        private OffsetsCollectionVM _offsets = new OffsetsCollectionVM();
        private JoinOpeningsCollectionVM _joinOpenings = new JoinOpeningsCollectionVM();
        private InterferenceCheckCollection _interference = new InterferenceCheckCollection();
        private bool _showNotificationCircle;
        #endregion

        #region Properties

        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set => SetProperty(ref _showNotificationCircle, value);
        }

        /// <summary>
        /// Serialized under DefaultCutOpeningOffsets. The getter recreates an empty collection if
        /// null was assigned, so it never returns null; JoinOpenings and Interference have no such
        /// guard.
        /// </summary>
        [XmlElement("DefaultCutOpeningOffsets")]
        public OffsetsCollectionVM Offsets
        {
            get
            {
                if (_offsets is null) _offsets = new OffsetsCollectionVM();
                return _offsets;
            }
            set => SetProperty(ref _offsets, value);
        }

        [XmlElement("JoinOpenings")]
        public JoinOpeningsCollectionVM JoinOpenings
        {
            get => _joinOpenings;
            set => SetProperty(ref _joinOpenings, value);
        }

        [XmlElement("InterferenceCheck")]
        public InterferenceCheckCollection Interference
        {
            get => _interference;
            set => SetProperty(ref _interference, value);
        }

        #endregion

        #region Constructors

        public OffsetJoinInterferenceSettingsVM()
        {
        }

        /// <summary>
        /// Passes one insulation value to the three collections in order; an exception in one skips
        /// those after it and is swallowed.
        /// </summary>
        public void CorrectSettingsIfNeeded(double insulation)
        {
            try
            {
                Offsets?.CorrectSettingsIfNeeded(insulation);
                JoinOpenings?.CorrectSettingsIfNeeded(insulation);
                Interference?.CorrectSettingsIfNeeded(insulation);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }

    /// <summary>
    /// Size-ranged offset rows, serialized as DefaultCutOpeningOffsets, together with the choice of
    /// how the opening size is calculated.
    /// </summary>
    [XmlType("DefaultCutOpeningOffsets")]
    public class OffsetsCollectionVM : RangeItemsBaseViewModel<OffsetsVM>
    {
        #region Fields
        private OpeningSizeType _openingSizeCalculationBy;
        #endregion

        #region Properties

        /// <summary>
        /// Alias of the base Items list, with the same notification pattern as the join collection.
        /// </summary>
        public ObservableCollectionWithItemChangeEvent<OffsetsVM> Offsets
        {
            get => Items;
            set
            {
                Items = value;
                OnPropertyChanged(nameof(Items));
            }

        }

        /// <summary>
        /// Read in ProceedCutElement: ByOffset applies the matched row's offsets, and any other
        /// value zeroes them.
        /// </summary>
        public OpeningSizeType OpeningSizeCalculationBy
        {
            get => _openingSizeCalculationBy;
            set => SetProperty(ref _openingSizeCalculationBy, value);
        }
        #endregion

        #region Constructor

        public OffsetsCollectionVM()
        {
            // Hooks the base handler to the initial list's item-changed event, as in the join
            // collection.
            _items.ItemPropertyChanged += Items_ItemPropertyChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by the base class when rows change; re-raises the change under the Offsets name.
        /// </summary>
        protected override void ItemsPropertyChanged() => OnPropertyChanged(nameof(Offsets));

        /// <summary>
        /// Like the join row factory, but it takes its shape from the document and also sets
        /// CutOffset to the insulation, so a new row starts with an offset equal to the insulation
        /// thickness.
        /// </summary>
        protected override OffsetsVM InitNewItem(DoubleOpeningShapeDocument doubleOpeningShape) => new OffsetsVM(doubleOpeningShape.OpeningShape)
        {
            From = Items.Count == 0 ? 0 : Items.Last().To,
            To = (Items.Count == 0 ? 0 : Items.Last().To) + (doubleOpeningShape.Doc.DisplayUnitSystem == DisplayUnit.IMPERIAL
                    ? GlobalParametersOpenings.AdditionToOffsetI
                    : GlobalParametersOpenings.AdditionToOffsetM),
            Insulation = doubleOpeningShape.Insulation,
            CutOffset = doubleOpeningShape.Insulation,
        };

        /// <summary>
        /// Copy used when duplicating a row; only the shape, the bounds and the three cut offsets
        /// are passed to the constructor.
        /// </summary>
        protected override OffsetsVM InitNewItem(OffsetsVM item) => new OffsetsVM(item.Shape, item.From, item.To, item.CutOffset,
            item.AdditionalBottomCutOffset, item.AdditionalTopCutOffset);

        /// <summary>
        /// Applies the matching offset row to the cut element, writing results into cutElement and
        /// excludeReason. excludeReason becomes CutElementOffsetConfigNotFound when no row matches
        /// or the matching row is flagged; otherwise the value passed in is kept. With
        /// FromConfigPage and no match, the rows are rebuilt as in GetJoinOpeningSettings, and the
        /// new offsets are also written onto the element.
        /// </summary>
        public void ProceedCutElement(
            ElementPair cutElement,
            RecDimmensionPriority rectDimPriority,
            ref ExcludeReason excludeReason,
            Global.PerformAction action)
        {
            OffsetsVM currentOffsetSettingsVm = null;
            // A null or empty list skips the lookup, leaving currentOffsetSettingsVm null.
            if (_items != null && _items.Count > 0)
            {
                currentOffsetSettingsVm = AppropriateSettingSearchByBoundaries.FindAppropriateSettingByBoundings(cutElement, rectDimPriority, _items);
                if (currentOffsetSettingsVm is not null)
                {
                    cutElement.CurrentElementForm = currentOffsetSettingsVm.Shape;
                    // Only ByOffset copies the row's top and bottom offsets; any other mode sets
                    // all three offsets to 0.
                    if (OpeningSizeCalculationBy == OpeningSizeType.ByOffset)
                    {
                        cutElement.AdditionalTopCutOffset = currentOffsetSettingsVm.AdditionalTopCutOffset;
                        cutElement.AdditionalBottomCutOffset = currentOffsetSettingsVm.AdditionalBottomCutOffset;
                        // Insulation is added to the row's offset: a row offset of 0.1 with
                        // insulation 0.05 gives CutOffset 0.15. With no cutting element or zero
                        // insulation, the row offset is used alone.
                        if (cutElement.CuttingElement != null && !DoubleUtilities.IsDoublesEqual(cutElement.CuttingElement.InsulationThickness, 0))
                        {
                            cutElement.CutOffset = currentOffsetSettingsVm.CutOffset + cutElement.CuttingElement.InsulationThickness;
                        }
                        else
                        {
                            cutElement.CutOffset = currentOffsetSettingsVm.CutOffset;
                        }
                    }
                    else
                    {
                        cutElement.CutOffset = 0;
                        cutElement.AdditionalTopCutOffset = 0;
                        cutElement.AdditionalBottomCutOffset = 0;
                    }
                    // Copied in every mode, together with the constant sizes and the sizing basis.
                    cutElement.OpeningDimensionsType = OpeningSizeCalculationBy;
                    cutElement.OpeningDiameterConst = currentOffsetSettingsVm.OpeningDiameterConst;
                    cutElement.OpeningWidthConst = currentOffsetSettingsVm.OpeningWidthConst;
                    cutElement.OpeningHeightConst = currentOffsetSettingsVm.OpeningHeightConst;
                    cutElement.Dimentions.SizeBy = currentOffsetSettingsVm.OpeningSizeBy;
                }
                // A flagged row has already had its values copied above, but the element is still
                // marked as excluded.
                if (currentOffsetSettingsVm is null || currentOffsetSettingsVm.ShowNotificationCircle)
                {
                    excludeReason = ExcludeReason.CutElementOffsetConfigNotFound;
                }
            }
            // Also runs when the list was null or empty, since no lookup happened then.
            if (action == Global.PerformAction.FromConfigPage && currentOffsetSettingsVm is null)
            {
                if (_items == null) _items = new ObservableCollectionWithItemChangeEvent<OffsetsVM>();
                var offsetSettingsList = _items.ToList();

                var fromWidth = Math.Min(cutElement.Dimentions.HeightOrOuterDiameter, cutElement.Dimentions.WidthOrInnerDiameter);
                var toWidth = Math.Max(cutElement.Dimentions.HeightOrOuterDiameter, cutElement.Dimentions.WidthOrInnerDiameter);

                if (offsetSettingsList.Count == 0)
                {
                    // First row: From 0, To the larger dimension, and a cut offset equal to the
                    // insulation, which is also copied to the element.
                    offsetSettingsList.Add(new OffsetsVM(cutElement.ElementForm)
                    {
                        ShowNotificationCircle = true,
                        To = toWidth,
                        Insulation = cutElement.CuttingElement.InsulationThickness,
                        CutOffset = cutElement.CuttingElement.InsulationThickness,
                    });
                    cutElement.CutOffset = offsetSettingsList[0].CutOffset;
                }
                else
                {
                    // Same candidate rule as the join rebuild: From at or below fromWidth and
                    // insulation at least the element's, skipping null rows and rows starting at
                    // 0.
                    var suitableItems = new Dictionary<int, OffsetsVM>();

                    for (var i = 0; i < offsetSettingsList.Count; i++)
                    {
                        if (offsetSettingsList[i] is null ||
                            DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].From, 0)) continue;
                        if ((fromWidth - offsetSettingsList[i].From > 0 ||
                             DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].From - fromWidth, 0))
                            && (offsetSettingsList[i].Insulation - cutElement.CuttingElement.InsulationThickness > 0 ||
                                DoubleUtilities.IsDoublesEqual(offsetSettingsList[i].Insulation, cutElement.CuttingElement.InsulationThickness)))
                        {
                            suitableItems.Add(i, offsetSettingsList[i]);
                        }
                    }

                    if (suitableItems.Count > 0)
                    {
                        // The candidate closest below fromWidth; on a tie the later entry wins.
                        var lastSuitableOffsetId = suitableItems.Aggregate((x, y) => fromWidth - x.Value.From < fromWidth - y.Value.From ? x : y).Key;
                        offsetSettingsList[lastSuitableOffsetId].To = offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM < toWidth &&
                                                                      !DoubleUtilities.IsDoublesEqual(offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM, toWidth)
                            ? toWidth
                            : offsetSettingsList[lastSuitableOffsetId].From + GlobalParametersOpenings.AdditionToOffsetM;
                        offsetSettingsList[lastSuitableOffsetId].ShowNotificationCircle = true;

                        // The element takes the chosen row's cut offset as is, without adding
                        // insulation as the lookup path does.
                        cutElement.CutOffset = offsetSettingsList[lastSuitableOffsetId].CutOffset;

                        offsetSettingsList = _rangeCollectionItemsManager.ProcessToFromRanges(offsetSettingsList);
                    }
                    else
                    {
                        // lastId holds the last row's From. If the last row straddles fromWidth,
                        // its To may be raised to toWidth, and the element's values are left
                        // unchanged in that branch.
                        var lastId = offsetSettingsList.Last().From;
                        var lastTo = offsetSettingsList.Last().To;
                        if (lastTo > fromWidth && lastId < fromWidth)
                        {
                            offsetSettingsList.Last().To = lastTo < toWidth || DoubleUtilities.IsDoublesEqual(lastTo - toWidth, 0)
                                ? toWidth
                                : lastTo;
                        }
                        else
                        {
                            // New flagged row, starting at the last To or at fromWidth as in the
                            // join rebuild. Its constant sizes come from the element: diameter and
                            // height from ActualHeightOrOuterDiameter, and width from
                            // WidthOrInnerDiameter.
                            var newOffset = new OffsetsVM(cutElement.ElementForm)
                            {
                                ShowNotificationCircle = true,
                                From = lastTo < fromWidth || DoubleUtilities.IsDoublesEqual(lastTo - fromWidth, 0)
                                    ? offsetSettingsList.Last().To
                                    : fromWidth,
                                Insulation = cutElement.CuttingElement.InsulationThickness,
                                CutOffset = cutElement.CuttingElement.InsulationThickness,
                                OpeningDiameterConst = cutElement.Dimentions.ActualHeightOrOuterDiameter,
                                OpeningWidthConst = cutElement.Dimentions.WidthOrInnerDiameter,
                                OpeningHeightConst = cutElement.Dimentions.ActualHeightOrOuterDiameter
                            };
                            // To is the larger of toWidth and From plus the metric addition.
                            newOffset.To = newOffset.From + GlobalParametersOpenings.AdditionToOffsetM < toWidth &&
                                           !DoubleUtilities.IsDoublesEqual(newOffset.From + GlobalParametersOpenings.AdditionToOffsetM, toWidth)
                                ? toWidth
                                : newOffset.From + GlobalParametersOpenings.AdditionToOffsetM;
                            offsetSettingsList.Add(newOffset);
                            // Copies the new row's constant sizes and cut offset onto the element.
                            cutElement.OpeningDiameterConst = offsetSettingsList.Last().OpeningDiameterConst;
                            cutElement.OpeningWidthConst = offsetSettingsList.Last().OpeningWidthConst;
                            cutElement.OpeningHeightConst = offsetSettingsList.Last().OpeningHeightConst;
                            cutElement.CutOffset = offsetSettingsList.Last().CutOffset;
                        }
                        offsetSettingsList = _rangeCollectionItemsManager.ProcessToFromRanges(offsetSettingsList);
                    }
                }

                // Set on every config-page rebuild, whichever branch ran.
                excludeReason = ExcludeReason.CutElementOffsetConfigNotFound;
                // Replaces the bound collection with the rebuilt rows.
                _items = new ObservableCollectionWithItemChangeEvent<OffsetsVM>(offsetSettingsList);
            }
        }

        /// <summary>
        /// Overwrites every row's Insulation but leaves CutOffset unchanged; a null or empty list
        /// is left alone, and exceptions are swallowed.
        /// </summary>
        public void CorrectSettingsIfNeeded(double insulation)
        {
            try
            {
                if (Offsets != null && Offsets.Count > 0)
                {
                    foreach (var item in Offsets)
                        item.Insulation = insulation;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
