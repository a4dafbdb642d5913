using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The shared parameters workshop views and sheets carry for smart tags, from the library's
    /// SmartTagsSharedParameters.txt (the full library path start-up stores).
    /// </summary>
    public static class SmartTagsSharedParameters
    {
        public static void Create(Document doc)
        {
            SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc,
                ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.LibraryPathFull", ""), "SmartTagsSharedParameters.txt",
                new List<Category> { Category.GetCategory(doc, BuiltInCategory.OST_Views), Category.GetCategory(doc, BuiltInCategory.OST_Sheets) });
        }
    }
}
