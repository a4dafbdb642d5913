namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile
{
    /// <summary>
    /// A segment of a frame's top or bottom profile: the curve a plate is laid along, and the
    /// id of the segment.
    /// </summary>
    public class ProfileSegment
    {
        public string UID { get; set; }

        public ProfileCurve ProfileCurve { get; set; }
    }
}
