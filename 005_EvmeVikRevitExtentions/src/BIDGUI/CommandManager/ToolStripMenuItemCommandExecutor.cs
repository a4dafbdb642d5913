/*
 * Adapts ToolStripMenuItem to CommandExecutor; the controller's Assign picks it only where
 * CanAttach is true, so the casts below only meet menu items.
 */
using System.Windows.Forms;

namespace EvmeVik.Revit.Extentions.BIDGUI.CommandManager
{
    /// <summary>
    /// Runs commands from menu items of menu strips and context menus.
    /// </summary>
    public class ToolStripMenuItemCommandExecutor : CommandExecutor
    {
        public override bool CanAttach(object uiInstance)
        {
            return uiInstance is ToolStripMenuItem;
        }

        /// <summary>
        /// Reads command.Execute at click time and skips a null one; every call adds one more
        /// handler, and Assign's Tag check attaches each item once.
        /// </summary>
        public override void Attach(Command command, object uiInstance)
        {
            ((ToolStripMenuItem)uiInstance).Click += (s, e) => command.Execute?.Invoke(s, e);
        }

        public override void SetEnabled(object uiInstance, bool enabled)
        {
            ((ToolStripMenuItem)uiInstance).Enabled = enabled;
        }

        public override void SetVisible(object uiInstance, bool visible)
        {
            ((ToolStripMenuItem)uiInstance).Visible = visible;
        }
    }
}
