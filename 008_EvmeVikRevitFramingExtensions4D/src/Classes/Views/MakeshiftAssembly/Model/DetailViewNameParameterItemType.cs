namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model
{
    /// <summary>
    /// The parts a workshop view name can be made of: the mark of the element the view shows, the
    /// mark or type name of its assembly, and the name the view configuration gives.
    /// </summary>
    public enum DetailViewNameParameterItemType
    {
        ElementMark,
        AssemblyMark,
        AssemblyName,
        ViewName,
    }
}
