/*
 * Plain two-column dialog whose input controls are all public: the caller sets the label texts,
 * fills comboBoxValues, shows the form and reads tbValue, checkBoxValue or the combo choice.
 * valueType only decides whether the text box or the check box is visible. OK and Cancel both
 * close the form without any check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ac.Mui;

namespace EvmeVik.Revit.Extentions.BIDGUI.UserControls
{
    /// <summary>
    /// Asks for one value: a text (or a yes/no for a bool value type) or a choice from the list of
    /// comboBoxValues, whichever the caller shows.
    /// </summary>
    public class FormGetValueComboBox : Form
    {
        public Label labelValue;
        public TextBox tbValue;
        public CheckBox checkBoxValue;
        public Label labelValueSelectComboBox;
        public ComboBox comboBoxValues;

        public FormGetValueComboBox(string title, Type valueType)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle());
            // The first column sizes to the labels, the second takes the remaining width.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            labelValue = new Label { Name = "labelValue", AutoSize = true, Anchor = AnchorStyles.Left };
            // Only typeof(bool) swaps the text box for the check box; any other type, null
            // included, shows the text box.
            tbValue = new TextBox { Name = "tbValue", Dock = DockStyle.Fill, Visible = valueType != typeof(bool) };
            checkBoxValue = new CheckBox { Name = "checkBoxValue", AutoSize = true, Visible = valueType == typeof(bool) };
            labelValueSelectComboBox = new Label { Name = "labelValueSelectComboBox", AutoSize = true, Anchor = AnchorStyles.Left };
            // DropDownList accepts only items the caller added, never typed text.
            comboBoxValues = new ComboBox { Name = "comboBoxValues", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = Localization.GetString("buttonOK", "OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            layout.Controls.Add(labelValue, 0, 0);
            layout.Controls.Add(tbValue, 1, 0);
            layout.Controls.Add(checkBoxValue, 1, 1);
            layout.Controls.Add(labelValueSelectComboBox, 0, 2);
            layout.Controls.Add(comboBoxValues, 1, 2);
            layout.Controls.Add(buttons, 0, 3);
            // The buttons span both columns of the last row, right-aligned by the RightToLeft
            // flow.
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Size = new Size(300, 160);
        }
    }
}
