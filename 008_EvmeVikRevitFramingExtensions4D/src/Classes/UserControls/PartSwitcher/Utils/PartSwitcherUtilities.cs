namespace EvmeVik.Revit.FramingExtensions4D.Classes.UserControls.PartSwitcher.Utils
{
    /// <summary>
    /// Helpers of the part switcher control. The makeshift views controller imports it statically
    /// and uses none of its members.
    /// </summary>
    public static class PartSwitcherUtilities
    {
    }
}
