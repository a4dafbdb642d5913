using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// The categories of elements smart details are configured for.
    /// </summary>
    public static class SmartDetailSupportedCategories
    {
        private static readonly BuiltInCategory[] Supported =
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs, BuiltInCategory.OST_StructuralFraming,
            BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_CurtainWallPanels
        };

        /// <summary>
        /// The supported category a configuration names, by its name without "OST_" (e.g.
        /// "Walls", "StructuralFraming") or its full name; INVALID for any other name.
        /// </summary>
        public static BuiltInCategory GetBuiltInCategoryFromName(string name)
        {
            return Supported.Where(x => string.Equals(x.ToString(), name, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(x.ToString().Substring(4), name, StringComparison.OrdinalIgnoreCase))
                .DefaultIfEmpty(BuiltInCategory.INVALID).First();
        }
    }
}
