using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects
{
    /// <summary>
    /// Settings of the vertical holes drilled through a frame's members, for the members of one
    /// role.
    /// </summary>
    public class VerticalHolesInfo
    {
        public StudType StudsType { get; set; }

        /// <summary>
        /// Whether the settings of details on horizontal members are shown.
        /// </summary>
        public bool ShowDetailsOnHorizontalTab { get; set; }

        /// <summary>
        /// Whether the settings of details on studs are shown.
        /// </summary>
        public bool ShowDetailsOnStudTab { get; set; }

        public void InitAdditionalTabs(bool isDetailsOnHorizontal, bool isDetailsOnStud)
        {
            ShowDetailsOnHorizontalTab = isDetailsOnHorizontal;
            ShowDetailsOnStudTab = isDetailsOnStud;
        }
    }
}
