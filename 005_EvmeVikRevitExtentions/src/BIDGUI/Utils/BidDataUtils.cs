using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.Extentions.BIDGUI.Utils
{
    public static class BidDataUtils
    {
        /// <summary>
        /// The element info a grid row carries. With onlyFromDocument, an element of another
        /// (linked) document than doc gives null.
        /// </summary>
        public static ElementInfoCS GetElementInfoFromDataGridRow(DataGridViewRow row, Document doc = null, bool onlyFromDocument = false)
        {
            if (row == null || row.DataGridView == null || !row.DataGridView.Columns.Contains(BidData.ElementColumnName))
                return null;
            return Filter(row.Cells[BidData.ElementColumnName].Value as ElementInfoCS, doc, onlyFromDocument);
        }

        /// <summary>
        /// The element info a table row carries; see the grid row overload.
        /// </summary>
        public static ElementInfoCS GetElementInfoFromDataGridRow(DataRow row, Document doc = null, bool onlyFromDocument = false)
        {
            if (row == null || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached || !row.Table.Columns.Contains(BidData.ElementColumnName))
                return null;
            return Filter(row[BidData.ElementColumnName] as ElementInfoCS, doc, onlyFromDocument);
        }

        private static ElementInfoCS Filter(ElementInfoCS info, Document doc, bool onlyFromDocument)
        {
            if (info != null && onlyFromDocument && doc != null && (info.Element == null || info.Element.Document != doc))
                return null;
            return info;
        }

        public static List<ElementInfoCS> GetGridViewRowsElementInfos(this List<DataGridViewRow> rows)
        {
            return (rows ?? new List<DataGridViewRow>())
                .Select(x => GetElementInfoFromDataGridRow(x))
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// The distinct elements of the rows that have a selected cell.
        /// </summary>
        public static List<Element> GetSelectedElements(DataGridView dataGridView)
        {
            return GetGridViewRowsElementInfos(dataGridView.GetSelectedRows())
                .Where(x => x.Element != null)
                .Select(x => x.Element)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The elements of the selected rows with the parameters read for them.
        /// </summary>
        public static List<ElementAndParameterInfoList> GetSelectedElementsAndReadParameters(DataGridView dataGridView)
        {
            var result = new List<ElementAndParameterInfoList>();
            foreach (DataGridViewRow row in dataGridView.GetSelectedRows())
            {
                ElementInfoCS info = GetElementInfoFromDataGridRow(row);
                if (info == null)
                    continue;
                result.Add(new ElementAndParameterInfoList(info, row.Cells[BidData.ParameterInfoListColumnName].Value as List<ParameterInfo>));
            }
            return result;
        }

        /// <summary>
        /// Sets the value in the rows of the table that carry this row id.
        /// </summary>
        public static void UpdateValueInMainTableByRowGuid(DataTable table, string columnName, object value, string rowGuid)
        {
            foreach (DataRow row in table.FindRowsByColumnsAndValue(BidData.RowGuidColumnName, rowGuid))
            {
                if (row.Table.Columns.Contains(columnName))
                    row[columnName] = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Writes a value edited in the grid back to the table row the grid row was copied from
        /// (newOldRows: shown row to table row), else to the table row with the same row id.
        /// </summary>
        public static void UpdateValueInDataTableAndTreeRowsCollection(DataTable table, DataGridViewRow dgvRow, string columnName, object value, ref Dictionary<DataRow, DataRow> newOldRows)
        {
            DataRow shownRow = (dgvRow.DataBoundItem as DataRowView)?.Row;
            if (shownRow != null && newOldRows != null && newOldRows.TryGetValue(shownRow, out DataRow sourceRow) && sourceRow.Table.Columns.Contains(columnName))
            {
                sourceRow[columnName] = value ?? string.Empty;
                return;
            }
            string rowGuid = DgvUtils.GetRowValue<string>(dgvRow, BidData.RowGuidColumnName);
            if (table != null && !string.IsNullOrEmpty(rowGuid))
                UpdateValueInMainTableByRowGuid(table, columnName, value, rowGuid);
        }
    }
}
