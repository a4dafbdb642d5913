namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects
{
    /// <summary>
    /// The side of a member a face-based object is measured from: the member's own left or
    /// right, or the left or right of its frame.
    /// </summary>
    public enum OffsetFromType
    {
        FromLeft,
        FromRight,
        FromFrameLeft,
        FromFrameRight,
    }
}
