using System.Windows.Input;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A tab that the user can copy or delete from its header: AddCommand and RemoveCommand hand
    /// this tab to the owner's add and remove actions.
    /// </summary>
    public class TreeViewTabProviderWithAddRemove : TreeViewTabProviderBase
    {
        private readonly WeakAction<TreeViewTabProviderWithAddRemove> _addTabAction;
        private readonly WeakAction<TreeViewTabProviderWithAddRemove> _removeTabAction;

        public TreeViewTabProviderWithAddRemove(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction)
        {
            _addTabAction = addTabAction;
            _removeTabAction = removeTabAction;
            AddCommand = new RelayCommand(param => _addTabAction?.Execute(this));
            RemoveCommand = new RelayCommand(param => _removeTabAction?.Execute(this));
        }

        public ICommand AddCommand { get; private set; }

        public ICommand RemoveCommand { get; private set; }
    }
}
