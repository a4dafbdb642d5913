namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.PerspectiveViews
{
    /// <summary>
    /// Changes to perspective views. The makeshift views controller imports it statically and uses none of its members.
    /// </summary>
    public static class PerspectiveViewManipulation
    {
    }
}
