/*
 * Keeps the duct insulation entries of the openings configuration, written to XML under the
 * InsulationDuctItems type name, and provides commands that add, duplicate, delete and reorder
 * them. Editing methods copy the list, change the copy and assign a new collection through the
 * Insulations setter, which moves the ItemPropertyChanged subscription to the new collection.
 * Whenever an entry's Insulation value changes, the handler sorts the list in ascending order
 * again, so a manual reorder lasts only until a value is edited. GetApropriateInsulation matches a
 * duct's insulation thickness to the smallest entry that covers it, or to an exact entry under the
 * increment action, where a missing value is added. It then copies the chosen value into that
 * entry's interference, join and offset settings.
 */
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// Коллекция воздуховодов, которые выступают генератором верстального элемента
    /// </summary>
    [XmlType("InsulationDuctItems")]
    public class InsulationsCollectionDuctsVM : BindableBase, IInsulationsCollection
    {
        #region Fields


        /// <summary>
        /// The re-sort handler is attached only when a collection is assigned through the
        /// Insulations setter. This initial empty collection has no handler until the first
        /// assignment.
        /// </summary>
        private ObservableCollectionWithItemChangeEvent<InsulationDuctVM> _insulations =
            new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>();
        private bool _showNotificationCircle;


        #endregion

        #region Properties
        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            // Set by nothing shown in this class. The setter raises no change notification.
            get => _showNotificationCircle;
            set
            {
                _showNotificationCircle = value;
            }
        }
        public ObservableCollectionWithItemChangeEvent<InsulationDuctVM> Insulations
        {
            get => _insulations;
            set
            {
                // The handler is detached from the outgoing collection before SetProperty and
                // attached to the incoming one after it. This way only the current collection can
                // trigger a re-sort, and a replaced collection no longer calls back into this
                // object.
                if (_insulations != null)
                    _insulations.ItemPropertyChanged -= Insulations_ItemPropertyChanged;
                SetProperty(ref _insulations, value);
                if(_insulations != null)
                {
                    _insulations.ItemPropertyChanged += Insulations_ItemPropertyChanged;
                }
            }
        }

        private void Insulations_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of an entry's Insulation property counts. Null event args, blank names
            // and other property names are ignored.
            if (e != null && !string.IsNullOrWhiteSpace(e.PropertyName) && e.PropertyName == nameof(InsulationDuctVM.Insulation))
            {
                if (Insulations is null)
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>();
                var insList = Insulations.ToList();
                if (insList.Count > 0)
                {
                    // Sorting ascending and assigning through the setter moves the handler onto
                    // the new collection; for example, values 0, 50, 25 after an edit become 0,
                    // 25, 50. The same entry objects are reused, so their IsSelected state carries
                    // over.
                    insList = insList.OrderBy(x => x.Insulation).ToList();
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insList);
                }
            }
        }

        #region Реализация интерфейса

        [XmlIgnore]
        public bool IsEnabled
        {
            get
            {
                // Worked out on each read: true only with two or more entries.
                return _insulations.Count > 1 ? true : false;
            }
        }

        #endregion
        #endregion



        #region Command

        [XmlIgnore]
        private ICommand? _new;
        [XmlIgnore]
        private ICommand _duplicate;
        [XmlIgnore]
        private ICommand? _delete;
        [XmlIgnore]
        private ICommand? _moveDown;
        [XmlIgnore]
        private ICommand? _moveUp;
        #endregion
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public InsulationsCollectionDuctsVM()
        {

        }
        #region Commands
        #region Добавление верстки и работа с ней
        [XmlIgnore]
        public ICommand? New
        {
            // A parameter that is not a Revit Document becomes null, and AddNewItem then does
            // nothing.
            get => _new ??= new RelayCommandWithRS(param => AddNewItem(param as Autodesk.Revit.DB.Document ?? null));
            set => _new = value;
        }
        [XmlIgnore]
        public ICommand? Delete
        {
            // The can-execute check ignores its parameter and passes null to
            // IsAnySelectedAndNotZero, as do the commands below.
            get => _delete ??= new RelayCommandWithRS(param => RemoveItem(),
                  param => IsAnySelectedAndNotZero(null));
            set => _delete = value;
        }
        [XmlIgnore]
        public ICommand Duplicate
        {
            get => _duplicate ??= new RelayCommandWithRS(param => DuplicateItem(),
                  param => IsAnySelectedAndNotZero(null));
            set => _duplicate = value;
        }
        [XmlIgnore]
        public ICommand? MoveDown
        {
            get => _moveDown ??= new RelayCommandWithRS(param => MoveItemDown(),
          param => IsAnySelectedAndNotZero(null));
            set => _moveDown = value;
        }
        [XmlIgnore]
        public ICommand? MoveUp
        {
            get => _moveUp ??= new RelayCommandWithRS(param => MoveItemUp(),
          param => IsAnySelectedAndNotZero(null));
            set => _moveUp = value;
        }

        #endregion
        #endregion


        #region Methods
        /// <summary>
        /// Добавление нового элемента в коллекцию верстки
        /// </summary>
        public void AddNewItem(Autodesk.Revit.DB.Document? doc)
        {
            try
            {
                // The display unit system comes from the document, so without one no entry is
                // added.
                if (doc is not null)
                {
                    if (Insulations == null)
                        Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>();
                    var displayUnits = doc.DisplayUnitSystem;
                    var insList = Insulations.ToList();
                    var insVm = new InsulationDuctVM();
                    var maxIns = 0.0;
                    if (insList.Count > 0)
                    {
                        maxIns = insList.Max(x => x.Insulation);
                        // The new value is the current maximum plus AdditionToInsulationI for
                        // imperial display units, or AdditionToInsulationM otherwise. With entries
                        // 0 and 25, the new entry gets 25 plus that step. An empty list gets 0.
                        insVm.Insulation = maxIns + (displayUnits == Autodesk.Revit.DB.DisplayUnit.IMPERIAL ? GlobalParametersOpenings.AdditionToInsulationI : GlobalParametersOpenings.AdditionToInsulationM);
                    }
                    else
                        insVm.Insulation = 0.0;

                    insList.Add(insVm);
                    // Assigning through the setter also moves the re-sort handler onto the new
                    // collection.
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insList);
                }
            }
            catch
            {

            }
        }
        #region Удаление верстки и работа с ней
        /// <summary>
        /// Метод удаление верстки из коллекции
        /// </summary>
        public void RemoveItem()
        {
            try
            {
                if (Insulations is { Count: > 0 })
                {
                    var insList = Insulations.ToList();
                    // Removes every selected entry except those equal to zero by IsDoublesEqual,
                    // so a zero entry survives even when it is selected.
                    insList.RemoveAll(x => x.IsSelected && !x.Insulation.IsDoublesEqual(0));
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insList);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Метод дублирует выбранную верстку
        /// </summary>
        private void DuplicateItem()
        {
            try
            {
                List<InsulationDuctVM> insulations = Insulations.ToList();
                // Only the first selected entry is duplicated, copying just its Insulation value.
                var insulationChecked = insulations.FirstOrDefault((x => x.IsSelected));
                if (insulationChecked != null)
                {
                    int index = insulations.IndexOf(insulationChecked);
                    var newInsulation = new InsulationDuctVM(insulationChecked.Insulation);
                    // The copy lands directly after the original: appended when the original is
                    // last, otherwise inserted at index + 1.
                    if(index + 1 == insulations.Count)
                    {
                        insulations.Add(newInsulation);
                    }
                    else
                    {
                        index++;
                        insulations.Insert(index, newInsulation);
                    }
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insulations);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Метод перемещение выбранной верстки вниз по колекции
        /// </summary>
        private void MoveItemDown()
        {
            try
            {
                if (Insulations is { Count: > 0 })
                {
                    var insList = Insulations.ToList();
                    var insVm = insList.FirstOrDefault((x => x.IsSelected));
                    if (insVm != null)
                    {
                        var index = insList.IndexOf(insVm);
                        var nextIndex = index + 1;
                        // Swaps the first selected entry with the next one. Nothing happens when
                        // it is already last.
                        if (nextIndex < insList.Count)
                        {
                            var nextIns = insList[nextIndex];
                            insList[nextIndex] = insList[index];
                            insList[index] = nextIns;
                            Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insList);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// метод перемещения выбранной верстки вверх
        /// </summary>
        private void MoveItemUp()
        {
            try
            {
                if (Insulations is { Count: > 0 })
                {
                    var insList = Insulations.ToList();
                    var insVm = insList.FirstOrDefault((x => x.IsSelected));
                    if (insVm != null)
                    {
                        var index = insList.IndexOf(insVm);
                        var prevIndex = index - 1;
                        // An entry swaps only into index 1 or higher, so the entry at index 0
                        // keeps its place. A selected entry at index 1 does not move.
                        if (prevIndex >= 1)
                        {
                            var prevIns = insList[prevIndex];
                            insList[prevIndex] = insList[index];
                            insList[index] = prevIns;
                            Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insList);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
        /// <summary>
        /// Метод проверяет, выбрана ли хоть одна верстка и ее значение не равно нулю
        /// </summary>
        /// <returns></returns>
        public bool IsAnySelectedAndNotZero(object? command)
        {
            try
            {
                // True when some entry is both selected and non-zero. If Insulations is null, Any
                // throws and the catch returns false.
                if (Insulations.Any(x => !x.Insulation.IsDoublesEqual(0.0) && x.IsSelected))
                    return true;
            }
            catch
            {
                // ignored
            }
            return false;
        }
        #region Окончательные настройки верстки
        /// <summary>
        /// Метод выбирает подходящую верстку под конретный скрываемый размер
        /// </summary>
        public IInsulation GetApropriateInsulation(ElementPair cutElement, Global.PerformAction action)
        {
            InsulationDuctVM insulation = null;
            try
            {
                // The duct's insulation thickness. Each entry is compared with it through the
                // difference Insulation - insTh.
                double insTh = cutElement.CuttingElement.InsulationThickness;
                var insList = new List<InsulationDuctVM>();
                foreach (var ins in _insulations)
                {
                    // Under the increment action only entries equal to the thickness qualify.
                    // Otherwise entries at or above it qualify, with equality checked by
                    // IsDoublesEqual on the difference.
                    if (action == Global.PerformAction.OPENING_INCREMENT_SELECTED)
                    {
                        if(ins is not null && (ins.Insulation - insTh).IsDoublesEqual(0))
                        {
                            insList.Add(ins);
                        }
                    }
                    else
                    {
                        if(ins is not null && (ins.Insulation - insTh > 0 || (ins.Insulation - insTh).IsDoublesEqual(0)))
                        {
                            insList.Add(ins);
                        }
                    }
                }
                if(insList.Count > 0)
                {
                    // Picks the candidate with the smallest excess over the thickness. With
                    // entries 0, 25, 50 and a thickness of 30, only 50 qualifies. With a thickness
                    // of 25, both 25 and 50 qualify, and 25 wins with an excess of 0. On equal
                    // excess the later candidate is kept, because the comparison is strict.
                    insulation = insList.Aggregate((x, y) => x.Insulation - insTh < y.Insulation - insTh ? x : y);
                    // The chosen entry writes its own value into its dependent settings before
                    // being returned.
                    CorrectInsulationValueForSettings(insulation);
                }
                else if (action == Global.PerformAction.OPENING_INCREMENT_SELECTED)
                {
                    //Если такой размер еще не содержится в настройке - то его нужно добавить и отсортировать по порядку
                    if (_insulations == null)
                        _insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>();
                    // A new entry with the thickness is added only if no entry already equals it.
                    // The list is sorted ascending and assigned through the setter, and the new
                    // entry is returned. Otherwise insulation stays null.
                    if (!_insulations.Any(x => x.Insulation.IsDoublesEqual(insTh)))
                    {
                        List<InsulationDuctVM> insulationsList = _insulations.ToList();
                        // The second constructor argument is true here, because this branch runs
                        // only under the increment action.
                        insulation = new InsulationDuctVM(insTh, action == Global.PerformAction.OPENING_INCREMENT_SELECTED);
                        insulationsList.Add(insulation);
                        insulationsList = insulationsList.OrderBy(x => x.Insulation).ToList();
                        Insulations = new ObservableCollectionWithItemChangeEvent<InsulationDuctVM>(insulationsList);
                    }
                }
            }
            catch
            {
                // ignored
            }
            return insulation;
        }

        /// <summary>
        /// Метод корректирует настройки верстки и их зависимых - отверстий, обрезки, объединения
        /// </summary>
        /// <param name="insulation"></param>
        private void CorrectInsulationValueForSettings(InsulationDuctVM insulation)
        {
            // Copies the entry's Insulation value into every interference, join opening and offset
            // setting. Any null sub-list is skipped, so those settings hold the same value as the
            // chosen entry.
            if (insulation?.OffsetJoinInterferenceSettings != null)
            {
                var listInterference = insulation.OffsetJoinInterferenceSettings.Interference?.Interferences;
                if (listInterference != null)
                    foreach (var interference in listInterference)
                        interference.Insulation = insulation.Insulation;
                var listJoinOpenings = insulation.OffsetJoinInterferenceSettings.JoinOpenings?.JoinOpenings;
                if (listJoinOpenings != null)
                    foreach (var join in listJoinOpenings)
                        join.Insulation = insulation.Insulation;
                var listOffsets = insulation.OffsetJoinInterferenceSettings.Offsets?.Offsets;
                if (listOffsets != null)
                    foreach (var offset in listOffsets)
                        offset.Insulation = insulation.Insulation;
            }
        }
        /// <summary>
        /// Если какая-то из верстки была изменена, то ее настройки так же необходимо скорректировать
        /// </summary>
        public void CorrectSettingsIfNeeded()
        {
            try
            {
                if (_insulations is { Count: > 0 })
                {
                    // Each entry corrects its own dependent settings. An exception from one entry
                    // skips the remaining entries and is swallowed by the catch.
                    foreach (var insulationVm in _insulations)
                    {
                        insulationVm.CorrectSettingsIfNeeded();
                    }
                }
            }
            catch(Exception)
            {
            }
        }
        #endregion
        #endregion
    }
}
