/*
 * Maintains the ordered list of cable-tray insulation rows that a user edits in a grid, and
 * exposes new, duplicate, delete, move-up and move-down commands. Each editing method copies the
 * rows into a List, changes that copy, and then assigns a new collection to Insulations. Going
 * through that setter raises a change notification so bound views pick up the new list. Rows count
 * as selected through their IsSelected flag, and only the first selected row is moved or
 * duplicated. A row with zero insulation is protected: it is never deleted and never enables the
 * commands. GetApropriateInsulation always answers with the first row and, when the list is empty,
 * can seed a flagged zero row.
 */
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using EvmeVik.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    [XmlType("InsulationCableTrayItems")]
    public class InsulationsCollectionCableTraysVM : BindableBase, IInsulationsCollection
    {
        private bool _showNotificationCircle = false;
        /// <summary>
        /// Starts as an empty collection rather than null, although the setter allows null and the
        /// editing methods check for it.
        /// </summary>
        private ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM> _insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>();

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

        /// <summary>
        /// Bare setter: raises no property-changed notification.
        /// </summary>
        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get { return _showNotificationCircle; }
            set { _showNotificationCircle = value; }
        }

        /// <summary>
        /// Assigned a new instance after every edit, so views bound to the old instance receive the
        /// change through SetProperty.
        /// </summary>
        public ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM> Insulations
        {
            get { return _insulations; }
            set
            {
                SetProperty(ref _insulations, value, nameof(Insulations));
            }
        }

        /// <summary>
        /// True only with two or more rows. For example, one row gives 1 &lt;= 1, which returns
        /// false. It is computed on each read and never announced as changed.
        /// </summary>
        [XmlIgnore]
        public bool IsEnabled
        {
            get
            {
                return Insulations.Count <= 1 ? false : true;
            }
        }
        #region Constructor(s)
        public InsulationsCollectionCableTraysVM() { }

        #endregion

        #region Commands

        [XmlIgnore]
        public ICommand New
        {
            // Commands are created once on first read and then reused. The setter can replace
            // them.
            get
            {
                if (_new == null)
                {
                    // The command parameter is expected to be a Revit Document. Any other
                    // parameter becomes null, AddNewItem then throws while reading
                    // DisplayUnitSystem, and the catch leaves the list unchanged.
                    _new = new RelayCommandWithRS((param) =>
                    {
                        AddNewItem(param as Document);
                    });
                }
                return _new;
            }
            set { _new = value; }
        }

        [XmlIgnore]
        public ICommand Delete
        {
            get
            {
                if (_delete == null)
                {
                    _delete = new RelayCommandWithRS((param) =>
                    {
                        RemoveItem();
                    },
                    (param) =>
                    {
                        return IsAnySelectedAndNotZero(null);
                    });
                }
                return _delete;
            }
            set { _delete = value; }
        }

        [XmlIgnore]
        public ICommand Duplicate
        {
            get
            {
                if (_duplicate == null)
                {
                    _duplicate = new RelayCommandWithRS((param) =>
                    {
                        DuplicateItem();
                    },
                    (param) =>
                    {
                        return IsAnySelectedAndNotZero(null);
                    });
                }
                return _duplicate;
            }
            set { _duplicate = value; }
        }

        [XmlIgnore]
        public ICommand MoveDown
        {
            get
            {
                if (_moveDown == null)
                {
                    _moveDown = new RelayCommandWithRS((param) =>
                    {
                        MoveItemDown();
                    },
                    (param) =>
                    {
                        return IsAnySelectedAndNotZero(null);
                    });
                }
                return _moveDown;
            }
            set { _moveDown = value; }
        }

        [XmlIgnore]
        public ICommand MoveUp
        {
            get
            {
                if (_moveUp == null)
                {
                    _moveUp = new RelayCommandWithRS((param) =>
                    {
                        MoveItemUp();
                    },
                    (param) =>
                    {
                        return IsAnySelectedAndNotZero(null);
                    });
                }
                return _moveUp;
            }
            set { _moveUp = value; }
        }
        #endregion
        /// <summary>
        /// A null collection is replaced first, so the later ToList call always has a list to copy.
        /// </summary>
        public void AddNewItem(Document doc)
        {
            try
            {
                if (Insulations == null)
                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>();

                // Throws when doc is null. The outer catch then swallows it and no row is added.
                var docDisplayUnitSystem = doc.DisplayUnitSystem;

                // This local list shadows the field of the same name. All edits go to the copy
                // until it is wrapped into the new collection below.
                List<InsulationCableTrayVM> _insulations = Insulations.ToList();

                InsulationCableTrayVM newInsulationItem = new InsulationCableTrayVM();
                double ins = 0;
                // The new row's thickness is the current maximum plus a unit-dependent step. For
                // example, rows at 0 and 25 give 25 plus AdditionToInsulationM in a metric
                // document, or plus AdditionToInsulationI otherwise.
                if (_insulations.Count > 0)
                {
                    ins = _insulations.Max(x => x.Insulation);

                    newInsulationItem.Insulation = ins + (docDisplayUnitSystem == DisplayUnit.METRIC ? GlobalParametersOpenings.AdditionToInsulationM : GlobalParametersOpenings.AdditionToInsulationI);
                }
                else
                {
                    // An empty list gets a zero row as its first entry.
                    newInsulationItem.Insulation = 0;
                }

                _insulations.Add(newInsulationItem);
                // Wrapping the copy in a new collection and assigning it through the setter raises
                // the notification for Insulations.
                Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>(_insulations);
            }
            catch { }
        }

        public void RemoveItem()
        {
            try
            {
                if (Insulations != null)
                {
                    if (Insulations.Count > 0)
                    {
                        List<InsulationCableTrayVM> _insulations = Insulations.ToList();

                        // Removes every selected row except those whose insulation equals zero.
                        // For example, rows 0 (selected), 10 (selected) and 20 become 0 and 20.
                        _insulations.RemoveAll(x => x.IsSelected == true && DoubleUtilities.IsDoublesEqual(x.Insulation, 0) == false);

                        Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>(_insulations);
                    }
                }
            }
            catch { }
        }

        private void DuplicateItem()
        {
            try
            {
                // There is no null check here. A null Insulations throws, and the catch swallows
                // it.
                List<InsulationCableTrayVM> _insulations = Insulations.ToList();

                InsulationCableTrayVM itemToDup = _insulations.FirstOrDefault(x => x.IsSelected == true);

                if (itemToDup != null)
                {
                    int index = _insulations.IndexOf(itemToDup);

                    // The copy takes only the thickness. Its settings object is a fresh default,
                    // and its selection and notification flags start cleared.
                    InsulationCableTrayVM itemNewDup = new InsulationCableTrayVM(itemToDup.Insulation);

                    // Both branches place the copy directly after the original. When the original
                    // is last, the copy is appended.
                    if (index + 1 == _insulations.Count)
                    {
                        _insulations.Add(itemNewDup);
                    }
                    else
                    {
                        index++;
                        _insulations.Insert(index, itemNewDup);
                    }

                    Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>(_insulations);
                }
            }
            catch { }
        }

        private void MoveItemDown()
        {
            try
            {
                if (Insulations != null)
                {
                    if (Insulations.Count > 0)
                    {
                        List<InsulationCableTrayVM> _insulations = Insulations.ToList();

                        // Only the first selected row moves, even if several rows are selected.
                        InsulationCableTrayVM itemToDup = _insulations.FirstOrDefault(x => x.IsSelected == true);

                        if (itemToDup != null)
                        {
                            int index = _insulations.IndexOf(itemToDup);

                            int index1 = index + 1;

                            // Swaps with the following row. For example, in four rows, index 2
                            // swaps with index 3, and a row already at index 3 stays put.
                            if (index1 < _insulations.Count)
                            {
                                InsulationCableTrayVM temp = _insulations[index1];
                                _insulations[index1] = _insulations[index];
                                _insulations[index] = temp;

                                Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>(_insulations);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private void MoveItemUp()
        {
            try
            {
                if (Insulations != null)
                {
                    if (Insulations.Count > 0)
                    {
                        List<InsulationCableTrayVM> _insulations = Insulations.ToList();

                        InsulationCableTrayVM itemToDup = _insulations.FirstOrDefault(x => x.IsSelected == true);

                        if (itemToDup != null)
                        {
                            int index = _insulations.IndexOf(itemToDup);

                            int index1 = index - 1;

                            // The target index must be at least 1, so index 0 is never swapped.
                            // For example, the row at index 2 swaps with index 1, and the row at
                            // index 1 does not move.
                            if (index1 >= 1)
                            {
                                InsulationCableTrayVM temp = _insulations[index1];
                                _insulations[index1] = _insulations[index];
                                _insulations[index] = temp;

                                Insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>(_insulations);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The argument is unused. A null Insulations throws inside the try, and the method returns
        /// false.
        /// </summary>
        public bool IsAnySelectedAndNotZero(object command)
        {
            try
            {
                // A row qualifies only when it is selected and its insulation is not equal to zero
                // under DoubleUtilities.IsDoublesEqual.
                if (Insulations.Any(x => DoubleUtilities.IsDoublesEqual(x.Insulation, 0) == false && x.IsSelected == true) == true)
                {
                    return true;
                }
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Always return first from collection
        /// </summary>
        public IInsulation GetApropriateInsulation(ElementPair cutElement, PerformAction action)
        {
            // Reads the field directly. cutElement plays no part in the choice, and the result is
            // null unless the list has a first row.
            InsulationCableTrayVM appInsulation = null;
            try
            {
                if (CollectionUtils.IsNullOrEmptyIList(_insulations) == false)
                {
                    appInsulation = _insulations[0];
                }
                else if (action == PerformAction.CheckAndShowErrorMessage)
                {
                    // With an empty or null list and CheckAndShowErrorMessage, the field is
                    // replaced without going through the setter, so no change notification fires.
                    // The new zero row is flagged for notification because the condition is true
                    // in this branch. The method still returns null on this call, and the seeded
                    // row is returned on the next call.
                    _insulations = new ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>()
                            {
                                new InsulationCableTrayVM(0, action == PerformAction.CheckAndShowErrorMessage)
                            };
                    ShowNotificationCircle = true;
                }
            }
            catch { }

            return appInsulation;
        }

        #region Public method(s)
        public void CorrectSettingsIfNeeded()
        {
            try
            {
                // Each row passes its own Insulation to its settings. One try wraps the loop, so
                // an exception in a row stops the rows after it, and the exception is swallowed.
                if (Insulations != null && Insulations.Count > 0)
                {
                    foreach (InsulationCableTrayVM insulationVM in Insulations)
                    {
                        insulationVM.CorrectSettingsIfNeeded();
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
