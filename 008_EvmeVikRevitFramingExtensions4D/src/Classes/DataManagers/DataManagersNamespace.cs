// First-commit files import the namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataManagers but use no type of it that could be identified;
// this keeps the namespace in the build. It holds no public type, so no name the code uses becomes
// ambiguous.
namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataManagers
{
    internal static class DataManagersNamespace
    {
    }
}
