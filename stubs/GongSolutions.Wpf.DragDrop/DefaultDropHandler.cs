// Stand-in for gong-wpf-dragdrop's GongSolutions.Wpf.DragDrop.DefaultDropHandler (the outside
// library is not served here): moves the dragged item to where it is dropped.
using System;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public class DefaultDropHandler : IDropTarget
    {
        public virtual void DragOver(IDropInfo dropInfo)
        {
            bool canInsert = dropInfo.TargetCollection != null && !dropInfo.TargetCollection.IsReadOnly && !dropInfo.TargetCollection.IsFixedSize;
            dropInfo.Effects = canInsert ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Takes the item out of the list it was dragged from and puts it at the drop index, so
        /// that dropped on another item it takes that item's place.
        /// </summary>
        public virtual void Drop(IDropInfo dropInfo)
        {
            var target = dropInfo.TargetCollection;
            if (target == null)
                return;
            var source = dropInfo.SourceCollection;
            if (source != null && !source.IsReadOnly && !source.IsFixedSize)
                source.Remove(dropInfo.Data);
            target.Insert(Math.Min(dropInfo.InsertIndex, target.Count), dropInfo.Data);
        }
    }
}
