using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils.ToolsSettings;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// The settings common to the whole frame, whatever its joins and openings.
    /// </summary>
    public class CommonWallFrameInfo
    {
        public FramingToolsSettings ToolsSettings { get; set; } = new FramingToolsSettings();

        /// <summary>
        /// The frame's directions (its host's: normal, left to right, bottom to top).
        /// </summary>
        [XmlIgnore]
        public FrameVectors FrameV { get; set; }

        /// <summary>
        /// Along the frame from its start (left end) to its end, and back.
        /// </summary>
        public XYZPoint StartToEndDirection { get; set; } = new XYZPoint(XYZ.BasisX);

        public XYZPoint EndToStartDirection { get; set; } = new XYZPoint(XYZ.BasisX.Negate());

        /// <summary>
        /// The slope of the frame's host (0 for a wall), in radians.
        /// </summary>
        [XmlIgnore]
        public double FrameHostSlope { get; set; }
    }
}
