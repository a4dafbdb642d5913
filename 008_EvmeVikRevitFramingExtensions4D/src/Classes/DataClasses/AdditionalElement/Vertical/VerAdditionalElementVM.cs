/*
 * Carries the settings page data of a vertical additional element (a tag, display and group names,
 * and a stud type) as plain settable properties with no change notification, offered through
 * IRuleParameterExtendedProvider.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Vertical
{
    /// <summary>
    /// Settings page of a vertical additional element.
    /// </summary>
    public class VerAdditionalElementVM : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }
    }
}
