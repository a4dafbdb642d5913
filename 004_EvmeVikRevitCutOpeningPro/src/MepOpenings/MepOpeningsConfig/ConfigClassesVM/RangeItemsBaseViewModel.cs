/*
 * Base view model for an editable, ordered list of range items that carry From, To and Insulation
 * values and a selection flag. Each edit command works on a copy of the list and then assigns a
 * new collection to Items. The Items setter moves the item-change subscription onto the new
 * collection and calls the ItemsPropertyChanged hook. A change to any item's To property, and any
 * deletion that leaves items, runs the list through the range collection manager and replaces the
 * collection with its result. Derived classes decide how new and duplicated items are created by
 * overriding the InitNewItem methods.
 */
using EvmeVik.CollectionExtensions.RangedCollection;
using EvmeVik.Common.RevitSelection.Prioritet.Categories;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities.InitDimenstionInface;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// T must expose range and insulation values and raise PropertyChanged, which the item-change
    /// collection passes on to Items_ItemPropertyChanged.
    /// </summary>
    public abstract class RangeItemsBaseViewModel<T> : BindableBase where T : IRangeItemWithInsulation, INotifyPropertyChanged
    {
        #region Fields

        [XmlIgnore]
        private bool _showNotificationCircle;

        /// <summary>
        /// Shared by the To-change handler and RemoveItem; both call it with 0 as the second
        /// argument.
        /// </summary>
        [XmlIgnore]
        protected RangeCollectionItemsManager<T> _rangeCollectionItemsManager =
            new RangeCollectionItemsManager<T>();

        /// <summary>
        /// The handler is attached only in the Items setter, so items of this initial collection do
        /// not trigger range processing until Items has been assigned once.
        /// </summary>
        protected ObservableCollectionWithItemChangeEvent<T> _items =
            new ObservableCollectionWithItemChangeEvent<T>();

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

        #region Properties

        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set => SetProperty(ref _showNotificationCircle, value);
        }

        [XmlIgnore]
        public ObservableCollectionWithItemChangeEvent<T> Items
        {
            get => _items;
            // Every assignment subscribes the handler to the new collection. The old collection's
            // handler is detached first, so only the shown list stays hooked.
            set
            {
                if (_items != null)
                    _items.ItemPropertyChanged -= Items_ItemPropertyChanged;
                // The value must not be null, because the subscription below dereferences it. The
                // hook runs after the new collection is stored but before the handler is attached.
                SetProperty(ref _items, value);
                ItemsPropertyChanged();
                _items.ItemPropertyChanged += Items_ItemPropertyChanged;
            }
        }

        #endregion

        /// <summary>
        /// Called on every Items assignment; the base implementation does nothing.
        /// </summary>
        protected virtual void ItemsPropertyChanged()
        {
        }

        #region Service methods
        protected void Items_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && !string.IsNullOrWhiteSpace(e.PropertyName))
            {
                // Only To changes trigger reprocessing; edits to From or Insulation leave the list
                // as it is.
                if (e.PropertyName == "To")
                {
                    if (Items == null)
                        Items = new ObservableCollectionWithItemChangeEvent<T>();
                    if (Items.Count > 0)
                    {
                        // The manager gets a snapshot of the list, and its result replaces Items.
                        // The setter first detaches this handler from the old collection, so the
                        // replaced collection no longer reports changes.
                        var newItems = _rangeCollectionItemsManager.ProcessToFromRanges(Items.ToList(), 0);
                        Items = new ObservableCollectionWithItemChangeEvent<T>(newItems);
                    }
                }
            }
        }
        #endregion

        #region Commands

        [XmlIgnore]
        public ICommand New
        {
            get
            {
                if (_new == null)
                {
                    // The command parameter is cast with as, so a parameter of any other type
                    // becomes null and AddNewItem does nothing. New has no can-execute condition.
                    _new = new RelayCommandWithRS((param) => AddNewItem(param as DoubleOpeningShapeDocument));
                }
                return _new;
            }
            // Assigning a command replaces the lazily created one; assigning null makes the getter
            // build a fresh one.
            set { _new = value; }
        }

        [XmlIgnore]
        public ICommand Delete
        {
            get
            {
                if (_delete == null)
                {
                    // Delete, Duplicate, MoveDown and MoveUp are enabled only while IsAnySelected
                    // returns true.
                    _delete = new RelayCommandWithRS((param) => RemoveItem(), param => IsAnySelected());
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
                    _duplicate = new RelayCommandWithRS((param) => DuplicateItem(), (param) => IsAnySelected()); ;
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
                    _moveDown = new RelayCommandWithRS((param) => MoveItemDown(), param => IsAnySelected());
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
                    _moveUp = new RelayCommandWithRS((param) => MoveItemUp(), param => IsAnySelected());
                }
                return _moveUp;
            }
            set { _moveUp = value; }
        }
        #endregion

        #region Init method commands


        /// <summary>
        /// Appends only when a document wrapper with a non-null Doc is given. Exceptions from
        /// InitNewItem or the list are swallowed, and the list stays unchanged.
        /// </summary>
        protected virtual void AddNewItem(DoubleOpeningShapeDocument doubleOpeningShape)
        {
            try
            {
                if (doubleOpeningShape != null && doubleOpeningShape.Doc != null)
                {
                    if (Items == null)
                    {
                        Items = new ObservableCollectionWithItemChangeEvent<T>();
                    }
                    var items = Items.ToList();
                    // The base InitNewItem returns default(T), so a derived class must override it
                    // to add a real item.
                    items.Add(InitNewItem(doubleOpeningShape));
                    // No range processing runs here; the new item is added at the end as created.
                    Items = new ObservableCollectionWithItemChangeEvent<T>(items);
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual T InitNewItem(DoubleOpeningShapeDocument doubleOpeningShape)
        {
            var result = default(T);

            return result;
        }

        /// <summary>
        /// Removes every selected item, not only the first.
        /// </summary>
        protected virtual void RemoveItem()
        {
            try
            {
                if (Items != null && Items.Count > 0)
                {
                    var items = Items.ToList();
                    items.RemoveAll(x => x.IsSelected);
                    // When every item was removed, range processing is skipped and Items becomes
                    // an empty collection.
                    if (items.Count > 0)
                    {
                        items = _rangeCollectionItemsManager.ProcessToFromRanges(items, 0);
                    }
                    Items = new ObservableCollectionWithItemChangeEvent<T>(items);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Метод, добавляющий новый элемент в конфигурацию ПЗ
        /// </summary>
        protected virtual void DuplicateItem()
        {
            // Only the first selected item is duplicated; a null Items throws here and is
            // swallowed.
            try
            {
                var items = Items.ToList();
                var selectedElem = items.FirstOrDefault(x => x.IsSelected);
                if (selectedElem != null)
                {
                    // Получаем позицию выделенного элемента
                    var itemIndex = items.IndexOf(selectedElem);
                    // Создаем копию выделенного элемента
                    var newItem = InitNewItem(selectedElem);
                    // Если выделенный элемент последний - добавляем новый в конец
                    if (itemIndex + 1 == items.Count)
                    {
                        items.Add(newItem);
                    }
                    // Иначе - добавляем новый сразу после выделенного
                    else
                    {
                        itemIndex++;
                        // Example: in [A, B, C] with B selected, the index goes from 1 to 2 and
                        // the copy lands between B and C.
                        items.Insert(itemIndex, newItem);
                    }
                    // Unlike RemoveItem, duplicating does not reprocess the ranges.
                    Items = new ObservableCollectionWithItemChangeEvent<T>(items);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The base returns the same instance, so without an override the list holds one object
        /// twice and editing one entry changes both.
        /// </summary>
        protected virtual T InitNewItem(T item)
        {
            var result = item;
            return result;
        }
        #endregion

        #region Move methods
        /// <summary>
        /// Метод, перемещающий элемент конфигурации
        /// ПЗ вниз
        /// </summary>
        private void MoveItemDown()
        {
            // Only the first selected item moves, and at the last position nothing happens.
            try
            {
                if (Items != null && Items.Count > 0)
                {
                    var items = Items.ToList();
                    var selectedElem = items.FirstOrDefault(x => x.IsSelected);
                    if (selectedElem != null)
                    {
                        // Получаем позицию выделенного элемента
                        var selectedItemIndex = items.IndexOf(selectedElem);
                        // Получаем позицию следующего элемента
                        var imtemIndex = selectedItemIndex + 1;
                        // Если позиция не за пределами коллекции
                        if (imtemIndex < items.Count)
                        {
                            // Получаем следующий элемент
                            var nextItem = items[imtemIndex];
                            // Меняем местами
                            items[imtemIndex] = items[selectedItemIndex];
                            // The swap changes order only; From and To values are not reprocessed.
                            items[selectedItemIndex] = nextItem;
                            // Обновляем список
                            Items = new ObservableCollectionWithItemChangeEvent<T>(items);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Метод, перемещающий элемент конфигурации
        /// ПЗ вверх
        /// </summary>
        private void MoveItemUp()
        {
            // Mirror of MoveItemDown: swaps with the previous item and does nothing at index 0.
            try
            {
                if (Items != null && Items.Count > 0)
                {
                    var items = Items.ToList();
                    var selectedElem = items.FirstOrDefault(x => x.IsSelected);
                    if (selectedElem != null)
                    {
                        // Получаем позицию выделенного элемента
                        var selectedItemIndex = items.IndexOf(selectedElem);
                        // Получаем позицию предыдущего элемента
                        var itemIndex = selectedItemIndex - 1;
                        // Если позиция не за пределами диапазона
                        if (itemIndex >= 0)
                        {
                            // Получаем предыдущий элемент
                            var nextItem = items[itemIndex];
                            // Меняем местами
                            items[itemIndex] = items[selectedItemIndex];
                            items[selectedItemIndex] = nextItem;
                            // Обхновляем список
                            Items = new ObservableCollectionWithItemChangeEvent<T>(items);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Validation Command

        /// <summary>
        /// Метод проверяет, выбран ли какой-либо элемент в списке
        /// </summary>
        /// <returns>
        /// True, если хоть один элемент выбран, 
        /// false, если так ни один элемент не выбран
        /// </returns>
        public bool IsAnySelected(object command = null)
        {
            // The argument is not used. A null Items throws inside the try and yields false.
            try
            {
                if (Items.Any(x => x.IsSelected))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion
    }
}
