using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Localized texts of the framing tools, looked up by key in the product's resources.
    /// </summary>
    public static class FramingLocalizationUtils
    {
        /// <summary>
        /// The text of the key, or the key itself when no resource holds it.
        /// </summary>
        public static string GetString(string key)
        {
            return Localization.GetString(key);
        }

        /// <summary>
        /// The text of the key, or defaultValue when no resource holds it.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            return Localization.GetString(key, defaultValue);
        }

        /// <summary>
        /// The text of the key for the tool version: the 4D framing tool takes the key's "4D"
        /// variant when a resource holds one.
        /// </summary>
        public static string GetString(string key, bool is4DFraming)
        {
            return is4DFraming ? Localization.GetString(key + "4D", Localization.GetString(key)) : Localization.GetString(key);
        }
    }
}
