namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The scale of assembly views. The makeshift views controller names it by an alias and uses none of its members.
    /// </summary>
    public static class AssemblyViewScale
    {
    }
}
