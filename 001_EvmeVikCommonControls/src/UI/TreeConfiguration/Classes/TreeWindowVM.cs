using System.Collections.ObjectModel;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// View model of the configuration tree window: its nodes, in display order. Each tool's
    /// configuration derives from it and fills TreeNodes.
    /// </summary>
    public class TreeWindowVM
    {
        public ObservableCollection<TreeViewNodeProvider> TreeNodes { get; } = new ObservableCollection<TreeViewNodeProvider>();
    }
}
