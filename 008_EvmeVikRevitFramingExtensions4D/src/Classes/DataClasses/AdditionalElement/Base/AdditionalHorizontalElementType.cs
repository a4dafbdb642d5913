namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Base
{
    /// <summary>
    /// How a horizontal additional element came into a frame: built by the frame, or an
    /// existing element added to it.
    /// </summary>
    public enum AdditionalHorizontalElementType
    {
        CreatedByFrame,
        AddedAsExternalElement,
    }
}
