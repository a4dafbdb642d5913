/*
 * Keeps one PropertyChanged subscription per notifying item: every way an item comes in
 * (constructor, InsertItem, SetItem) subscribes it, and every way it leaves (SetItem, RemoveItem,
 * ClearItems) unsubscribes it. An item added twice is subscribed twice, so each of its changes
 * raises ItemPropertyChanged twice until one copy is removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvmeVik.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// An observable collection that also reports property changes of its items: while an item
    /// that notifies is in the collection, its PropertyChanged is passed on as ItemPropertyChanged
    /// (sender is the item).
    /// </summary>
    public class ObservableCollectionWithItemChangeEvent<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Raised with the changed item as sender and its own event arguments, not with the
        /// collection.
        /// </summary>
        public event PropertyChangedEventHandler ItemPropertyChanged;

        public ObservableCollectionWithItemChangeEvent()
        {
        }

        public ObservableCollectionWithItemChangeEvent(IEnumerable<T> collection) : base(collection)
        {
            // The base constructor copies the items without going through InsertItem, so they must
            // be subscribed here or their changes would never be reported.
            foreach (T item in this)
                Subscribe(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Subscribe(item);
        }

        protected override void SetItem(int index, T item)
        {
            // This must run before base.SetItem, because afterwards this[index] is already the new
            // item and the old one would keep its handler.
            Unsubscribe(this[index]);
            base.SetItem(index, item);
            Subscribe(item);
        }

        protected override void RemoveItem(int index)
        {
            Unsubscribe(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            // This must run before base.ClearItems, because afterwards the items can no longer be
            // reached and would stay subscribed.
            foreach (T item in this)
                Unsubscribe(item);
            base.ClearItems();
        }

        private void Subscribe(T item)
        {
            if (item is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += OnItemPropertyChanged;
        }

        private void Unsubscribe(T item)
        {
            if (item is INotifyPropertyChanged notifying)
                notifying.PropertyChanged -= OnItemPropertyChanged;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ItemPropertyChanged?.Invoke(sender, e);
        }
    }
}
