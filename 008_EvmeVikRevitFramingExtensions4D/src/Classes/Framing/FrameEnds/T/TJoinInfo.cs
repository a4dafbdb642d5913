using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T
{
    /// <summary>
    /// A T join on a frame: where another wall meets this one, with the studs framed for it and
    /// the join's settings.
    /// </summary>
    public class TJoinInfo
    {
        public List<string> StudUniqueIds { get; set; } = new List<string>();

        public RotatableConnectionBase ConnectionConfig { get; set; } = new RotatableConnectionBase();

        public TJoinType JoinType { get; set; }
    }
}
