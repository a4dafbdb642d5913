// Stand-in for the Revit API: a part made from a layer of a host element.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Part : Element
    {
        /// <summary>The parts this one was merged from (none for a part that is not merged).</summary>
        internal List<ElementId> MergedIds { get; set; } = new List<ElementId>();

        public PartMaker PartMaker => PartUtils.GetAssociatedPartMaker(Document, Id);

        /// <summary>The elements the part was made from (none unless the model names them).</summary>
        internal List<ElementId> SourceIds { get; set; } = new List<ElementId>();

        public ICollection<LinkElementId> GetSourceElementIds() => SourceIds.ConvertAll(id => new LinkElementId(id));
    }
}
