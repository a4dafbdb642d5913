using System.Windows;
using GongSolutions.Wpf.DragDrop;
using DragDrop = GongSolutions.Wpf.DragDrop.DragDrop;

namespace EvmeVik.Revit.WPFStyles.ExtensionMethods
{
    /// <summary>
    /// Turns drag and drop (GongSolutions) on or off for an element, for example to let the user
    /// reorder the tabs of a tab control.
    /// </summary>
    public static class DragDropExtensions
    {
        /// <summary>
        /// Makes element a drag source and a drop target whose drops dropHandler handles.
        /// </summary>
        public static void SetDragDropGongSolutions(this UIElement element, IDropTarget dropHandler)
        {
            DragDrop.SetIsDragSource(element, true);
            DragDrop.SetIsDropTarget(element, true);
            DragDrop.SetDropHandler(element, dropHandler);
        }

        public static void RemoveDragDrop(this UIElement element)
        {
            DragDrop.SetIsDragSource(element, false);
            DragDrop.SetIsDropTarget(element, false);
            DragDrop.SetDropHandler(element, null);
        }
    }
}
