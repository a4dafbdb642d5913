using System.Windows;
using Autodesk.Revit.UI;
using EvmeVik.Common.Excecutors.Implementations;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HtmlInterferenceReader;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.Services.HtmlParser;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF
{
    /// <summary>
    /// Picks the HTML interference report, reads it and reports what it holds: the valid pairs and
    /// those left out (elements not supported or not found, intersections not found or not
    /// supported). OK keeps the file and the model data read from it.
    /// </summary>
    public partial class BrowseInterferenceFileWithDetailedReportExec : Window
    {
        private readonly CoBimCoreManager _coCore;
        private readonly MepHtmlParser _htmlParser;
        private readonly NewPairsParser _pairsParser;
        private ActionExecutor _executor;

        public BrowseInterferenceFileWithDetailedReportExec(CoBimCoreManager coCore, MepHtmlParser htmlParser, NewPairsParser pairsParser)
        {
            InitializeComponent();
            _coCore = coCore;
            _htmlParser = htmlParser;
            _pairsParser = pairsParser;
        }

        /// <summary>
        /// When set, OK closes the window with a true dialog result; otherwise it only hides it.
        /// </summary>
        public bool SetDialogResult { get; set; }

        public string HtmlFilePath { get; private set; }

        public ModelDataAnalyzer ModelData { get; private set; }

        public void InitData(UIApplication uiApp, ActionExecutor executor)
        {
            _executor = executor;
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Filter = "HTML files (*.html;*.htm)|*.html;*.htm" })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    HtmlFilePath = dialog.FileName;
                    textBoxFilePath.Text = HtmlFilePath;
                    _executor.Execute(app => Read());
                }
            }
        }

        /// <summary>
        /// Reads the report into ModelData: the pairs already in the project and the valid pairs
        /// read; the report text counts each group.
        /// </summary>
        private void Read()
        {
            InterferenceReportReadResult result = InterferenceReportReadResult.Read(_coCore, _htmlParser, _pairsParser, HtmlFilePath);
            ModelData = result.ModelData;
            textBlockReport.Text = result.ToString();
            buttonOk.IsEnabled = result.ModelData.ReadPairs.Count > 0;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (SetDialogResult)
            {
                DialogResult = true;
            }
            else
            {
                Hide();
            }
        }
    }
}
