using System.Collections.Generic;

namespace EvmeVik.Revit.Extentions.BIDGUI
{
    /// <summary>
    /// Names of the element grid's commands; a menu lists them in the orders given here.
    /// </summary>
    public static class GlobalConstants
    {
        public const string menuItem_Separator = "menuItem_Separator";
        public const string menuItemChangeValue = "menuItemChangeValue";
        public const string menuItemDeleteElements = "menuItemDeleteElements";
        public const string menuItemSelectInProject = "menuItemSelectInProject";
        public const string menuItemShowElement = "menuItemShowElement";
        public const string menuItemAgreeWithChanges4TreeView = "menuItemAgreeWithChanges4TreeView";
        public const string menuItemUndoChanges4TreeView = "menuItemUndoChanges4TreeView";

        /// <summary>
        /// The grid's own commands, followed by those of the element view; a new list on every
        /// call.
        /// </summary>
        public static List<string> GetMainElementCommandsOrderWithElementViewControl()
        {
            return new List<string>
            {
                menuItemChangeValue,
                menuItemDeleteElements,
                menuItem_Separator,
                menuItemSelectInProject,
                menuItemShowElement
            };
        }

        /// <summary>
        /// The commands of the grid's context menu; the element view's only when it is shown.
        /// </summary>
        public static List<string> GetMainElementContextMenuCommandsOrder(bool withElementViewControl)
        {
            var order = new List<string> { menuItemChangeValue, menuItemDeleteElements };
            if (withElementViewControl)
            {
                order.Add(menuItem_Separator);
                order.Add(menuItemSelectInProject);
                order.Add(menuItemShowElement);
            }
            return order;
        }
    }
}
