// Stand-in for the Revit API: the structural material of a family.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralMaterialType
    {
        Undefined,
        Steel,
        Concrete,
        PrecastConcrete,
        Wood,
        Other,
        Aluminum,
    }
}
