using System.IO;
using System.Windows.Forms;

namespace EvmeVik.Utilities.HtmlUtils
{
    public static class HtmlReadUtils
    {
        /// <summary>
        /// Loads the HTML file into a WebBrowser and returns its parsed document once loading has
        /// completed.
        /// </summary>
        public static HtmlDocument GetHtmlDocument(string fullFilePath)
        {
            WebBrowser browser = new WebBrowser();
            browser.ScriptErrorsSuppressed = true;
            browser.DocumentText = File.ReadAllText(fullFilePath);
            while (browser.ReadyState != WebBrowserReadyState.Complete)
            {
                Application.DoEvents();
            }
            return browser.Document;
        }
    }
}
