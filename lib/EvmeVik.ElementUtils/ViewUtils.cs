using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Finds views in a document.
    /// </summary>
    public static class ViewUtils
    {
        public static List<View> GetViewTemplatesInDocument(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>().Where(v => v.IsTemplate).ToList();
        }
    }
}
