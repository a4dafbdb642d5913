using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Builds collector filters.
    /// </summary>
    public static class FilteredElementCollectorUtils
    {
        /// <summary>
        /// A filter passing the elements of every model category the document knows.
        /// </summary>
        public static ElementMulticategoryFilter ModelCategoriesMultiFilter(Document document)
        {
            return new ElementMulticategoryFilter(CategoryUtils.GetAllModelCategoriesApi(document).ToList());
        }
    }
}
