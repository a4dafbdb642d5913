using System;
using Autodesk.Revit.UI;
using EvmeVik.Revit.WPFStyles.Controls;

namespace EvmeVik.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// An action of the smart dimensions panel: what it does, its label, the group of buttons it
    /// stands in and its tooltip.
    /// </summary>
    public class TaskAction
    {
        public TaskAction(Action<UIApplication> action, string name, string group, CustomTooltip tooltip)
        {
            Action = action;
            Name = name;
            Group = group;
            Tooltip = tooltip;
        }

        public Action<UIApplication> Action { get; }

        public string Name { get; }

        public string Group { get; }

        public CustomTooltip Tooltip { get; }
    }
}
