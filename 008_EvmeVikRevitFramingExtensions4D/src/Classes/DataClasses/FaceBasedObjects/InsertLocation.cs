namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects
{
    /// <summary>
    /// The vertical face of a horizontal member (plate) an object goes on: the one facing the
    /// exterior of the frame (along its normal) or the interior.
    /// </summary>
    public enum InsertLocation
    {
        Exterior,
        Interior,
    }
}
