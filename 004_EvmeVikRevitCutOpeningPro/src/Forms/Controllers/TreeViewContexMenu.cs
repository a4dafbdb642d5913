using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using BIDGUIConstants = EvmeVik.Revit.Extentions.BIDGUI.GlobalConstants;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The context menu of an element grid's tree. A right click selects the node under the mouse,
    /// so the grid shows its rows before a menu item runs on them.
    /// </summary>
    public class TreeViewContexMenu
    {
        private readonly UcBidData _bidData;

        public TreeViewContexMenu(UcBidData bidData)
        {
            _bidData = bidData;
            Menu = new ContextMenuStrip { Name = "contextMenuStripTree" };
            _bidData.treeView.ContextMenuStrip = Menu;
            _bidData.treeView.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    _bidData.treeView.SelectedNode = e.Node;
                }
            };
        }

        public ContextMenuStrip Menu { get; }

        /// <summary>
        /// "Reverse tree": the grouping fields in the opposite order, so the innermost group
        /// becomes the outermost.
        /// </summary>
        public void AddReverseTreeMenuItemForTreeView()
        {
            Menu.Items.Add(new ToolStripMenuItem(Localization.GetString("menuItemReverseTree", "Reverse tree"), null, (s, e) =>
            {
                if (_bidData.GroupFields != null)
                {
                    _bidData.GroupFields = Enumerable.Reverse(_bidData.GroupFields).ToList();
                    _bidData.UpdateTree();
                }
            }));
        }

        /// <summary>
        /// Agree with and undo the changes of the selected node's rows: the grid's commands of
        /// those names.
        /// </summary>
        public void AssignHandlersForDampersTreeView()
        {
            foreach (string name in new[] { BIDGUIConstants.menuItemAgreeWithChanges4TreeView, BIDGUIConstants.menuItemUndoChanges4TreeView })
            {
                string commandName = name;
                Menu.Items.Add(new ToolStripMenuItem(Localization.GetString(commandName), null, (s, e) => _bidData.CommandsController?.GetCommand(commandName)?.Execute?.Invoke(s, e)));
            }
        }
    }
}
