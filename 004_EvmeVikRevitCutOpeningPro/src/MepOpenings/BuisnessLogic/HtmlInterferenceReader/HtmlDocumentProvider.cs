/*
 * Adapts a file path into an HTML document through the generic value-provider interface by
 * delegating the parsing to a shared HTML reading utility.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Utilities.HtmlUtils;
using System.Windows.Forms;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HtmlInterferenceReader
{
    public class HtmlDocumentProvider : IValueProvider<string, HtmlDocument>
    {
        public HtmlDocument Provide(string fullFilePath) => HtmlReadUtils.GetHtmlDocument(fullFilePath);

    }
}
