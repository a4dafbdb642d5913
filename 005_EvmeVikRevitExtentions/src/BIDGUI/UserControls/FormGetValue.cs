/*
 * Modal dialog for one cell value: the label shows the column header, and the box starts with the
 * cell's text. OK closes the form only when IsValid accepts the text, which for Double and Integer
 * storage means blank or starting with a number. ReturnValueObject then gives back the raw text,
 * not a parsed number.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.BIDGUI.UserControls
{
    /// <summary>
    /// Asks for a new value of a grid cell: a text, or for a number parameter a value in the
    /// document's units (it must start with a number).
    /// </summary>
    public class FormGetValue : Form
    {
        private readonly TextBox _textBoxValue;
        private readonly StorageType _storageType;

        public FormGetValue(string title, DataGridViewCell cell, StorageType storageType, Autodesk.Revit.DB.Units units, ForgeTypeId specTypeId)
        {
            _storageType = storageType;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            var label = new Label { Text = cell != null ? cell.OwningColumn.HeaderText : string.Empty, AutoSize = true };
            // A null cell or a null value starts the box empty.
            _textBoxValue = new TextBox { Name = "textBoxValue", Dock = DockStyle.Fill, Text = cell != null && cell.Value != null ? cell.Value.ToString() : string.Empty };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = Localization.GetString("buttonOK", "OK") };
            // OK has no DialogResult of its own, so an invalid text leaves the form open; Enter
            // reaches this handler through AcceptButton.
            buttonOK.Click += (s, e) =>
            {
                if (IsValid(_textBoxValue.Text))
                    DialogResult = DialogResult.OK;
            };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            layout.Controls.Add(label, 0, 0);
            layout.Controls.Add(_textBoxValue, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Size = new Size(300, 140);
        }

        /// <summary>
        /// The text entered.
        /// </summary>
        public object ReturnValueObject
        {
            get { return _textBoxValue.Text; }
        }

        private bool IsValid(string text)
        {
            if (_storageType != StorageType.Double && _storageType != StorageType.Integer)
                return true;
            // Blank text passes, so a number parameter can be cleared.
            return text.Trim().Length == 0 || StartsWithNumber(text);
        }

        internal static bool StartsWithNumber(string text)
        {
            // Anchored only at the start, so trailing units pass: "12.5 m", "-3" and ",5" match,
            // "m 12" and "abc" do not. The grid's cell validation uses it too.
            return Regex.IsMatch(text.Trim(), @"^[-+]?(\d+([.,]\d*)?|[.,]\d+)");
        }
    }
}
