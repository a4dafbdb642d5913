using Autodesk.Revit.DB;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.CutOpeningPro.StructuralOpenings.Models.Services
{
    /// <summary>
    /// The dynamic update of the Revit extensions (elements kept up to date as the model changes)
    /// is switched off for the document while a cut opening command changes it.
    /// </summary>
    public static class RevitExtensionsDynamicUpdate
    {
        public static string KeyFor(Document doc)
        {
            return "EvmeVik.Revit.Extentions.DynamicUpdate." + doc?.Title;
        }

        public static void TurnOffRevitExtensionsDynamicUpdate(Document doc)
        {
            ConfigAppDomain.SetValue(KeyFor(doc), "false");
        }
    }
}
