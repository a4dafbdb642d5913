namespace EvmeVik.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection
{
    /// <summary>
    /// The kinds of beams of a roof frame.
    /// </summary>
    public enum RoofBeamType
    {
        RAFTER,
        GIRDER,
        SLEEPER,
    }
}
