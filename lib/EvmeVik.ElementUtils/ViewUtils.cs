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
    

        public static string GetViewName(this View view)
        {
            return view.Name;
        }

        /// <summary>
        /// Names the view; throws when another view of the document has that name already.
        /// </summary>
        public static void SetViewName(this View view, string name)
        {
            if (new FilteredElementCollector(view.Document).OfClass(typeof(View)).Any(v => v.Id != view.Id && v.Name == name))
                throw new System.ArgumentException("A view named \"" + name + "\" exists already.", nameof(name));
            view.Name = name;
        }

        /// <summary>
        /// The marker element that stands for a section or detail view in other views (a viewer
        /// of the same name); null when there is none.
        /// </summary>
        public static Element GetViewer(this View view)
        {
            return new FilteredElementCollector(view.Document).OfCategory(BuiltInCategory.OST_Viewers)
                .FirstOrDefault(e => e.Name == view.Name);
        }
}
}
