using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Common.Tools;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.Extentions.Common.StorageClasses
{
    /// <summary>
    /// What is known of an element read from its geometry (e.g. an IFC element) to insert
    /// elements for it: its section, size, axis points and section directions.
    /// </summary>
    public class InsertElementData
    {
        public Shape Shape { get; set; }

        /// <summary>
        /// Width, or the diameter of a round section.
        /// </summary>
        public double Dimention0 { get; set; }

        /// <summary>
        /// Height; the diameter again for a round section.
        /// </summary>
        public double Dimention1 { get; set; }

        public MepCurveWHVectors WHVectors { get; set; }

        public BuiltInCategory Category { get; set; }

        /// <summary>
        /// The start and end of the element's axis.
        /// </summary>
        public PointsPair LocationPoints { get; set; }

        /// <summary>
        /// The element the data was read from (a live object of the model, not stored).
        /// </summary>
        [XmlIgnore]
        public Element CreatedFrom { get; set; }
    }
}
