using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles
{
    /// <summary>
    /// The members a frame built for one segment (e.g. around a vertical hole).
    /// </summary>
    public class FrameSegment
    {
        [XmlIgnore]
        public List<ElementId> BeamIds { get; set; } = new List<ElementId>();

        /// <summary>
        /// BeamIds as stored (an element id has no form XML can write).
        /// </summary>
        [XmlArray("BeamIds")]
        public int[] BeamIdValues
        {
            get => BeamIds.Select(x => x.IntegerValue).ToArray();
            set => BeamIds = value.Select(x => new ElementId(x)).ToList();
        }

        /// <summary>
        /// The line the segment's members are framed along, with their slots; null before the
        /// segment is first framed.
        /// </summary>
        public ProfileCurve ProfileCurve { get; set; }

        /// <summary>
        /// The segment's members still in the document.
        /// </summary>
        public List<FamilyInstance> GetAllBeams(Document doc)
        {
            return BeamIds.Select(doc.GetElement).OfType<FamilyInstance>().ToList();
        }
    }
}
