// Stand-in for the Revit API: a reference to an element (or one face of its box), possibly through a link.
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element) : this(element.Id, element.UniqueId, -1, ElementId.InvalidElementId) { }

        internal Reference(ElementId elementId, string uniqueId, int faceIndex, ElementId linkedElementId)
        {
            ElementId = elementId;
            UniqueId = uniqueId;
            FaceIndex = faceIndex;
            LinkedElementId = linkedElementId;
        }

        private string UniqueId { get; }

        /// <summary>The face of the element's box, or -1 for the element itself.</summary>
        internal int FaceIndex { get; }

        public ElementId ElementId { get; }

        /// <summary>The point picked on the element; picks here give none.</summary>
        public XYZ GlobalPoint { get; internal set; }

        /// <summary>The element in the linked model when this reference goes through a link instance.</summary>
        public ElementId LinkedElementId { get; }

        public Reference CreateLinkReference(RevitLinkInstance linkInstance) =>
            new Reference(linkInstance.Id, linkInstance.UniqueId, FaceIndex, ElementId);

        public Reference CreateReferenceInLink() =>
            new Reference(LinkedElementId, null, FaceIndex, ElementId.InvalidElementId);

        /// <summary>"uniqueId|face|linkedId".</summary>
        public string ConvertToStableRepresentation(Document document) =>
            (document.GetElement(ElementId)?.UniqueId ?? UniqueId) + "|" + FaceIndex + "|" + LinkedElementId.IntegerValue;

        public static Reference ParseFromStableRepresentation(Document document, string representation)
        {
            string[] parts = representation.Split('|');
            Element element = document.GetElement(parts[0]);
            if (element == null || parts.Length != 3) return null;
            return new Reference(element.Id, element.UniqueId, int.Parse(parts[1]), new ElementId(int.Parse(parts[2])));
        }
    }
}
