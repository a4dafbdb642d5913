// Stand-in for the Revit API: user-visible names of built-in parameters and groups, made from their ids.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        /// <summary>DOOR_WIDTH gives "Door Width".</summary>
        public static string GetLabelFor(BuiltInParameter parameterId) =>
            string.Join(" ", parameterId.ToString().Split('_').Select(w => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(w.ToLowerInvariant())));

        /// <summary>group:IdentityData gives "Identity Data".</summary>
        public static string GetLabelForGroup(ForgeTypeId groupTypeId) =>
            Regex.Replace(groupTypeId.TypeId.Substring(groupTypeId.TypeId.IndexOf(':') + 1), "(?<=[a-z])(?=[A-Z])", " ");
    }
}
