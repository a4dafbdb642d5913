using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Brings the model and the view up to date after changes.
    /// </summary>
    public static class DocumentRefreshUtils
    {
        public static void RegenerateDocument(this Document document)
        {
            document?.Regenerate();
        }

        public static void RegenerateDocument(UIApplication uiApp)
        {
            RegenerateDocument(uiApp?.ActiveUIDocument?.Document);
        }

        public static void RefreshActiveView(UIDocument uiDocument)
        {
            uiDocument?.RefreshActiveView();
        }
    }
}
