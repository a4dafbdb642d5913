using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class IViewConfigItemExtensions
    {
        /// <summary>
        /// The sheet a sheet item copies (its "view template" is a sheet of the document); null
        /// when it names none.
        /// </summary>
        public static ViewSheet GetSheetTemplate(this IViewConfigItem item, Document doc)
        {
            return item?.ViewTemplate?.GetViewTemplate(doc) as ViewSheet;
        }
    }
}
