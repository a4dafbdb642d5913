namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// The sides of the main element that common dimensioning can show.
    /// </summary>
    public enum MainElementSide
    {
        Front,
        Side,
        Back
    }
}
