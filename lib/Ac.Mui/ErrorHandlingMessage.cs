using System.Drawing;
using System.Windows.Forms;

namespace Ac.Mui
{
    /// <summary>
    /// Modal message shown when Revit reports an error during a command. The caller writes the
    /// text into labelErrorMessage. OK closes with DialogResult.OK; Ignore closes with
    /// DialogResult.Ignore, which callers take as "skip this error from now on".
    /// </summary>
    public class ErrorHandlingMessage : Form
    {
        public Label labelErrorMessage;
        public Button buttonOk;
        public Button buttonIgnore;

        public ErrorHandlingMessage()
        {
            labelErrorMessage = new Label();
            buttonOk = new Button();
            buttonIgnore = new Button();
            SuspendLayout();

            labelErrorMessage.Location = new Point(12, 12);
            labelErrorMessage.Size = new Size(396, 96);
            labelErrorMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(252, 116);
            buttonOk.Size = new Size(75, 23);
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            buttonIgnore.Text = "Ignore";
            buttonIgnore.DialogResult = DialogResult.Ignore;
            buttonIgnore.Location = new Point(333, 116);
            buttonIgnore.Size = new Size(75, 23);
            buttonIgnore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            ClientSize = new Size(420, 151);
            Controls.Add(labelErrorMessage);
            Controls.Add(buttonOk);
            Controls.Add(buttonIgnore);
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Error";
            ResumeLayout(false);
        }
    }
}
