// Stand-in for gong-wpf-dragdrop's drag information (the outside library is not served here): the
// item that a drag source hands to the drop target through the drag's data.
using System.Windows.Controls;

namespace GongSolutions.Wpf.DragDrop
{
    internal class DraggedItem
    {
        public DraggedItem(object item, ItemsControl source)
        {
            Item = item;
            Source = source;
        }

        public object Item { get; }

        public ItemsControl Source { get; }
    }
}
