// Stand-in for gong-wpf-dragdrop's GongSolutions.Wpf.DragDrop.IDropTarget (the outside library is
// not served here): what an element that DragDrop.SetDropHandler names does with a drag over it.
namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        /// <summary>
        /// Sets dropInfo.Effects to say whether (and how) the dragged item may be dropped here.
        /// </summary>
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }
}
