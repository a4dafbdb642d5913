// Stand-in for gong-wpf-dragdrop's drop information (the outside library is not served here): the
// IDropInfo that DragDrop builds from a drag event over an items control.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace GongSolutions.Wpf.DragDrop
{
    internal class DropInfo : IDropInfo
    {
        public DropInfo(DraggedItem dragged, ItemsControl target, DragEventArgs e)
        {
            Data = dragged.Item;
            SourceCollection = DragDrop.ItemsOf(dragged.Source);
            TargetCollection = DragDrop.ItemsOf(target);
            var container = ItemsControl.ContainerFromElement(target, e.OriginalSource as DependencyObject);
            int index = container == null ? -1 : target.ItemContainerGenerator.IndexFromContainer(container);
            InsertIndex = index >= 0 ? index : target.Items.Count;
        }

        public object Data { get; }

        public IList SourceCollection { get; }

        public IList TargetCollection { get; }

        public int InsertIndex { get; }

        public DragDropEffects Effects { get; set; }
    }
}
