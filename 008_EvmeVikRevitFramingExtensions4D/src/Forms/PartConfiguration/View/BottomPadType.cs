namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// How the CNC export writes the pads under the bottom plate: as pads, or as part of the plate.
    /// </summary>
    public enum BottomPadType
    {
        Pad,
        Plate
    }
}
