using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Common
{
    /// <summary>
    /// Collects messages about elements during a run and shows them afterwards in a list; picking
    /// a line can select its element in the model.
    /// </summary>
    public static class Logger
    {
        private static readonly List<KeyValuePair<string, Element>> _entries = new List<KeyValuePair<string, Element>>();

        public static void WriteLine(string message, Element element)
        {
            _entries.Add(new KeyValuePair<string, Element>(message, element));
        }

        public static bool HasEntries()
        {
            return _entries.Count > 0;
        }

        /// <summary>
        /// Shows the messages (when there are any) until the user closes the list; selectionChanged
        /// runs when the selected lines change, with the list's grid as sender. The element of a
        /// line is in its "Element" column.
        /// </summary>
        public static void ShowLoggerWithElementSelection(string title, EventHandler selectionChanged)
        {
            if (!HasEntries())
                return;
            using (var form = new Form { Text = title, Size = new Size(700, 400), StartPosition = FormStartPosition.CenterScreen })
            {
                var grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect
                };
                grid.Columns.Add("Message", "Message");
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Element", Visible = false, ValueType = typeof(Element) });
                foreach (KeyValuePair<string, Element> entry in _entries)
                    grid.Rows.Add(entry.Key, entry.Value);
                if (selectionChanged != null)
                    grid.SelectionChanged += selectionChanged;
                form.Controls.Add(grid);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Forgets the messages.
        /// </summary>
        public static void Dispose()
        {
            _entries.Clear();
        }
    }
}
