using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.Extentions.BIDGUI.UserControls
{
    /// <summary>
    /// The filter box of an element grid: only rows with a shown value containing the text are
    /// listed. It also keeps the grid's sort, and the rows seen, while the grid is rebuilt.
    /// </summary>
    public class FilterAndSortControl : UserControl
    {
        private readonly UcBidData _bidData;
        private readonly TextBox _textBoxFilter;
        private string _filterText = string.Empty;
        private string _sortColumnName;
        private ListSortDirection _sortDirection;
        private List<ElementInfoCS> _seenElements;

        public FilterAndSortControl(UcBidData bidData)
        {
            _bidData = bidData;
            var label = new Label { Text = Localization.GetString("labelFilter", "Filter:"), AutoSize = true, Dock = DockStyle.Left };
            _textBoxFilter = new TextBox { Name = "textBoxFilter", Dock = DockStyle.Fill };
            _textBoxFilter.TextChanged += (s, e) =>
            {
                _filterText = _textBoxFilter.Text;
                _bidData.ShowOnly(null);
            };
            Controls.Add(_textBoxFilter);
            Controls.Add(label);
            Height = _textBoxFilter.Height;
            Width = 250;
        }

        /// <summary>
        /// Reads the filter text and the grid's sort.
        /// </summary>
        public void CollectUiData()
        {
            _filterText = _textBoxFilter.Text;
            _sortColumnName = _bidData.dataGridView.SortedColumn?.Name;
            _sortDirection = _bidData.dataGridView.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }

        /// <summary>
        /// Puts the collected filter text and sort back.
        /// </summary>
        public void SetUiData()
        {
            if (_textBoxFilter.Text != _filterText)
                _textBoxFilter.Text = _filterText;
            ApplySort();
        }

        /// <summary>
        /// Remembers the elements of the rows shown now.
        /// </summary>
        public void TemporaryStoreVisibleElements()
        {
            _seenElements = _bidData.dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(x => BidDataUtils.GetElementInfoFromDataGridRow(x))
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// Shows again only the rows of the remembered elements.
        /// </summary>
        public void TemporaryRestoreSeenElements()
        {
            if (_seenElements != null && _seenElements.Count > 0)
                _bidData.ShowOnly(_seenElements);
            _seenElements = null;
        }

        /// <summary>
        /// Drops the rows of the table (and their entries in newOldRows) that show no value
        /// containing the filter text.
        /// </summary>
        internal void ApplyFilter(DataTable table, Dictionary<DataRow, DataRow> newOldRows)
        {
            if (string.IsNullOrWhiteSpace(_filterText))
                return;
            string filter = _filterText.Trim().ToLowerInvariant();
            List<DataColumn> columns = table.Columns.Cast<DataColumn>().Where(x => x.DataType == typeof(string)).ToList();
            foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
            {
                if (columns.Any(c => !(row[c] is System.DBNull) && row[c].ToString().ToLowerInvariant().Contains(filter)))
                    continue;
                newOldRows.Remove(row);
                table.Rows.Remove(row);
            }
        }

        internal void ApplySort()
        {
            DataGridView grid = _bidData.dataGridView;
            if (!string.IsNullOrEmpty(_sortColumnName) && grid.Columns.Contains(_sortColumnName))
                grid.Sort(grid.Columns[_sortColumnName], _sortDirection);
        }
    }
}
