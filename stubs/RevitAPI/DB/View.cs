// Stand-in for the Revit API: a view, its directions, crop box and hidden elements.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        internal readonly HashSet<ElementId> HiddenIds = new HashSet<ElementId>();

        /// <summary>Marked active in the model file it was read from.</summary>
        internal bool IsActiveInFile { get; set; }

        public ViewType ViewType { get; internal set; } = ViewType.FloorPlan;
        public bool IsTemplate { get; internal set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The assembly an assembly view belongs to; invalid for other views.</summary>
        public ElementId AssociatedAssemblyInstanceId => Document?.GetElement(OwnerId) is AssemblyInstance ? OwnerId : ElementId.InvalidElementId;

        /// <summary>Right, up and towards the viewer; a plan looks down by default.</summary>
        public XYZ RightDirection { get; internal set; } = XYZ.BasisX;
        public XYZ UpDirection { get; internal set; } = XYZ.BasisY;
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;

        /// <summary>The view's origin in the model; 1 : Scale is the drawing scale.</summary>
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        public int Scale { get; set; } = 100;

        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ();
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; }

        public void HideElements(ICollection<ElementId> elementIds) => HiddenIds.UnionWith(elementIds);
    }
}
