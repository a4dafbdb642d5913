using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
    /// <summary>
    /// A tab of a rule node: its title, the view model it shows and the template TAG; a tab of a
    /// node holding several rules carries the rule it edits and the add/remove actions.
    /// </summary>
    public class TreeViewTabViewModel : ITreeViewTabProvider
    {
        public TreeViewTabViewModel(object data, string displayName)
        {
            Data = data;
            DisplayName = displayName;
        }

        public object Data { get; }

        public string DisplayName { get; }

        public string TAG { get; set; }

        public bool IsVisible { get; set; } = true;

        public MeasureRule Rule { get; set; }

        public WeakAction<MeasureRule> AddTabAction { get; set; }

        public WeakAction<MeasureRule> RemoveTabAction { get; set; }
    }
}
