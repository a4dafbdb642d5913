/*
 * Turns an enum value into a display caption by reflection. It finds the field named like the
 * value and prefers a localized key, then a plain description, then the name itself.
 */
using System;
using System.ComponentModel;
using Ac.Mui;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.Extentions.Common.Enums
{
    public static class EnumHelper
    {
        /// <summary>
        /// The caption of an enum value: the translation of its LocalizedAttribute key, else its
        /// description, else the value's name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
                return string.Empty;
            var field = value.GetType().GetField(value.ToString());
            // A value with no single named member, such as a combination of flags or an undefined
            // number, has no field, so its ToString text is used.
            if (field == null)
                return value.ToString();
            // LocalizedAttribute derives from DescriptionAttribute, so it must be checked first;
            // the later lookup would also return it.
            var localized = (LocalizedAttribute[])field.GetCustomAttributes(typeof(LocalizedAttribute), false);
            if (localized.Length > 0)
                return Localization.GetString(localized[0].Key, localized[0].Description);
            var descriptions = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (descriptions.Length > 0 && !string.IsNullOrEmpty(descriptions[0].Description))
                return descriptions[0].Description;
            return value.ToString();
        }
    }
}
