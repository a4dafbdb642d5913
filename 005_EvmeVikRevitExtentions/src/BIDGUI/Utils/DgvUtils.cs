using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EvmeVik.Revit.Extentions.BIDGUI.Utils
{
    public static class DgvUtils
    {
        /// <summary>
        /// The row's value in the column as T; default(T) for a missing column or an empty value.
        /// </summary>
        public static T GetRowValue<T>(DataGridViewRow row, string columnName)
        {
            if (row == null || row.DataGridView == null || !row.DataGridView.Columns.Contains(columnName))
                return default(T);
            return DtUtilities.ConvertValue<T>(row.Cells[columnName].Value);
        }

        /// <summary>
        /// The rows that have a selected cell, top to bottom.
        /// </summary>
        public static List<DataGridViewRow> GetSelectedRows(this DataGridView dataGridView)
        {
            return dataGridView.SelectedCells.Cast<DataGridViewCell>()
                .Select(x => x.OwningRow)
                .Concat(dataGridView.SelectedRows.Cast<DataGridViewRow>())
                .Distinct()
                .OrderBy(x => x.Index)
                .ToList();
        }

        /// <summary>
        /// The columns that have a selected cell, left to right.
        /// </summary>
        public static List<DataGridViewColumn> GetSelectedColumns(this DataGridView dataGridView)
        {
            return dataGridView.SelectedCells.Cast<DataGridViewCell>()
                .Select(x => x.OwningColumn)
                .Distinct()
                .OrderBy(x => x.DisplayIndex)
                .ToList();
        }

        /// <summary>
        /// Rows whose value in the column, as text, equals value.
        /// </summary>
        public static List<DataGridViewRow> FindRowsByColumnsAndValue(this DataGridView dataGridView, string columnName, string value)
        {
            var rows = new List<DataGridViewRow>();
            if (dataGridView == null || !dataGridView.Columns.Contains(columnName))
                return rows;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                object cellValue = row.Cells[columnName].Value;
                if (cellValue != null && cellValue.ToString() == value)
                    rows.Add(row);
            }
            return rows;
        }
    }
}
