using System;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// A smart details configuration: the category (by name) of the elements its rules detail.
    /// </summary>
    public class SmartDetailsConfiguration
    {
        public string ElementCategory { get; set; } = "";

        /// <summary>
        /// Keeps the rule's connection direction when it is one of the selectable values, else
        /// sets the first of them.
        /// </summary>
        public static void SetDefaultConnectionDirectionValue(SDRule rule, Array selectableValues)
        {
            var values = selectableValues.Cast<object>().ToList();
            if (values.Count > 0 && !values.Contains(rule.ConnTypeSettings.ConnectionDirection))
                rule.ConnTypeSettings.ConnectionDirection = (WorkShop.ConnectionDirection)values[0];
        }
    }
}
