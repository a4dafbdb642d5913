namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// What names an element in the CNC export: nothing, its CNC mark, its sort mark, or its material name.
    /// </summary>
    public enum ElementIdNameType
    {
        None,
        CNCMark,
        FMSortMark,
        MaterialName,
    }
}
