// Stand-in for the Revit API: a 3D view with its section box and orientation.
namespace Autodesk.Revit.DB
{
    public class View3D : View
    {
        private BoundingBoxXYZ _sectionBox;

        public bool IsSectionBoxActive { get; set; }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId) =>
            document.AddElement(new View3D
            {
                ViewType = ViewType.ThreeD,
                TypeId = viewFamilyTypeId,
                ViewDirection = new XYZ(-1, 1, 1).Normalize(),
                RightDirection = new XYZ(-1, -1, 0).Normalize(),
                UpDirection = new XYZ(1, -1, 2).Normalize(),
            });

        public void SetSectionBox(BoundingBoxXYZ boundingBox)
        {
            _sectionBox = boundingBox;
            IsSectionBoxActive = true;
        }

        private XYZ _eyePosition = XYZ.Zero;

        public ViewOrientation3D GetOrientation() => new ViewOrientation3D(_eyePosition, UpDirection, ViewDirection.Negate());

        /// <summary>The view looks along forward; ViewDirection points back to the eye.</summary>
        public void SetOrientation(ViewOrientation3D orientation)
        {
            _eyePosition = orientation.EyePosition;
            ViewDirection = orientation.ForwardDirection.Negate();
            UpDirection = orientation.UpDirection;
            RightDirection = orientation.ForwardDirection.CrossProduct(orientation.UpDirection).Normalize();
        }

        /// <summary>Whether the orientation is locked (SaveOrientationAndLock); Unlock frees it.</summary>
        public bool IsLocked { get; private set; }

        public void SaveOrientationAndLock() => IsLocked = true;

        public void Unlock() => IsLocked = false;
    }
}
