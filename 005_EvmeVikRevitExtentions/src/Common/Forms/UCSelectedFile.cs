using System;
using System.IO;
using System.Windows.Forms;
using Ac.Mui;

namespace EvmeVik.Revit.Extentions.Common.Forms
{
    /// <summary>
    /// A file path with a browse button. The button opens a file dialog and raises AfterSelect
    /// once a file is chosen; when SelectNewFileExternalEvent has handlers, the button only raises
    /// that event and the handler chooses the file itself.
    /// </summary>
    public class UCSelectedFile : UserControl
    {
        public TextBox textBoxFilePath;
        public Button buttonSelectNewFile;

        public event EventHandler AfterSelect;
        public event EventHandler SelectNewFileExternalEvent;

        public UCSelectedFile()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, AutoSize = true };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            layout.ColumnStyles.Add(new ColumnStyle());
            textBoxFilePath = new TextBox { Name = "textBoxFilePath", Dock = DockStyle.Fill, ReadOnly = true };
            buttonSelectNewFile = new Button { Name = "buttonSelectNewFile", Text = Localization.GetString("buttonBrowse", "Browse..."), AutoSize = true };
            buttonSelectNewFile.Click += buttonSelectNewFile_Click;
            layout.Controls.Add(textBoxFilePath, 0, 0);
            layout.Controls.Add(buttonSelectNewFile, 1, 0);
            Controls.Add(layout);
            Dock = DockStyle.Fill;
            AutoSize = true;
        }

        /// <summary>
        /// The file dialog's filter, e.g. "XML files (*.xml)|*.xml".
        /// </summary>
        public string Filter { get; set; }

        public string SelectedPath
        {
            get { return textBoxFilePath.Text; }
        }

        public void SetInitialPath(string path)
        {
            textBoxFilePath.Text = path ?? string.Empty;
        }

        private void buttonSelectNewFile_Click(object sender, EventArgs e)
        {
            if (SelectNewFileExternalEvent != null)
            {
                SelectNewFileExternalEvent(this, e);
                return;
            }
            using (var dialog = new OpenFileDialog { Filter = Filter ?? string.Empty })
            {
                if (File.Exists(SelectedPath))
                    dialog.InitialDirectory = Path.GetDirectoryName(SelectedPath);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                textBoxFilePath.Text = dialog.FileName;
            }
            AfterSelect?.Invoke(this, e);
        }
    }
}
