using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// Reading a page's settings back by parameter name, keeping the stored value when the
    /// parameter is missing or its value does not read.
    /// </summary>
    public static class RuleParameterExtendedCollectionExtensions
    {
        public static bool UpdateBoolean(this IEnumerable<RuleParameterExtended> parameters, string name, bool currentValue)
        {
            var parameter = parameters.FirstOrDefault(x => x.Name == name);
            return parameter != null && bool.TryParse(parameter.GetValueString(), out bool value) ? value : currentValue;
        }

        public static T UpdateEnum<T>(this IEnumerable<RuleParameterExtended> parameters, string name, T currentValue) where T : struct
        {
            var parameter = parameters.FirstOrDefault(x => x.Name == name);
            return parameter != null && Enum.TryParse(parameter.GetValueString(), out T value) ? value : currentValue;
        }
    }
}
