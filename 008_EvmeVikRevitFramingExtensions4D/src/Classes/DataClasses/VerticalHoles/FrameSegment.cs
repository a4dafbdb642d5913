using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles
{
    /// <summary>
    /// The members a frame built for one segment (e.g. around a vertical hole).
    /// </summary>
    public class FrameSegment
    {
        public List<ElementId> BeamIds { get; set; } = new List<ElementId>();

        /// <summary>
        /// The segment's members still in the document.
        /// </summary>
        public List<FamilyInstance> GetAllBeams(Document doc)
        {
            return BeamIds.Select(doc.GetElement).OfType<FamilyInstance>().ToList();
        }
    }
}
