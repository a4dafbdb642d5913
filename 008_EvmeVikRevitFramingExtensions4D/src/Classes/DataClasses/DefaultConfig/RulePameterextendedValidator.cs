using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public static class RulePameterextendedValidator
    {
        /// <summary>
        /// The length typed into the parameter, in internal units; 0 with the message to show when
        /// it is not a number.
        /// </summary>
        public static double ValidateDouble(RuleParameterExtended parameter, Document doc, out string message)
        {
            message = Validator.ValidateDouble(doc, parameter);
            return message == null ? parameter.GetLenghtValueDoubleFromDoubleOfFractional(doc, 0.0) : 0.0;
        }
    }
}
