/*
 * Drives the modal tree configuration window for dimension rules. It binds the window's buttons to
 * commands, turns on drag and drop for the rule list, and gives each tab callbacks that add or
 * remove a copy of its rule. Adding, removing and dragging tabs all publish
 * MeasureRuleChangeEvent. This class handles that event to switch the tab control's style and drop
 * handling depending on whether the rule has inner rules. ShowView blocks until the window closes
 * and returns the result stored when it closed.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.CommonControls.UI.TreeConfiguration.ViewModels.TreeConfigGroupingTabViewModels;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model;
using EvmeVik.Revit.FramingDimensioning.Services.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Controller;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Services;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;
using Ac.Mui;
using GongSolutions.Wpf.DragDrop;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Windows;
using Rule = EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.CollectionExtensions;
using System.Linq;
using System.Windows.Controls;
using EvmeVik.Common.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.TreeConfigDragDrops;
using Visibility = System.Windows.Visibility;
using DragDrop = GongSolutions.Wpf.DragDrop.DragDrop;
using Localization = Ac.Mui.Localization;
namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
	public class MainTreeViewModel : ViewModelFirstBase<TreeConfigMainWindow>
	{
		#region fields
		private TreeViewModel _treeViewModel;
		private IEventAggregator _eventAggregator;
		private IViewInitializer _viewInitializer;
		private DimTabsDragDrip _tabsDragDrop;
		#endregion
		#region constructors
		public MainTreeViewModel(TreeConfigMainWindow treeView, TreeViewModel treeViewModel, TreeConfigurationSelectionViewModel configurationSelectionViewModel, IViewInitializer viewInitializer, IEventAggregator eventAggregator) : base(treeView)
		{
			_treeViewModel = treeViewModel;
			ConfigurationSelectionViewModel = configurationSelectionViewModel;
			_eventAggregator = eventAggregator;
			_viewInitializer = viewInitializer;
			// Created once and reused each time drag and drop is turned on for the tab control.
			_tabsDragDrop = new DimTabsDragDrip(_treeViewModel, _eventAggregator);
			Initialize();
		}
		#endregion
		#region properties
		public TreeConfigurationSelectionViewModel ConfigurationSelectionViewModel { get; private set; }
		#endregion
		#region commands
		public RelayCommand OkCommand { get; private set; }
		public RelayCommand SaveAndCloseCommand { get; private set; }
		public RelayCommand ExitViewCommand { get; private set; }
		#endregion
		#region handlers
		private void ExecuteInsertDimensionCommand(object parameter)
		{
			CloseView(true);
		}
		private void ExecuteSaveAndCloseCommand(object parameter)
		{
			CloseWindow(true, true);
		}
		private void ExecuteExitViewCommand(object obj)
		{
			CloseView(false);
		}
		#endregion
		#region methods
		/// <summary>
		/// ShowDialog blocks, so ShowResult is read only after the close path has stored it.
		/// </summary>
		public override bool ShowView()
		{
			UpdateNodes();
			RevitOwnerWindowHandler.SetOwner(View);
			View.ShowDialog();
			return ShowResult;
		}

		private void UpdateNodes()
		{
			AssignTabAddRemoveActions();
			View.BindCurrentConfig(_treeViewModel.TreeNodeViewModel);
		}
		/// <summary>
		/// Points the add and remove callbacks of every tab in every tree node at AddTab and
		/// RemoveTab. It runs again after each add or remove so tabs in the rebuilt providers also
		/// get them. An exception ends the walk and is discarded.
		/// </summary>
		private void AssignTabAddRemoveActions()
		{
			try
			{
				foreach (TreeViewNodeProvider node in _treeViewModel.TreeNodeViewModel.TreeNodes)
				{
					foreach (TreeViewTabViewModel tabVM in node.TabsProvider)
					{
						if (tabVM != null)
						{
							tabVM.AddTabAction = new WeakAction<MeasureRule>(AddTab);
							tabVM.RemoveTabAction = new WeakAction<MeasureRule>(RemoveTab);
						}
					}
				}
			}
			catch
			{
			}
		}
		private void CloseWindow(bool result)
		{
			CloseWindow(result, false);
		}
		/// <summary>
		/// A failed save is discarded, so the window still closes with the requested result.
		/// </summary>
		private void CloseWindow(bool result, bool saveConfig)
		{
			if (saveConfig)
			{
				try
				{
					ConfigurationSelectionViewModel.SaveConfigCommand.Execute(null);
				}
				catch { }
			}
			ShowResult = result;
			View.Close();
		}
		#endregion
		private void Initialize()
		{
			SubscribeEvents();
			InitializeHanlders();
			// Commands are created before the view is set up because InitializeViewCommands
			// assigns them to the buttons; in the reverse order the buttons would receive null
			// commands.
			InitializeCommands();
			InitializeView();
		}

		private void SubscribeEvents()
		{
			// Rebinds the tree and reassigns the tab callbacks whenever the tree nodes are
			// announced as changed.
			_eventAggregator.GetEvent<TreeNodesChangeEvent>().Subscribe(() => UpdateNodes());
		}

		private void InitializeHanlders()
		{

		}

		private void InitializeCommands()
		{
			OkCommand = new RelayCommand(ExecuteInsertDimensionCommand);
			SaveAndCloseCommand = new RelayCommand(ExecuteSaveAndCloseCommand);
			ExitViewCommand = new RelayCommand(ExecuteExitViewCommand);
		}

		private void InitializeView()
		{
			Close += CloseWindow;
			_viewInitializer.InitializeView(View);
			// No drop handler is set for the list box, so it uses the library's default drop
			// behaviour.
			DragDrop.SetIsDragSource(View.listBox, true);
			DragDrop.SetIsDropTarget(View.listBox, true);
			View.listboxHeader.Text = Localization.GetString("labelDimensionLinesByPriority", "Dimension Lines by Priority");
			View.listboxHeader.Visibility = Visibility.Visible;
			View.Title = "Smart Dimensions Configurations";
			InitializeViewCommands();
			// AddTab, RemoveTab and the tab drop handler also publish this event, so each of them
			// re-runs TreeNodeSelectionChanged.
			_eventAggregator.GetEvent<MeasureRuleChangeEvent>().Subscribe((MeasureRuleWrapper x) => TreeNodeSelectionChanged(x));
		}

		private void InitializeViewCommands()
		{
			View.buttonOk.Command = OkCommand;
			View.buttonCancel.Command = ExitViewCommand;
			View.buttonCancel.Visibility = Visibility.Visible;
			View.buttonActionByConfig.Visibility = Visibility.Visible;
			// The action button takes the OK button's original content before the OK button is
			// relabelled below, so this line must stay ahead of that assignment.
			View.buttonActionByConfig.Content = View.buttonOk.Content;
			View.buttonActionByConfig.Command = SaveAndCloseCommand;
			View.buttonOk.Content = Localization.GetString("buttonOK");
			var all = Localization.GetString("buttonOK");
		}
		public void AddTab(MeasureRule rule)
		{
			try
			{
				// Caps each Category and GroupId pair at ten rules: with nine matching rules a
				// tenth is added, with ten the call does nothing.
				if (ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model.Rules.Where(x => x.Category == rule.Category && x.GroupId == rule.GroupId).Count() < 10)
				{
					// A null result from CloneXML adds nothing.
					var newRule = ObjectCopier.CloneXML(rule);
					if (newRule != null)
					{
						ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model.Rules.Add(newRule);
						// The new rule goes into both the configuration's rule list and the
						// selected measure rule, so the saved configuration and the shown tabs
						// agree.
						_treeViewModel.SelectedMeasureRule.AddRule(newRule);
						_eventAggregator.GetEvent<MeasureRuleChangeEvent>().Publish(_treeViewModel.SelectedMeasureRule);
						_treeViewModel.ReorderTabProviders();
						AssignTabAddRemoveActions();
					}
				}
			}
			catch
			{
			}
		}
		public void RemoveTab(MeasureRule rule)
		{
			try
			{
				// Keeps at least one rule per Category and GroupId: with two matching rules one is
				// removed, with one the call does nothing.
				if (ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model.Rules.Where(x => x.Category == rule.Category && x.GroupId == rule.GroupId).Count() > 1)
				{
					ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model.Rules.Remove(rule);
					_treeViewModel.SelectedMeasureRule.RemoveRule(rule);
					_eventAggregator.GetEvent<MeasureRuleChangeEvent>().Publish(_treeViewModel.SelectedMeasureRule);
					_treeViewModel.ReorderTabProviders();
					AssignTabAddRemoveActions();
				}
			}
			catch
			{
			}
		}
		private void TreeNodeSelectionChanged(MeasureRuleWrapper obj)
		{
			try
			{
				// Only a wrapper with inner rules gets the add and delete tab style and drag
				// reordering of tabs. For a null wrapper, or one with no inner rules, the style is
				// cleared and the tab control stops being a drag source or drop target.
				if (obj != null && obj.InnerMeasureRules?.Any() == true)
				{
					var style = _treeViewModel.View.FindResource("TabControlWithAddDeleteButtonsStyle") as Style;
					_treeViewModel.View.tc.Style = style;
					DragDrop.SetIsDragSource(_treeViewModel.View.tc, true);
					DragDrop.SetIsDropTarget(_treeViewModel.View.tc, true);
					// The shared handler reorders the inner rules to match the tabs after each
					// drop.
					DragDrop.SetDropHandler(_treeViewModel.View.tc, _tabsDragDrop);
				}
				else
				{
					_treeViewModel.View.tc.Style = null;
					DragDrop.SetIsDragSource(_treeViewModel.View.tc, false);
					DragDrop.SetIsDropTarget(_treeViewModel.View.tc, false);
				}
			}
			catch
			{
			}
		}
	}
}
