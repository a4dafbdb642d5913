namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.PerspectiveViews
{
    /// <summary>
    /// Perspective views of makeshift assemblies. The makeshift views controller imports it statically and uses none of its members.
    /// </summary>
    public static class PerspectiveMakeshiftAssemblyCreator
    {
    }
}
