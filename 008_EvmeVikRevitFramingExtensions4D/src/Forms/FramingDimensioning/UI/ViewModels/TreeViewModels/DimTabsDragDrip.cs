/*
 * Keeps the order of the selected rule's inner measure rules in step with its tabs after a tab is
 * dropped in a new place. The library's default drop moves the tab first. The handler then swaps
 * rules into matching positions, announces the changed rule, rebuilds the tab providers and
 * restores the selected tab.
 */
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using GongSolutions.Wpf.DragDrop;
using System;
using Prism.Events;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.CollectionExtensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
	public class DimTabsDragDrip: DefaultDropHandler
	{
		TreeViewModel _treeViewModel;
		IEventAggregator _eventAggregator;

		public DimTabsDragDrip(TreeViewModel treeViewModel, IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			_treeViewModel = treeViewModel;			
		}

		public override void Drop(IDropInfo dropInfo)
		{
			base.Drop(dropInfo);
			TabOrderChanged();
		}
		private void TabOrderChanged()
		{
			try
			{
				if (_treeViewModel.SelectedMeasureRule.InnerMeasureRules != null)
				{
					// Saved before the providers are rebuilt so the same tab position can be
					// selected again afterwards.
					int tabIndex = _treeViewModel.View.tc.SelectedIndex;

					for (int i = 0; i < _treeViewModel.SelectedRule.TabsProvider.Count; i++)
					{
						TreeViewTabViewModel tab = _treeViewModel.SelectedRule.TabsProvider[i] as TreeViewTabViewModel;
						if (tab != null)
						{
							// Example: tabs B, A, C over rules A, B, C; at i = 0 tab B is found at
							// 1 and swapped to 0, giving B, A, C, so later positions already
							// match.
							int newIndex = _treeViewModel.SelectedMeasureRule.InnerMeasureRules.FindIndex(x => x.Model.Equals(tab.Rule));
							if (newIndex != i)
							{
								_treeViewModel.SelectedMeasureRule.InnerMeasureRules.SwapIndexes(i, newIndex);
							}
						}
					}

					_eventAggregator.GetEvent<MeasureRuleChangeEvent>().Publish(_treeViewModel.SelectedMeasureRule);
					_treeViewModel.ReorderTabProviders();
					_treeViewModel.View.tc.SelectedIndex = tabIndex;
				}
			}
			catch { }
		}
	}
}
