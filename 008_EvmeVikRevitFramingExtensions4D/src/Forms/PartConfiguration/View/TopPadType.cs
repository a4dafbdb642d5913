namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// How the CNC export writes the pads under the top plate: as pads, or as part of the plate.
    /// </summary>
    public enum TopPadType
    {
        Pad,
        Plate
    }
}
