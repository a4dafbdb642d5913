namespace EvmeVik.Revit.FramingExtensions4D.Classes.Library
{
    /// <summary>
    /// One entry of a company catalog list.
    /// </summary>
    public class MultiSelectItemWithBrowseCommandModel
    {
    }
}
