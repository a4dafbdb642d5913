// Stand-in for the Revit API: the role of a reference within a family instance.
namespace Autodesk.Revit.DB
{
    public enum FamilyInstanceReferenceType
    {
        NotAReference,
        Left,
        CenterLeftRight,
        Right,
        Front,
        CenterFrontBack,
        Back,
        Bottom,
        CenterElevation,
        Top,
        WeakReference,
        StrongReference,
    }
}
