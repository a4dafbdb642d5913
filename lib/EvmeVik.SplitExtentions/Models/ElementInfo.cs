using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.SplitExtentions.Models
{
    /// <summary>
    /// A part read for splitting: the host object it was made from, the direction its profile
    /// runs in (left to right along the host) and the inserts standing in the host.
    /// </summary>
    public class ElementInfo
    {
        public Element Element { get; set; }

        public HostObject Host { get; set; }

        public XYZ ProfileCurveDirection { get; set; }

        public List<Element> Inserts { get; set; } = new List<Element>();
    }
}
