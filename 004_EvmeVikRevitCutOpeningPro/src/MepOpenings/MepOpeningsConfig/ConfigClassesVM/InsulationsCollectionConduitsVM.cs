/*
 * Keeps the ordered list of conduit insulation entries for the openings configuration and provides
 * commands that add, duplicate, delete and reorder them. Only the Insulations list goes into the
 * XML under the InsulationConduitsItems type name. Every editing method copies the current list,
 * changes the copy and assigns a new collection to Insulations, so SetProperty raises one change
 * for the whole list. Delete, Duplicate, MoveDown and MoveUp can run only while
 * IsAnySelectedAndNotZero finds a selected entry with a non-zero value. GetApropriateInsulation
 * returns the first entry when any exist. CorrectSettingsIfNeeded passes the call on to each
 * entry.
 */
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// Коллекция коробов, которые выступают генератором верстального элемента
    /// </summary>
    [XmlType("InsulationConduitsItems")]
    public class InsulationsCollectionConduitsVM : BindableBase, IInsulationsCollection
    {
        #region Fields


        /// <summary>
        /// Backing list. It starts empty, but the setter can replace it, so several methods still
        /// test it for null before use.
        /// </summary>
        private ObservableCollectionWithItemChangeEvent<InsulationConduitVM> _insulations =
            new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>();
        private bool _showNotificationCircle;
        #endregion

        #region Properties
        /// <summary>
        /// Set to true when GetApropriateInsulation seeds an empty list. The setter raises no
        /// change notification, so a bound view sees a new value only when it reads the property
        /// again.
        /// </summary>
        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set
            {
                _showNotificationCircle = value;
            }
        }
        public ObservableCollectionWithItemChangeEvent<InsulationConduitVM> Insulations
        {
            get => _insulations;
            set => SetProperty(ref _insulations, value);
        }
        [XmlIgnore]
        public bool IsEnabled
        {
            // Worked out on each read: true only when there are two or more entries, false for 0
            // or 1.
            get
            {
                return _insulations.Count > 1 ? true : false;
            }
        }
        #endregion
        #region Command

        /// <summary>
        /// Command instances are created lazily by the public properties below and, like them, are
        /// kept out of the XML.
        /// </summary>
        [XmlIgnore]
        private ICommand _new;
        [XmlIgnore]
        private ICommand _duplicate;
        [XmlIgnore]
        private ICommand _delete;
        [XmlIgnore]
        private ICommand _moveDown;
        [XmlIgnore]
        private ICommand _moveUp;
        #endregion
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. The field initializer already
        /// supplies the empty list.
        /// </summary>
        public InsulationsCollectionConduitsVM()
        {

        }
        #region Commands
        #region Добавление верстки и работа с ней
        [XmlIgnore]
        public ICommand New
        {
            // The command parameter is expected to be the Revit Document. Any other value becomes
            // null through the as cast.
            get => _new ??= new RelayCommandWithRS(param => AddNewItem(param as Autodesk.Revit.DB.Document));
            set => _new = value;
        }
        [XmlIgnore]
        public ICommand Delete
        {
            // The can-execute check ignores its parameter and passes null to
            // IsAnySelectedAndNotZero. The same holds for the three commands below.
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
        public ICommand MoveDown
        {
            get => _moveDown ??= new RelayCommandWithRS(param => MoveItemDown(),
          param => IsAnySelectedAndNotZero(null));
            set => _moveDown = value;
        }
        [XmlIgnore]
        public ICommand MoveUp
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
        public void AddNewItem(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                if (Insulations == null)
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>();
                // A null doc throws here and the empty catch swallows it, so no entry is added. A
                // null Insulations may already have been replaced by an empty list by then.
                var displayUnits = doc.DisplayUnitSystem;
                var insList = Insulations.ToList();
                var insVm = new InsulationConduitVM();
                var maxIns = 0.0;
                if (insList.Count > 0)
                {
                    // The new entry is one step above the current maximum, not above the last
                    // entry. With values 0 and 25, it gets 25 plus the unit-dependent addition.
                    maxIns = insList.Max(x => x.Insulation);
                    // The step is AdditionToInsulationI when the document displays imperial units,
                    // and AdditionToInsulationM for any other unit system.
                    insVm.Insulation = maxIns + (displayUnits == Autodesk.Revit.DB.DisplayUnit.IMPERIAL ? GlobalParametersOpenings.AdditionToInsulationI : GlobalParametersOpenings.AdditionToInsulationM);
                }
                else
                    insVm.Insulation = 0.0;
                
                insList.Add(insVm);
                // Replacing the whole collection instead of adding to it raises a single
                // Insulations change through SetProperty.
                Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(insList);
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
                    // Removes every selected entry except those whose value is zero by
                    // IsDoublesEqual, so a zero entry survives deletion even when it is selected.
                    insList.RemoveAll(x => x.IsSelected && !x.Insulation.IsDoublesEqual(0));
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(insList);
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
                List<InsulationConduitVM> insulations = Insulations.ToList();
                // Only the first selected entry is duplicated. The copy is built from its
                // Insulation value alone, through the one-argument constructor.
                var insulationChecked = insulations.FirstOrDefault((x => x.IsSelected));
                if (insulationChecked != null)
                {
                    int index = insulations.IndexOf(insulationChecked);
                    var newInsulation = new InsulationConduitVM(insulationChecked.Insulation);
                    // The copy goes directly after the original. It is appended when the original
                    // is last, and inserted at index + 1 otherwise, so an original at index 1 of 3
                    // puts its copy at index 2.
                    if (index + 1 == insulations.Count)
                    {
                        insulations.Add(newInsulation);
                    }
                    else
                    {
                        index++;
                        insulations.Insert(index, newInsulation);
                    }
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(insulations);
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
                    // Only the first selected entry moves. It swaps with the next one only when
                    // that index exists, so the last entry stays where it is.
                    var insVm = insList.FirstOrDefault((x => x.IsSelected));
                    if (insVm != null)
                    {
                        var index = insList.IndexOf(insVm);
                        var nextIndex = index + 1;
                        if (nextIndex < insList.Count)
                        {
                            var nextIns = insList[nextIndex];
                            insList[nextIndex] = insList[index];
                            insList[index] = nextIns;
                            Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(insList);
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
                        // keeps its place. For example, a selected entry at index 3 swaps with
                        // index 2, while one at index 1 does not move.
                        if (prevIndex >= 1)
                        {
                            var prevIns = insList[prevIndex];
                            insList[prevIndex] = insList[index];
                            insList[index] = prevIns;
                            Insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(insList);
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
        public bool IsAnySelectedAndNotZero(object command)
        {
            try
            {
                // True when some entry is both selected and non-zero. If Insulations is null, Any
                // throws and the catch turns that into false.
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
            InsulationConduitVM insulation = null;
            try
            {
                // With a non-empty list the first entry is returned, whatever cutElement holds.
                if (!_insulations.IsNullOrEmptyIList())
                {
                    insulation = _insulations[0];
                }
                else if(action == Global.PerformAction.OPENING_INCREMENT_SELECTED)
                {
                    // With an empty or null list and the increment action, a single zero entry is
                    // created, with the second constructor argument set to true. It is assigned to
                    // the field directly, bypassing the Insulations setter and its notification.
                    // Here insulation stays null, so this call returns null.
                    _insulations = new ObservableCollectionWithItemChangeEvent<InsulationConduitVM>(new List<InsulationConduitVM>() 
                    { new InsulationConduitVM(0, action == Global.PerformAction.OPENING_INCREMENT_SELECTED) });
                    ShowNotificationCircle = true;
                }
            }
            catch
            {
                // ignored
            }
            return insulation;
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
                    // skips the rest of the loop and is swallowed by the catch.
                    foreach (var insulationVm in _insulations)
                    {
                        insulationVm.CorrectSettingsIfNeeded();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion
    }
}
