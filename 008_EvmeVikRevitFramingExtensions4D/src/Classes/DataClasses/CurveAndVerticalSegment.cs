namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A frame curve together with the vertical frame segment it crosses.
    /// </summary>
    public class CurveAndVerticalSegment
    {
    }
}
