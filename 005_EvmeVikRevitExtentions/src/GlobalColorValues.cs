/*
 * Fixed colours shared by the element grids as static readonly fields. Color is a struct, so every
 * read hands the caller its own copy, and no caller can change the shared values.
 */
using System.Drawing;

namespace EvmeVik.Revit.Extentions
{
    /// <summary>
    /// The colours of the element grids: what a cell holds, and the state of an element row.
    /// </summary>
    public static class GlobalColorValues
    {
        public static readonly Color Color_instanceParameter = Color.White;
        /// <summary>
        /// FromArgb with three arguments gives a fully opaque colour; this holds for every field
        /// here, the White ones included.
        /// </summary>
        public static readonly Color Color_typeParameter = Color.FromArgb(255, 250, 205);
        public static readonly Color Color_sharedParameter = Color.FromArgb(226, 239, 218);
        public static readonly Color Color_readOnlyValue = Color.FromArgb(235, 235, 235);
        public static readonly Color Color_noParameter = Color.FromArgb(200, 200, 200);
        public static readonly Color Color_NotSchedulableField = Color.FromArgb(255, 228, 225);
        public static readonly Color NotFilterableSchedulaleFieldColor = Color.FromArgb(230, 230, 250);
        public static readonly Color GroupingParameter = Color.FromArgb(221, 235, 247);
        /// <summary>
        /// Same value as Color_instanceParameter, so a result cell looks like an instance-parameter
        /// cell.
        /// </summary>
        public static readonly Color ResultColor = Color.White;
        public static readonly Color VirtualRowColor = Color.FromArgb(198, 239, 206);
        public static readonly Color Red = Color.FromArgb(255, 199, 206);
        public static readonly Color Changed = Color.FromArgb(255, 235, 156);
        public static readonly Color SoftBlue = Color.FromArgb(189, 215, 238);
    }
}
