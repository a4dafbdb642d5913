namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>
    /// The face of a layout that marks are printed on or projected to.
    /// </summary>
    public enum LayoutMarkingSideEnum
    {
        Outer,
        Inner,
    }
}
