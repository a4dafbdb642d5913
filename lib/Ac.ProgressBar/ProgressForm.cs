using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ac.ProgressBar
{
    /// <summary>
    /// The small modeless window behind Progress: a title, a status and a comment line, a bar and
    /// an optional Cancel button. Cancel only raises CancelClicked; Progress decides what it means.
    /// </summary>
    public class ProgressForm : Form
    {
        public Label labelStatus;
        public Label labelComment;
        public System.Windows.Forms.ProgressBar progressBar;
        public Button buttonCancel;

        public event EventHandler CancelClicked;

        public ProgressForm()
        {
            labelStatus = new Label();
            labelComment = new Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            buttonCancel = new Button();
            // Paired with ResumeLayout(false) at the end, so the controls are laid out once.
            SuspendLayout();

            labelStatus.Location = new Point(12, 9);
            labelStatus.Size = new Size(376, 20);
            labelComment.Location = new Point(12, 32);
            labelComment.Size = new Size(376, 20);
            // The rows sit at 9, 32, 58 and 86. Each is 376 wide with a 12 margin on each side of
            // the 400 width. The button's right edge, 313 + 75 = 388, lines up with the bar's (12
            // + 376).
            progressBar.Location = new Point(12, 58);
            progressBar.Size = new Size(376, 20);
            progressBar.Style = ProgressBarStyle.Continuous;
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(313, 86);
            buttonCancel.Size = new Size(75, 23);
            // Hidden until a caller shows it.
            buttonCancel.Visible = false;
            // The form itself is passed as sender.
            buttonCancel.Click += (s, e) => CancelClicked?.Invoke(this, EventArgs.Empty);

            // The height of 118 is the button's bottom (86 + 23) plus a 9 margin.
            ClientSize = new Size(400, 118);
            Controls.Add(labelStatus);
            Controls.Add(labelComment);
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
