using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T
{
    /// <summary>
    /// The T joins of one frame.
    /// </summary>
    public class TJoinsManager
    {
        public List<TJoinInfo> TJoins { get; set; } = new List<TJoinInfo>();
    }
}
