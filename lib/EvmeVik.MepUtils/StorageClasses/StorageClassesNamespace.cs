// First-commit files import the namespace EvmeVik.MepUtils.StorageClasses but use no type of it that could be identified
// (the MEP curve classes they use live in EvmeVik.Revit.Extentions.Elements); this keeps the namespace in the build.
// It holds no public type, so no name the code uses becomes ambiguous.
namespace EvmeVik.MepUtils.StorageClasses
{
    internal static class StorageClassesNamespace
    {
    }
}
