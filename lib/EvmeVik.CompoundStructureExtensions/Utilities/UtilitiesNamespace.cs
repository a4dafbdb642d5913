// First-commit files import the namespace EvmeVik.CompoundStructureExtensions.Utilities but use no type of it that could be identified;
// this keeps the namespace in the build. It holds no public type, so no name the code uses becomes
// ambiguous.
namespace EvmeVik.CompoundStructureExtensions.Utilities
{
    internal static class UtilitiesNamespace
    {
    }
}
