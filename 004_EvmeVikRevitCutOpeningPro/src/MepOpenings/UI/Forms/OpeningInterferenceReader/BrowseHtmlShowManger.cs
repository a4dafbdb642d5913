using System;
using Autodesk.Revit.UI;
using EvmeVik.Common.Excecutors.Implementations;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF;
using EvmeVik.Revit.CutOpeningPro.Services.HtmlParser;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.OpeningInterferenceReader
{
    /// <summary>
    /// Shows the picker of the HTML interference report; when the user confirms a report read
    /// without trouble, the reader form is opened on it through the callback. fBIF holds the
    /// picker while it is open, so a second one is not started.
    /// </summary>
    public class BrowseHtmlShowManger
    {
        public static BrowseInterferenceFileWithDetailedReportExec fBIF;

        private readonly UIApplication _uiApp;
        private readonly string _libraryLocation;

        public BrowseHtmlShowManger(UIApplication uiApp, string libraryLocation)
        {
            _uiApp = uiApp;
            _libraryLocation = libraryLocation;
        }

        public void ShowReadHtmlForm(Action<UIApplication, ModelDataAnalyzer, ConfigurationVM, string, string> invokeReaderForm)
        {
            var coCore = new CoBimCoreManager(_uiApp);
            fBIF = new BrowseInterferenceFileWithDetailedReportExec(coCore, new MepHtmlParser(coCore), new NewPairsParser(coCore));
            try
            {
                fBIF.SetDialogResult = true;
                fBIF.InitData(_uiApp, new ActionExecutor(_uiApp));
                if (fBIF.ShowDialog() == true)
                {
                    invokeReaderForm(_uiApp, fBIF.ModelData, ConfigManagerCutOpening.GetDefaultConfigStatic(), fBIF.HtmlFilePath, _libraryLocation);
                }
            }
            finally
            {
                fBIF = null;
            }
        }
    }
}
