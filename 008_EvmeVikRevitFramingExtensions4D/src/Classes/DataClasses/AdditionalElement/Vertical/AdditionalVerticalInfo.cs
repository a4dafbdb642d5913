namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Vertical
{
    /// <summary>
    /// A vertical additional element (an extra stud) of a frame, as the configuration window
    /// edits it.
    /// </summary>
    public class AdditionalVerticalInfo
    {
    }
}
