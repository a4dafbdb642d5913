namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects
{
    /// <summary>
    /// Where along a member the offsets of face-based objects are measured from: an end of its
    /// location line, an end of the face they go on, the end nearer the picked point, or both
    /// ends.
    /// </summary>
    public enum OriginPointType
    {
        StartPoint,
        EndPoint,
        StartPointOnFace,
        EndPointOnFace,
        StartEndPointCloserToPickedPoint,
        StartAndEndPoint,
    }
}
