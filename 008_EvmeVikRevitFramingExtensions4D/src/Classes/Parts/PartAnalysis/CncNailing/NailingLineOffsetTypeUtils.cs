using System.Text.RegularExpressions;
using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    public static class NailingLineOffsetTypeUtils
    {
        /// <summary>
        /// The caption of a setting: its localized text, by default the name in words without the
        /// number suffix (FromSideEdge_Nr1 gives "From Side Edge").
        /// </summary>
        public static string GetCaption(NailingLineOffsetType type)
        {
            var name = type.ToString();
            var words = Regex.Replace(Regex.Replace(name, "_Nr.*$", ""), "(?<=[a-z])(?=[A-Z])", " ");
            return Localization.GetString("enumNailingLineOffsetType" + name, words);
        }

        /// <summary>
        /// The number the settings picture shows for the setting (FromSelfEnd_Nr4 gives "4"), empty
        /// for settings without one.
        /// </summary>
        public static string GetPossition(NailingLineOffsetType type)
        {
            var match = Regex.Match(type.ToString(), "_Nr(\\d+)");
            return match.Success ? match.Groups[1].Value : string.Empty;
        }
    }
}
