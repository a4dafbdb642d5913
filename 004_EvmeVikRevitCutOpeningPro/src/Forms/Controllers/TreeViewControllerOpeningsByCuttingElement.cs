using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.Extentions.BIDGUI;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The openings grid's tree by cutting element: a node per category of the cutting elements
    /// (or dampers), under it a node per cutting element holding the rows of its pairs (its
    /// cutting element or opening and its host); only these nodes hold rows.
    /// </summary>
    public class TreeViewControllerOpeningsByCuttingElement : ITreeViewController
    {
        protected readonly UcBidData BidData;

        public TreeViewControllerOpeningsByCuttingElement(UcBidData bidData)
        {
            BidData = bidData;
        }

        public WorkWithCategoryType WorkingWith { get; set; }

        public void FillTree(TreeNode rootNode, DataTable table, Dictionary<TreeNode, List<DataRow>> treeRows)
        {
            List<DataRow> rows = table.Rows.Cast<DataRow>()
                .Where(x => x.RowState != DataRowState.Deleted && x.RowState != DataRowState.Detached)
                .ToList();
            foreach (IGrouping<string, List<DataRow>> category in GroupRowsByPair(table, rows).GroupBy(x => NodeText(GetKeyRow(x), true)))
            {
                TreeNode categoryNode = rootNode.Nodes.Add(category.Key);
                foreach (IGrouping<string, List<DataRow>> keyElement in category.GroupBy(x => NodeText(GetKeyRow(x), false)))
                {
                    TreeNode node = categoryNode.Nodes.Add(keyElement.Key);
                    treeRows[node] = keyElement.SelectMany(x => x).ToList();
                }
            }
        }

        /// <summary>
        /// The rows of each pair, by the pair column.
        /// </summary>
        protected static IEnumerable<List<DataRow>> GroupRowsByPair(DataTable table, List<DataRow> rows)
        {
            if (!table.Columns.Contains(GlobalParametersOpenings.ColumnName_PairGuid))
            {
                return rows.Select(x => new List<DataRow> { x });
            }
            return rows.GroupBy(x => x[GlobalParametersOpenings.ColumnName_PairGuid]?.ToString() ?? string.Empty).Select(x => x.ToList());
        }

        /// <summary>
        /// The row a pair is listed under: here its cutting element's row.
        /// </summary>
        protected virtual DataRow GetKeyRow(List<DataRow> pairRows)
        {
            return pairRows.FirstOrDefault(x => BidDataUtils.GetElementInfoFromDataGridRow(x)?.AdditionalElement is CuttingElement) ?? pairRows[0];
        }

        protected static string NodeText(DataRow row, bool category)
        {
            ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row);
            if (info == null)
            {
                return Ac.Mui.Localization.GetString("globalCaptionNone", "<none>");
            }
            return category ? (info.Category ?? string.Empty) : string.Format("{0}: {1} [{2}]", info.Family, info.Type, info.Id);
        }
    }
}
