using System.Xml.Serialization;
using Autodesk.Revit.DB;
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
        /// The frame's vertical direction (the direction of its studs).
        /// </summary>
        [XmlIgnore]
        public XYZ FrameV { get; set; } = XYZ.BasisZ;
    }
}
