using System.Windows.Forms;

namespace EvmeVik.Utilities
{
    public static class GuiControlUtils
    {
        /// <summary>
        /// Finds the control with this name among all the descendants of parent, or null.
        /// </summary>
        public static Control GetControlByName(Control parent, string name)
        {
            if (parent == null)
            {
                return null;
            }
            Control[] found = parent.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }
    }
}
