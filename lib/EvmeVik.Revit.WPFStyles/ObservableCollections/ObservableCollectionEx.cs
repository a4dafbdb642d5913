using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvmeVik.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// The observable collection the tree and list view models hold their items in.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
