namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Bracing.Brace
{
    /// <summary>
    /// Where an added brace goes across the layer: as set (NONE) or to the internal side.
    /// </summary>
    public enum BraceAddPossiton
    {
        NONE,
        ToInternalSide,
    }
}
