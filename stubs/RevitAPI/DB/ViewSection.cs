// Stand-in for the Revit API: a section or detail view, given by its section box.
namespace Autodesk.Revit.DB
{
    public class ViewSection : View
    {
        /// <summary>The box's transform gives right (X), up (Y) and the view direction (Z).</summary>
        public static ViewSection CreateDetail(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox) =>
            document.AddElement(new ViewSection
            {
                ViewType = ViewType.Detail,
                TypeId = viewFamilyTypeId,
                CropBox = sectionBox,
                CropBoxActive = true,
                RightDirection = sectionBox.Transform.BasisX,
                UpDirection = sectionBox.Transform.BasisY,
                ViewDirection = sectionBox.Transform.BasisZ,
            });

        /// <summary>A callout of the parent view over the rectangle of the two corners.</summary>
        public static View CreateCallout(Document document, ElementId parentViewId, ElementId viewFamilyTypeId, XYZ point1, XYZ point2)
        {
            var parent = (View)document.GetElement(parentViewId);
            return document.AddElement(new ViewSection
            {
                ViewType = ViewType.Detail,
                TypeId = viewFamilyTypeId,
                CropBox = new BoundingBoxXYZ { Min = point1, Max = point2, Transform = parent.CropBox.Transform },
                CropBoxActive = true,
                RightDirection = parent.RightDirection,
                UpDirection = parent.UpDirection,
                ViewDirection = parent.ViewDirection,
            });
        }
    }
}
