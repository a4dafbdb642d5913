namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// An item of a list the user checks items of.
    /// </summary>
    public class SelectItemModel<T>
    {
        public SelectItemModel()
        {
        }

        public SelectItemModel(T item, bool isSelected)
        {
            Item = item;
            IsSelected = isSelected;
        }

        public T Item { get; set; }

        public bool IsSelected { get; set; }
    }
}
