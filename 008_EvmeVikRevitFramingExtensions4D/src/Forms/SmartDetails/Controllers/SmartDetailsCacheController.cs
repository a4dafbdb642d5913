using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers
{
    /// <summary>
    /// Finds the family type a rule's settings name in the project (DetailSettings.doc): by its
    /// unique id first, then by its id; null when the project has neither.
    /// </summary>
    public static class SmartDetailsCacheController
    {
        public static Element CheckElementInDocument(DetailSettings settings)
        {
            return Find(settings.FamilySymboUID, settings.FamilySymbolID);
        }

        public static Element CheckElementInDocument(ConnTypeSettings settings)
        {
            return Find(settings.FamilySymboUID, settings.FamilySymbolID);
        }

        private static Element Find(string uniqueId, int id)
        {
            Document doc = DetailSettings.doc;
            if (doc == null)
                return null;

            Element element = string.IsNullOrEmpty(uniqueId) ? null : doc.GetElement(uniqueId);
            if (element == null && id != -1)
                element = doc.GetElement(new ElementId(id));
            return element;
        }
    }
}
