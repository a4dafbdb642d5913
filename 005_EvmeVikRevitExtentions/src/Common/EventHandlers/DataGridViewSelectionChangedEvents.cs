/*
 * Mirrors the rows selected in the logger's grid as the element selection in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.Extentions.Common.EventHandlers
{
    public static class DataGridViewSelectionChangedEvents
    {
        /// <summary>
        /// Selects in the model the elements of the lines selected in the logger's list.
        /// </summary>
        public static void LoggerDataGrid_SelectionChanged(object sender, EventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null || !grid.Columns.Contains("Element"))
                return;
            // Rows whose Element value is missing or has no document are skipped.
            List<Element> elements = grid.SelectedRows.Cast<DataGridViewRow>()
                .Select(x => x.Cells["Element"].Value as Element)
                .Where(x => x != null && x.Document != null)
                .ToList();
            // Elements may belong to several documents, so the selection is set per document. A
            // document with no selected rows keeps its current selection.
            foreach (IGrouping<Document, Element> byDocument in elements.GroupBy(x => x.Document))
                new UIDocument(byDocument.Key).Selection.SetElementIds(byDocument.Select(x => x.Id).ToList());
        }
    }
}
