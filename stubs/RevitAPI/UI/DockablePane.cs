// Stand-in for the Revit API: a registered dockable pane that can be shown or hidden.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Show and Hide here only set a flag, while Revit opens or closes the pane on screen.
    /// </summary>
    public class DockablePane
    {
        private static readonly Dictionary<Guid, DockablePane> Panes = new Dictionary<Guid, DockablePane>();
        private bool _shown;

        private DockablePane(string title, IDockablePaneProvider provider)
        {
            Title = title;
            Provider = provider;
        }

        internal string Title { get; }
        internal IDockablePaneProvider Provider { get; }

        internal static void Register(DockablePaneId id, string title, IDockablePaneProvider provider) =>
            Panes[id.Guid] = new DockablePane(title, provider);

        internal static DockablePane Registered(DockablePaneId id) =>
            Panes.TryGetValue(id.Guid, out DockablePane pane) ? pane : throw new Exceptions.InvalidOperationException("The dockable pane is not registered.");

        public bool IsShown() => _shown;
        public void Show() => _shown = true;
        public void Hide() => _shown = false;
    }
}
