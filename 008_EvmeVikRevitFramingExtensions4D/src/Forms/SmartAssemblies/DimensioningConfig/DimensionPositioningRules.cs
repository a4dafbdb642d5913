namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Where dimension lines are placed around the main element: the standard sides, top and left
    /// only, or without a positioning rule.
    /// </summary>
    public enum DimensionPositioningRules
    {
        Standard,
        TopLeft,
        NoRule
    }
}
