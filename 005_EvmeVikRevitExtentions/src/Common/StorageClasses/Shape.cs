namespace EvmeVik.Revit.Extentions.Common.StorageClasses
{
    /// <summary>
    /// The section of an element to insert.
    /// </summary>
    public enum Shape
    {
        Rectangular,
        Round,
        Circle,
        Oval
    }
}
