using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// One end of a frame (left or right) with the studs framed there and the join's settings.
    /// </summary>
    public class EndFrameSegment
    {
        public List<string> StudUniqueIds { get; set; } = new List<string>();

        public RotatableConnectionBase ConnectionConfig { get; set; } = new RotatableConnectionBase();
    }
}
