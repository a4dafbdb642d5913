using System.Windows.Forms;
using Ac.Mui;
using EvmeVik.Revit.CutOpeningPro.Enums;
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
        /// "Reverse tree": the tree by cutting element becomes the tree by host, and back; for
        /// dampers the choice is kept for the next time.
        /// </summary>
        public void AddReverseTreeMenuItemForTreeView()
        {
            Menu.Items.Add(new ToolStripMenuItem(Localization.GetString("menuItemReverseTree", "Reverse tree"), null, (s, e) => ReverseTree()));
        }

        public void ReverseTree()
        {
            var current = _bidData.ITreeViewController as TreeViewControllerOpeningsByCuttingElement;
            bool toHost = !(current is TreeViewControllerOpeningsByHostElement);
            TreeViewControllerOpeningsByCuttingElement reversed = toHost
                ? new TreeViewControllerOpeningsByHostElement(_bidData)
                : new TreeViewControllerOpeningsByCuttingElement(_bidData);
            reversed.WorkingWith = current?.WorkingWith ?? WorkWithCategoryType.Openings;
            _bidData.ITreeViewController = reversed;
            if (reversed.WorkingWith == WorkWithCategoryType.Dampers)
            {
                new InsertDampersLastTreeViewController { Reversed = toHost }.Save();
            }
            _bidData.UpdateTree();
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
