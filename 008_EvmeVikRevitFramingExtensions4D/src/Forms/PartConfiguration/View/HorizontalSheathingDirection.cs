namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// The side from which horizontal sheets are placed when a single part is split.
    /// </summary>
    public enum HorizontalSheathingDirection
    {
        LeftToRight,
        RightToLeft
    }
}
