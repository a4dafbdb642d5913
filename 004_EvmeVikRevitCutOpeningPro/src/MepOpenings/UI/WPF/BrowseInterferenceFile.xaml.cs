/*
 * Lets the user choose a report file and confirm it. Browse opens a file dialog filtered by
 * FileFilter, stores the chosen path in HtmlFilePath and in the text box, and enables OK. OK then
 * closes the window with a true dialog result. Cancelling the file dialog leaves the path and the
 * OK state unchanged.
 */
using System.Windows;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF
{
    /// <summary>
    /// Picks the file of an interference check report; OK keeps the chosen file in HtmlFilePath.
    /// </summary>
    public partial class BrowseInterferenceFile : Window
    {
        public BrowseInterferenceFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to HTML files; a caller can set another filter before Browse is used.
        /// </summary>
        public string FileFilter { get; set; } = "HTML files (*.html)|*.html";

        public string HeaderForFileSelection
        {
            get => textBlockHeader.Text;
            set => textBlockHeader.Text = value;
        }

        public string HtmlFilePath { get; private set; }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    HtmlFilePath = dialog.FileName;
                    textBoxFilePath.Text = HtmlFilePath;
                    buttonOk.IsEnabled = true;
                }
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
