using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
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

        /// <summary>
        /// The vertical segment on the centre line of the connector wall, with the join's
        /// members on it.
        /// </summary>
        public VerticalFrameSegment CenterSegment { get; set; }

        public string ConnectorWallUniqueId { get; set; }

        /// <summary>
        /// The wall that meets this one at the join; null when it is gone.
        /// </summary>
        public Wall GetConnectorWall(Document doc)
        {
            return string.IsNullOrEmpty(ConnectorWallUniqueId) ? null : doc.GetElement(ConnectorWallUniqueId) as Wall;
        }
    }
}
