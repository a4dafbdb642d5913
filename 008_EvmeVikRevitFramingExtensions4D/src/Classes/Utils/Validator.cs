using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.UnitUtilities;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Checks of values typed into rule parameters.
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Null when the parameter's text is a number, else the message to show.
        /// </summary>
        public static string ValidateDouble(Document doc, RuleParameterExtended parameter)
        {
            bool converted = false;
            MyUnit.ConvertLengthToApiFromVisibleStringValue(parameter?.ValueString, doc, ref converted);
            return converted ? null : FramingLocalizationUtils.GetString("msgValueIsNotANumber", "Enter a number.");
        }
    }
}
