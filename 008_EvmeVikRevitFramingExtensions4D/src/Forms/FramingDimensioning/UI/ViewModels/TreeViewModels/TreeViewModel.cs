using System.Linq;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
    /// <summary>
    /// The configuration tree: one node per kind of rule (category and group) of the configuration
    /// shown, with the rule tabs of its rules. Selecting a node publishes its rule.
    /// </summary>
    public class TreeViewModel
    {
        private readonly TreeViewTabProviderFactory _tabProviderFactory;
        private readonly IEventAggregator _eventAggregator;

        public TreeViewModel(TreeConfigMainWindow view, TreeViewTabProviderFactory tabProviderFactory, IEventAggregator eventAggregator)
        {
            View = view;
            _tabProviderFactory = tabProviderFactory;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<MeasureConfigurationChangeEvent>().Subscribe(ShowConfiguration);
            View.listBox.SelectionChanged += (s, e) => Select(View.listBox.SelectedItem as TreeViewNodeProvider);
        }

        public TreeConfigMainWindow View { get; }

        public TreeWindowVM TreeNodeViewModel { get; } = new TreeWindowVM();

        public TreeViewNodeProvider SelectedRule { get; private set; }

        public MeasureRuleWrapper SelectedMeasureRule => SelectedRule?.Data as MeasureRuleWrapper;

        /// <summary>
        /// Rebuilds the tabs of the selected node from its rules, in their current order.
        /// </summary>
        public void ReorderTabProviders()
        {
            if (SelectedRule == null)
                return;
            SelectedRule.TabsProvider.Clear();
            foreach (ITreeViewTabProvider tab in _tabProviderFactory.Create(SelectedMeasureRule.GetRules().ToList()))
                SelectedRule.TabsProvider.Add(tab);
        }

        private void ShowConfiguration(MeasureConfigurationWrapper configuration)
        {
            TreeNodeViewModel.TreeNodes.Clear();
            foreach (var rules in configuration.Model.Rules.Where(r => r != null).GroupBy(r => new { r.Category, r.GroupId }))
            {
                var rule = new MeasureRuleWrapper(rules.ToList());
                TreeNodeViewModel.TreeNodes.Add(new TreeViewNodeProvider(rule.Model.Name,
                    new ObservableCollectionEx<ITreeViewTabProvider>(_tabProviderFactory.Create(rule.GetRules().ToList())), "MeasureRule")
                {
                    Data = rule
                });
            }
            _eventAggregator.GetEvent<TreeNodesChangeEvent>().Publish();
        }

        private void Select(TreeViewNodeProvider node)
        {
            if (node == null)
                return;
            SelectedRule = node;
            _eventAggregator.GetEvent<MeasureRuleChangeEvent>().Publish(SelectedMeasureRule);
        }
    }
}
