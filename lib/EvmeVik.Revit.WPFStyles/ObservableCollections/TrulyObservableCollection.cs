/*
 * Subscribes each notifying item on every way it comes in and unsubscribes it on every way it
 * leaves, exactly as ObservableCollectionWithItemChangeEvent does. A property change of an item is
 * turned into a CollectionChanged Replace, so listeners need only CollectionChanged to see both
 * list changes and item edits.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace EvmeVik.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// An observable collection that also raises CollectionChanged (Replace, at the item's index)
    /// when a property of one of its items changes, so views bound to the list refresh that row.
    /// </summary>
    public class TrulyObservableCollection<T> : ObservableCollection<T>
    {
        public TrulyObservableCollection()
        {
        }

        public TrulyObservableCollection(IEnumerable<T> collection) : base(collection)
        {
            // The base constructor fills the list without calling InsertItem, so the starting
            // items are subscribed here.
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
            // The old item is taken from this[index] before base.SetItem overwrites that slot.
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
            // The items are unsubscribed while they are still in the list, before base.ClearItems
            // removes them.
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
            // IndexOf gives the first equal item, so an item held twice is reported at its first
            // index. For example, if the item at index 2 changes, Replace is raised at index 2,
            // with that same object as both old and new item. An item that is no longer found
            // gives -1 and raises nothing.
            int index = IndexOf((T)sender);
            if (index >= 0)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender, index));
        }
    }
}
