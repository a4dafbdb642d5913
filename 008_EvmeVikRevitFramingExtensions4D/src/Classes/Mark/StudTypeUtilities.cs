using System.Text.RegularExpressions;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// Captions of member roles.
    /// </summary>
    public static class StudTypeUtilities
    {
        /// <summary>
        /// The localized caption of the role in frames of the configuration type and material,
        /// for the tab (e.g. "SlopedPlate") when one is given. Without a translation: the role's
        /// words, with the tab's words in brackets, e.g. "Top Stud (Sloped Plate)".
        /// </summary>
        public static string GetEnumName(StudType studType, ConfigurationType configurationType, StructuralMaterialType materialType, string tabTag = null)
        {
            var key = "enumStudType" + studType
                      + (configurationType == ConfigurationType.Wood ? "" : configurationType.ToString())
                      + (materialType == StructuralMaterialType.Steel ? "Steel" : "")
                      + tabTag;
            var caption = Words(studType.ToString());
            if (!string.IsNullOrEmpty(tabTag))
                caption += " (" + Words(tabTag) + ")";
            return FramingLocalizationUtils.GetString(key, caption);
        }

        private static string Words(string name)
        {
            return Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
}
