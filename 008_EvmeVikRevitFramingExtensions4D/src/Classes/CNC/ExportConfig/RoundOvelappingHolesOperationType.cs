namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The CNC command round holes are cut with (MP: milling of the hole); None cuts none.
    /// </summary>
    public enum RoundOvelappingHolesOperationType
    {
        None,
        MP,
    }
}
