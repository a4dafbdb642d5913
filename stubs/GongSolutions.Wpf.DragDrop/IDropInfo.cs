// Stand-in for gong-wpf-dragdrop's GongSolutions.Wpf.DragDrop.IDropInfo (the outside library is not
// served here): one drag over, or drop on, an items control.
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropInfo
    {
        /// <summary>The dragged item.</summary>
        object Data { get; }

        /// <summary>The items of the control the item was dragged from, or null.</summary>
        IList SourceCollection { get; }

        /// <summary>The items of the control under the mouse, or null when they can't be changed.</summary>
        IList TargetCollection { get; }

        /// <summary>Where the item goes in TargetCollection: the index of the item under the
        /// mouse, or its count when the mouse is past the items.</summary>
        int InsertIndex { get; }

        DragDropEffects Effects { get; set; }
    }
}
