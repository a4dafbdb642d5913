using GongSolutions.Wpf.DragDrop;
using System;
using EvmeVik.CollectionExtensions;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Drop handler for the settings tree tabs: lets the default handler move the tab, then brings
    /// the siding nailing rule list back in line with the new tab order.
    /// </summary>
    public class AdvancedConfigTabsDragDrip : DefaultDropHandler
    {
        AdvancedConfigTreeWindowVM _advancedConfigTreeWindowVM;

        public AdvancedConfigTabsDragDrip(AdvancedConfigTreeWindowVM advancedConfigTreeWindowVM)
        {
            _advancedConfigTreeWindowVM = advancedConfigTreeWindowVM;
        }
        public override void Drop(IDropInfo dropInfo)
        {
            // The base drop must run first, because the resync below reads the tab order it leaves
            // behind.
            base.Drop(dropInfo);
            TabOrderChanged();
        }

        void TabOrderChanged()
        {
            try
            {
                var currentNode = _advancedConfigTreeWindowVM.MainView.listBox.SelectedItem as TreeViewNodeProvider;
                // Only the siding nailing node has tabs backed by a rule list, so drops on any
                // other node change nothing beyond the default move.
                if (currentNode != null && currentNode.TAG == "SidingNailingConfig")
                {
                    ReorderSidingNailingRules(currentNode);
                }
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Walks the tabs in display order and swaps rules until rule i has the same Guid as tab i.
        /// When the tab control shows a copy of the node's tabs, each swap is mirrored on the node's
        /// tab provider; when it shows the provider itself, the default drop has already moved it.
        /// </summary>
        void ReorderSidingNailingRules(TreeViewNodeProvider currentNode)
        {
            try
            {
                // Swapping items changes which tab is selected, so the index is saved here and put
                // back at the end.
                var selectedIndex = _advancedConfigTreeWindowVM.MainView.tc.SelectedIndex;
                for (int i = 0; i < _advancedConfigTreeWindowVM.MainView.tc.Items.Count; i++)
                {
                    TreeViewTabProviderWithAddRemove tab = _advancedConfigTreeWindowVM.MainView.tc.Items[i] as TreeViewTabProviderWithAddRemove;
                    if (tab != null)
                    {
                        SidingNailingConfig data = tab.Data as SidingNailingConfig;
                        // If no rule has this Guid, FindIndex gives -1 and the swap throws; the
                        // catch below then stops the rest of the pass.
                        int indexInCollection = _advancedConfigTreeWindowVM.SAS.SidingNailingSettings.FindIndex(x => x.Guid == data.Guid);
                        if (indexInCollection != i)
                        {
                            _advancedConfigTreeWindowVM.SAS.SidingNailingSettings.SwapIndexes(i, indexInCollection);
                            if (_advancedConfigTreeWindowVM.MainView.tc.ItemsSource != currentNode.TabsProvider)
                            {
                                currentNode.TabsProvider.SwapIndexes(i, indexInCollection);
                            }
                        }
                    }
                }
                _advancedConfigTreeWindowVM.MainView.tc.SelectedIndex = selectedIndex;
            }
            catch (Exception)
            {
                //ignore
            }
        }
    }
}
