using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// What smart tagging offers from the document of the running command.
    /// </summary>
    public static class TaggingRepository
    {
        /// <summary>
        /// The tag types of the category (by its id) in the command's document, by name; a tag
        /// type is known by its unique id.
        /// </summary>
        public static List<GuidAndName> GetTagTypes(int category)
        {
            var doc = GLOBAL_SETTINGS.DocumentStatic;
            if (doc == null)
            {
                return new List<GuidAndName>();
            }
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => x.Category != null && x.Category.Id.IntegerValue == category)
                .Select(x => new GuidAndName(x.UniqueId, x.FamilyName + ": " + x.Name))
                .OrderBy(x => x.Name).ToList();
        }
    }
}
