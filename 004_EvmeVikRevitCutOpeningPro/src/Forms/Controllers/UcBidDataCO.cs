using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions.BIDGUI;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The element grid of the structural openings (and, derived, the fire dampers) form: two rows
    /// per pair, its host and its cutting element or opening, tied by the pair column. The rows of
    /// a pair that changed are coloured by the change.
    /// </summary>
    public class UcBidDataCO : UcBidData
    {
        public ModelDataAnalyzerOld COData { get; set; }

        public ConfigurationVM CONFIG { get; set; }

        /// <summary>
        /// The structural openings' commands (insert/update, recheck, join, unjoin) head the side
        /// menu when the grid has their controller.
        /// </summary>
        protected override List<string> GetMenuCommandsOrder() => CommandsController is BidDataMenuCommands_StructuralOpenings
            ? GlobalParametersOpenings.GetMainElementCommandsOrderForStructuralOpeningsWithElementViewControl()
            : base.GetMenuCommandsOrder();

        /// <summary>
        /// The cutting element rows of every pair in the grid; null when they cannot be read.
        /// </summary>
        public List<DataGridViewRow> CollectCuttingElementRows()
        {
            try
            {
                return CollectCuttingElementRowsByPairGuids(dataGridView.GetDistinctPairGuids());
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The cutting element rows of the pairs with a selected row.
        /// </summary>
        public List<DataGridViewRow> CollectSelectedCuttingElementRows()
        {
            List<DataGridViewRow> selectedRows = dataGridView.GetSelectedRows();
            return CollectionUtils.IsNullOrEmptyIList(selectedRows)
                ? new List<DataGridViewRow>()
                : CollectCuttingElementRowsByPairGuids(selectedRows.GetDistinctPairGuids());
        }

        public List<DataGridViewRow> CollectCuttingElementRowsByPairGuids(List<string> pairGuids)
        {
            List<DataGridViewRow> result = new List<DataGridViewRow>();
            foreach (string guid in pairGuids ?? new List<string>())
            {
                DataGridViewRow row = dataGridView.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, guid)
                    .GetInterferenceElementRow(new List<Type> { typeof(CuttingElement), typeof(CombinedCuttingElement) });
                if (row != null)
                {
                    result.Add(row);
                }
            }
            return result;
        }

        /// <summary>
        /// The rows of the pairs are made again from the pairs: those of a deleted pair (and the
        /// rows of the openings a pair was joined from) are removed.
        /// </summary>
        public void UpdateDataTableAfterInsert(List<ElementPair> updatedPairs)
        {
            if (CollectionUtils.IsNullOrEmptyIList(updatedPairs) || BidDataHolder.DT == null)
            {
                return;
            }
            DataTable dt = BidDataHolder.DT;
            foreach (ElementPair pair in updatedPairs)
            {
                IEnumerable<ElementPair> replaced = new[] { pair }.Concat(pair.SubElementPairs ?? new List<ElementPair>());
                foreach (DataRow row in replaced.SelectMany(x => dt.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, x.PairGuid)).ToList())
                {
                    dt.Rows.Remove(row);
                }
                if (pair.PairStateType == ElementChangeType.Delete || pair.PairStateType == ElementChangeType.DeletedLinkedWindow)
                {
                    continue;
                }
                foreach (ElementInfoCS info in new List<ElementPair> { pair }.ConvertElementPairsToElementInfoCSList(DocumentHolder?.CurrentProjectDocument))
                {
                    DataRow row = dt.NewRow();
                    row["COPseudoUID"] = Guid.NewGuid().ToString();
                    row[GlobalParametersOpenings.ColumnName_PairGuid] = pair.PairGuid;
                    TableBuilder.AddBidGroupingValuesToRow(info, ref row);
                    TableBuilder.AddMissingValues(BidDataHolder.SelectedParameters, row);
                    row[BidData.ElementColumnName] = info;
                    dt.Rows.Add(row);
                }
            }
            dt.AcceptChanges();
            UpdateTree();
        }

        /// <summary>
        /// After the grid's own colours, the cutting element rows of changed pairs take the
        /// colour of the change.
        /// </summary>
        public override void ColorCells()
        {
            base.ColorCells();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row);
                if (info?.AdditionalElement is CuttingElement && info.AdditionalData is ElementPair pair && pair.PairStateType != ElementChangeType.None)
                {
                    row.DefaultCellStyle.BackColor = ElementChangeTypeUtils.GetColor(pair.PairStateType);
                }
            }
        }
    }
}
