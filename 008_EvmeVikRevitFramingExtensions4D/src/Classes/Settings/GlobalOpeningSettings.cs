using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using Config = EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Settings
{
    /// <summary>
    /// Represents the global opening settings for framing.
    /// </summary>
    public static class GlobalOpeningSettings
    {
        /// <summary>
        /// Gets the default opening herding name for a bearing window frame.
        /// </summary>
        public static string BearingWindowFrame = "Window Bearing Framing";

        /// <summary>
        /// Gets the default opening herding name for a bearing door frame.
        /// </summary>
        public static string BearingDoorFrame = "Door Bearing Framing";

        /// <summary>
        /// Gets the default opening herding name for a bearing opening frame.
        /// </summary>
        public static string BearingOpeningFrame = "Opening Bearing Framing";

        /// <summary>
        /// Gets the default opening herding name for a non-bearing window frame.
        /// </summary>
        public static string NonBearingWindowFrame = "Window Non-bearing Framing";

        /// <summary>
        /// Gets the default opening herding name for a non-bearing door frame.
        /// </summary>
        public static string NonBearingDoorFrame = "Door Non-bearing Framing";

        /// <summary>
        /// Gets the default opening herding name for a non-bearing opening frame.
        /// </summary>
        public static string NonBearingOpeningFrame = "Opening Non-bearing Framing";

        /// <summary>
        /// Opening categories that can be used to create an opening inside of the wall. 
        /// For example the "Windows.rfa" parameters such as Rough Frame Width / Rough Frame Height.
        /// </summary>
        public static List<BuiltInCategory> FramingOpeningCategories
        {
            get
            {
                // A new list is built on every read, so changes callers make to it are never seen
                // by other callers.
                return [ 
                        BuiltInCategory.OST_Doors,
                        BuiltInCategory.OST_Windows,
                        BuiltInCategory.OST_GenericModel,
                        BuiltInCategory.OST_SWallRectOpening,
                        BuiltInCategory.OST_RoofOpening,
                        BuiltInCategory.OST_ShaftOpening,
                        BuiltInCategory.OST_FloorOpening,
                        BuiltInCategory.OST_Walls,
                        BuiltInCategory.OST_ElectricalEquipment,
                        BuiltInCategory.OST_SpecialityEquipment,
                        BuiltInCategory.OST_MechanicalEquipment,
                    ];
            }
        }

        /// <summary>
        /// Determines if the given element is a valid Opening Category.
        /// </summary>
        /// <param name="el">The element to check.</param>
        /// <returns>True if the element belongs to a valid Opening Category; otherwise, false.</returns>
        public static bool IsValidOpeningCategory(Element el)
        {
            // Any exception, including a failing curtain-wall check, is treated as "not an
            // opening".
            try
            {
                if (el?.Category != null)
                {
                    BuiltInCategory bic = (BuiltInCategory)el.Category.Id.IntegerValue;

                    //Walls count as openings only when they are curtain walls
                    if (bic == BuiltInCategory.OST_Walls)
                    {
                         // Walls are listed in FramingOpeningCategories but pass here only when
                         // they are curtain walls. A wall that is not a HostObject is passed on as
                         // null.
                         return HostObjectUtilities.IsCurtainWall(el as HostObject);
                    }
                    else
                    {
                        // Categories that are not built-in have ids outside the list, so they
                        // return false.
                        return FramingOpeningCategories.Any(x => x == bic);
                    }
                }
            }
            catch
            {
                // Intentionally left empty
            }

            return false;
        }

        /// <summary>
        /// Determines if the given built-in category is a non-door and non-window opening.
        /// </summary>
        /// <param name="bic">The built-in category to check.</param>
        /// <returns>True if the built-in category is a non-door and non-window opening, otherwise false.</returns>
        public static bool IsNonDoorWindowOpening(BuiltInCategory bic)
        {
            // This checks the category alone, so plain walls count as non-door openings here even
            // though IsValidOpeningCategory rejects them.
            return bic != BuiltInCategory.OST_Doors && bic != BuiltInCategory.OST_Windows && FramingOpeningCategories.Any(x => x == bic);
        }

        /// <summary>
        /// This is true only for family instances of the four insert categories whose width and
        /// height are both nonzero. If the element is not a FamilyInstance it goes in as null, and
        /// a failure there counts as false.
        /// </summary>
        public static bool IsGenericModelInsertWithHeightAndWidth(Element el)
        {
            try
            {
                if (el.Category != null)
                {
                    // A null element throws on the Category access and is caught, so it gives
                    // false.
                    if (CategoryUtils.IsElementOfCategory(el, BuiltInCategory.OST_GenericModel) ||
                        CategoryUtils.IsElementOfCategory(el, BuiltInCategory.OST_ElectricalEquipment) ||
                        CategoryUtils.IsElementOfCategory(el, BuiltInCategory.OST_SpecialityEquipment) ||
                        CategoryUtils.IsElementOfCategory(el, BuiltInCategory.OST_MechanicalEquipment))
                    {
                        double width = 0, height = 0;
                        OpeningUtilities.GetWidthAndHeight(el as FamilyInstance, ref width, ref height);
                        // The comparison is tolerance-based, so a size that differs from zero only
                        // by rounding still counts as missing.
                        return !DoubleUtilities.IsDoublesEqual(width, 0) && !DoubleUtilities.IsDoublesEqual(height, 0);
                    }
                }
            }
            catch
            {
                // Intentionally left empty
            }

            return false;
        }

        public static string GetDefaultOpeningConfiguration(FrameConfigurationData confData, string Preffix)
        {
            // The first value of ConfigurationType, the enum default, selects the bearing names.
            // Every other value gives the non-bearing ones.
            if (confData.BearingTypeOf == default(Config.ConfigurationType))
            {
                // OpeningType values other than Window and Door fall through to the generic
                // opening name. For example, the prefix "A " with a door gives "A Door Bearing
                // Framing".
                if (confData.OpeningType == WallOpeningType.Window)
                    return Preffix + BearingWindowFrame;
                else if (confData.OpeningType == WallOpeningType.Door)
                    return Preffix + BearingDoorFrame;
                else
                    return Preffix + BearingOpeningFrame;
            }
            else
            {
                if (confData.OpeningType == WallOpeningType.Window)
                    return Preffix + NonBearingWindowFrame;
                else if (confData.OpeningType == WallOpeningType.Door)
                    return Preffix + NonBearingDoorFrame;
                else
                    return Preffix + NonBearingOpeningFrame;
            }
        }
    }
}
