using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.Commands
{
    /// <summary>
    /// The address of the cut opening help: the component's "HelpURL" parameter in the product
    /// information; empty when the product defines none.
    /// </summary>
    public static class EHelpWeb
    {
        public static string GetHelpURL()
        {
            return CurrentPackage.Component?.Parameters?.FirstOrDefault(x => x.Key == "HelpURL")?.Value ?? string.Empty;
        }
    }
}
