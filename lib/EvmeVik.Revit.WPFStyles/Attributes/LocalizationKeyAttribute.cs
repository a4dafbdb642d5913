using System;

namespace EvmeVik.Revit.WPFStyles.Attributes
{
    /// <summary>
    /// Names the localization key (and the text to use when the key has none) of an enum member
    /// or property, for display in the UI.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class LocalizationKeyAttribute : Attribute
    {
        public LocalizationKeyAttribute(string key, string defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key { get; private set; }

        public string DefaultValue { get; private set; }

        /// <summary>
        /// The text for this key, as the given lookup (key, default) returns it.
        /// </summary>
        public string GetLocalizedString(Func<string, string, string> getString)
        {
            return getString(Key, DefaultValue);
        }
    }
}
