using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
{
    public static class DefaultSettingsUtilities
    {
        /// <summary>
        /// The types a framing configuration chooses from, read from the document: the member
        /// types (the tool's category) when beams is true, else the detail types (generic models).
        /// </summary>
        public static BeamTypesCahce InitMaterialClassTypes(Document doc, bool sortByName, bool beams)
        {
            var category = beams ? GLOBAL_STATE.GetBuiltinCategoryOfTool() : BuiltInCategory.OST_GenericModel;
            var types = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => x.Category != null && x.Category.Id.IntegerValue == (int)category);
            if (sortByName)
                types = types.OrderBy(x => x.Name);
            return new BeamTypesCahce { Types = types.ToList() };
        }
    }
}
