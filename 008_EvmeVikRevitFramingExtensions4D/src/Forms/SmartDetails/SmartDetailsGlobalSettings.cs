using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails
{
    /// <summary>
    /// The categories a smart detail connection rule searches, and which of them hold family
    /// instances (whose types a family browser offers) rather than system families.
    /// </summary>
    public static class SmartDetailsGlobalSettings
    {
        private static readonly BuiltInCategory[] FamilyInstanceCategories =
        {
            BuiltInCategory.OST_StructuralFraming,
            BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_GenericModel
        };

        public static IEnumerable<BuiltInCategory> GetSmartDetailsConnectionCategories()
        {
            return FamilyInstanceCategories.Concat(new[] { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors });
        }

        public static bool IsFamilyInstanceCategorie(ElementId categoryId)
        {
            return categoryId != null && FamilyInstanceCategories.Any(c => new ElementId(c) == categoryId);
        }
    }
}
