using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Writing the framing parameters of members.
    /// </summary>
    public static class FramingParameterUtils
    {
        /// <summary>
        /// Sets the text parameter of that name; false when the element has no such writable
        /// parameter.
        /// </summary>
        public static bool SetParameterValue(Element element, string parameterName, string value)
        {
            return element.SetParameterValue(parameterName, value ?? "");
        }

        /// <summary>
        /// The depth of the member's cut at its start or end ("Start Flange", "End Flange"); 0
        /// for a member without.
        /// </summary>
        public static double GetStartFlange(FamilyInstance beam)
        {
            return beam?.LookupParameter("Start Flange")?.AsDouble() ?? 0;
        }

        public static double GetEndFlange(FamilyInstance beam)
        {
            return beam?.LookupParameter("End Flange")?.AsDouble() ?? 0;
        }

        /// <summary>
        /// The member's start or end is cut along the slope of the frame ("Start Rotate By
        /// Slope", "End Rotate By Slope" set to 1).
        /// </summary>
        public static bool IsStartRotateBySlope(this FamilyInstance beam)
        {
            return beam.LookupParameter("Start Rotate By Slope")?.AsInteger() == 1;
        }

        public static bool IsEndRotateBySlope(this FamilyInstance beam)
        {
            return beam.LookupParameter("End Rotate By Slope")?.AsInteger() == 1;
        }
    }
}
