// Stand-in for the Revit API: a tag of an element in a view.
namespace Autodesk.Revit.DB
{
    public class IndependentTag : Element
    {
        public ElementId TaggedLocalElementId { get; internal set; } = ElementId.InvalidElementId;
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }

        /// <summary>A tag of the referenced element, of the tag type, drawn in the view at the point.</summary>
        public static IndependentTag Create(Document document, ElementId tagTypeId, ElementId ownerViewId, Reference referenceToTag,
            bool addLeader, TagOrientation tagOrientation, XYZ point) =>
            document.AddElement(new IndependentTag
            {
                TypeId = tagTypeId,
                Category = (document.GetElement(tagTypeId) as ElementType)?.Category,
                TaggedLocalElementId = referenceToTag.ElementId,
                HasLeader = addLeader,
                TagOrientation = tagOrientation,
                Location = new LocationPoint(point),
                OwnerId = ownerViewId,
            });
    }
}
