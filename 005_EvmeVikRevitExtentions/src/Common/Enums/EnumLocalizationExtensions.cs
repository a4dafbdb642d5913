using System;
using Ac.Mui;
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.Extentions.Common.Enums
{
    public static class EnumLocalizationExtensions
    {
        /// <summary>
        /// The caption of an enum value: the text of its LocalizationKey attribute (its default when
        /// the key has none), else what EnumHelper.GetDescription gives.
        /// </summary>
        public static string GetLocalizationKeyDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attributes = field == null ? new LocalizationKeyAttribute[0] : (LocalizationKeyAttribute[])field.GetCustomAttributes(typeof(LocalizationKeyAttribute), false);
            if (attributes.Length > 0)
                return attributes[0].GetLocalizedString(Localization.GetString);
            return EnumHelper.GetDescription(value);
        }
    }
}
