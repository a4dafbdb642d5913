using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using EvmeVik.Revit.Extentions.BIDGUI.CommandManager;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;

namespace EvmeVik.Revit.Extentions.BIDGUI.CommandsController
{
    /// <summary>
    /// The commands of an element grid and their menus: the grid's context menu and the side
    /// menu above it. Commands are added by name (the name is also the localization key of the
    /// caption); a tool adds its own by deriving from this class. The orders given to the Insert
    /// methods list command names, with GlobalConstants.menuItem_Separator between groups.
    /// </summary>
    public class BidDataCommandsController
    {
        protected readonly UcBidData BidDataControl;
        protected readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>();
        private readonly List<CommandExecutor> _executors = new List<CommandExecutor>();
        private readonly Dictionary<string, ToolStripMenuItem> _contextMenuItems = new Dictionary<string, ToolStripMenuItem>();
        private readonly Dictionary<string, ToolStripMenuItem> _menuStripItems = new Dictionary<string, ToolStripMenuItem>();

        public ContextMenuStrip contextMenuStrip;
        public MenuStrip menuStrip;

        /// <summary>
        /// Commands HideCommands hides.
        /// </summary>
        public List<string> HiddenCommands = new List<string>();

        public BidDataCommandsController(UcBidData bidDataControl)
        {
            BidDataControl = bidDataControl;
        }

        /// <summary>
        /// The side menu, in the grid's menu panel.
        /// </summary>
        public virtual void CreateSideMenuPlaceHolder()
        {
            menuStrip = new MenuStrip { Name = "menuStripCommands", Dock = DockStyle.Fill };
            BidDataControl.panelMenu.Controls.Add(menuStrip);
            menuStrip.BringToFront();
        }

        public virtual void CreateContextMenu()
        {
            contextMenuStrip = new ContextMenuStrip { Name = "contextMenuStripGrid" };
            BidDataControl.dataGridView.ContextMenuStrip = contextMenuStrip;
        }

        public void RegisterExecutors(List<CommandExecutor> executors)
        {
            _executors.AddRange(executors);
        }

        /// <summary>
        /// The grid's own commands: change a value and delete elements.
        /// </summary>
        public virtual void AddCommandsToCommandManager()
        {
            AddCommand(GlobalConstants.menuItemChangeValue, BidDataControl.menuItemChangeValue_Click);
            AddCommand(GlobalConstants.menuItemDeleteElements, BidDataControl.menuItemDeleteElements_Click);
        }

        /// <summary>
        /// Adds (or replaces) the command of this name.
        /// </summary>
        public void AddCommand(string name, EventHandler execute)
        {
            Commands[name] = new Command(name, execute);
        }

        public Command GetCommand(string name)
        {
            Command command;
            return Commands.TryGetValue(name, out command) ? command : null;
        }

        /// <summary>
        /// A context menu item for each command that has none yet.
        /// </summary>
        public void CreateContextMenuItems()
        {
            foreach (Command command in Commands.Values.Where(x => !_contextMenuItems.ContainsKey(x.Name)))
                _contextMenuItems[command.Name] = CreateItem(command.Name);
        }

        /// <summary>
        /// Joins the context menu items to their commands.
        /// </summary>
        public void AssignMenuStripItemInstancesToCommandUiInstances()
        {
            CreateContextMenuItems();
            Assign(_contextMenuItems);
        }

        public void InsertToolStripItemsToContextMenu(ContextMenuStrip menu, List<string> order)
        {
            Insert(menu.Items, _contextMenuItems, order);
        }

        /// <summary>
        /// A side menu item for each command that has a context menu item.
        /// </summary>
        public void CreateMenuStripItemsFromContexMenuItems()
        {
            foreach (ToolStripMenuItem contextItem in _contextMenuItems.Values.Where(x => !_menuStripItems.ContainsKey(x.Name)))
                _menuStripItems[contextItem.Name] = CreateItem(contextItem.Name);
        }

        public void AssignMenuStripInstancesToCommandUiInstances()
        {
            Assign(_menuStripItems);
        }

        public void InsertMenuStripItemsToMenuStripControl(List<string> order)
        {
            Insert(menuStrip.Items, _menuStripItems, order);
        }

        public void HideCommands()
        {
            foreach (string name in HiddenCommands)
            {
                Command command = GetCommand(name);
                if (command != null)
                    command.Visible = false;
            }
        }

        public void EnableAllCommands(bool enable)
        {
            foreach (Command command in Commands.Values)
                command.Enabled = enable;
        }

        private static ToolStripMenuItem CreateItem(string commandName)
        {
            return new ToolStripMenuItem(Localization.GetString(commandName)) { Name = commandName };
        }

        private void Assign(Dictionary<string, ToolStripMenuItem> items)
        {
            foreach (KeyValuePair<string, ToolStripMenuItem> item in items)
            {
                Command command = GetCommand(item.Key);
                CommandExecutor executor = _executors.FirstOrDefault(x => x.CanAttach(item.Value));
                if (command != null && executor != null && item.Value.Tag == null)
                {
                    command.AddUiInstance(executor, item.Value);
                    item.Value.Tag = command;
                }
            }
        }

        private static void Insert(ToolStripItemCollection target, Dictionary<string, ToolStripMenuItem> items, List<string> order)
        {
            if (order == null)
                return;
            foreach (string name in order)
            {
                if (name == GlobalConstants.menuItem_Separator)
                {
                    if (target.Count > 0 && !(target[target.Count - 1] is ToolStripSeparator))
                        target.Add(new ToolStripSeparator());
                }
                else if (items.TryGetValue(name, out ToolStripMenuItem item) && !target.Contains(item))
                {
                    target.Add(item);
                }
            }
        }
    }
}
