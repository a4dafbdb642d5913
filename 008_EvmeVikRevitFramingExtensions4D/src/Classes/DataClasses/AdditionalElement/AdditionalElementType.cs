namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    /// <summary>
    /// How an additional element runs between its start and end members: along the wall, up the
    /// wall, or across from one to the other.
    /// </summary>
    public enum AdditionalElementType
    {
        Horizontal,
        Vertical,
        Diagonal,
    }
}
