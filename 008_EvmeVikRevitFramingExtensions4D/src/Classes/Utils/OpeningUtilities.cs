using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Sizes of the inserts frames are built around.
    /// </summary>
    public static class OpeningUtilities
    {
        /// <summary>
        /// The nominal width and height of the insert, from the instance or else its type; a size
        /// it does not carry leaves width or height as they were.
        /// </summary>
        public static void GetWidthAndHeight(FamilyInstance insert, ref double width, ref double height)
        {
            StructuralOpeningUtils.GetDimensions(insert, ref width, ref height, insert?.Document, false);
        }
    }
}
