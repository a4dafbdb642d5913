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
    }
}
