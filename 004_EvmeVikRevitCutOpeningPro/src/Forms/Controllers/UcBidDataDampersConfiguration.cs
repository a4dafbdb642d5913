using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The grid of the dampers mapping: a row per hosting type and a column per duct shape whose
    /// cell holds the damper type mapped to that host for that shape. Clicking such a cell offers
    /// the damper types of its shape.
    /// </summary>
    public class UcBidDataDampersConfiguration : UcBidData
    {
        public UcBidDataDampersConfiguration()
        {
            dataGridView.CellClick += DataGridView_CellClick;
        }

        public List<MappingColumnData> MappingColumnsData { get; set; }

        /// <summary>
        /// Adds the shape columns to the table and fills them from the saved mapping: a host type
        /// mapped for a shape shows the damper type it is mapped to.
        /// </summary>
        public void AddDampersConfigurationColumnsAndFillInitialData(MappingInfo mappingInfo)
        {
            DataTable dt = BidDataHolder.DT;
            if (dt == null || MappingColumnsData == null)
            {
                return;
            }
            foreach (MappingColumnData column in MappingColumnsData.Where(x => !dt.Columns.Contains(x.AdditionalColumn.ColumnName) || dt.Columns[x.AdditionalColumn.ColumnName].DataType != x.AdditionalColumn.DataType))
            {
                // The text column the table was built with for a visible mapping column gives way
                // to the typed one, which holds the mapped damper types.
                if (dt.Columns.Contains(column.AdditionalColumn.ColumnName))
                {
                    dt.Columns.Remove(column.AdditionalColumn.ColumnName);
                }
                dt.Columns.Add(column.AdditionalColumn);
            }
            foreach (DataRow row in dt.Rows)
            {
                ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row, null, false);
                MappingElementInfo hostMapping = info?.Element == null ? null : mappingInfo?.MappingElementsInfo?.FirstOrDefault(x => x.IsSameType(info.Element));
                if (hostMapping?.mappedTo == null)
                {
                    continue;
                }
                foreach (MappingColumnData column in MappingColumnsData)
                {
                    MappingElementInfo mapped = hostMapping.mappedTo.FirstOrDefault(x => x.MappingColumnName == column.AdditionalColumn.ColumnName);
                    if (mapped != null)
                    {
                        row[column.AdditionalColumn.ColumnName] = column.MappingElements.FirstOrDefault(x => x.FamilyName == mapped.FamilyName && x.TypeName == mapped.TypeName) ?? mapped;
                    }
                }
            }
        }

        /// <summary>
        /// The damper type chosen for the cell's shape column is written into the row of the table
        /// and shown in the cell; "none" clears it.
        /// </summary>
        public void SetMappedElement(DataGridViewRow gridRow, MappingColumnData column, MappingElementInfo mappingElement)
        {
            string name = column.AdditionalColumn.ColumnName;
            gridRow.Cells[name].Value = (object)mappingElement ?? System.DBNull.Value;
            string rowGuid = gridRow.Cells[EvmeVik.Revit.Extentions.BIDGUI.BidData.RowGuidColumnName].Value?.ToString();
            DataRow row = BidDataHolder.DT.Rows.Cast<DataRow>().FirstOrDefault(x => x[EvmeVik.Revit.Extentions.BIDGUI.BidData.RowGuidColumnName]?.ToString() == rowGuid);
            if (row != null)
            {
                row[name] = (object)mappingElement ?? System.DBNull.Value;
            }
        }

        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || MappingColumnsData == null)
            {
                return;
            }
            MappingColumnData column = MappingColumnsData.FirstOrDefault(x => x.AdditionalColumn.ColumnName == dataGridView.Columns[e.ColumnIndex].Name);
            if (column == null)
            {
                return;
            }
            DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];
            var menu = new ContextMenuStrip();
            menu.Items.Add(Ac.Mui.Localization.GetString("globalCaptionNone", "<none>"), null, (s, a) => SetMappedElement(gridRow, column, null));
            foreach (MappingElementInfo mappingElement in column.MappingElements)
            {
                MappingElementInfo chosen = mappingElement;
                menu.Items.Add(chosen.ToString(), null, (s, a) => SetMappedElement(gridRow, column, chosen));
            }
            menu.Show(dataGridView, dataGridView.PointToClient(Cursor.Position));
        }
    }
}
