using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Lock
{
    /// <summary>
    /// Locks or unlocks the orientation of workshop 3D views.
    /// </summary>
    public class ViewLocker
    {
        /// <summary>
        /// Brings the view's lock to the wanted state; a view already in it is left alone.
        /// </summary>
        public void Set3DViewLock(View3D view, bool isLocked)
        {
            if (view == null || view.IsLocked == isLocked)
            {
                return;
            }
            if (isLocked)
            {
                view.SaveOrientationAndLock();
            }
            else
            {
                view.Unlock();
            }
        }
    }
}
