// First-commit files import the namespace EvmeVik.Common.CommonInterfaces but use no type of it that could be
// identified; this keeps the namespace in the build. It holds no public type, so no name the code
// uses becomes ambiguous.
namespace EvmeVik.Common.CommonInterfaces
{
    internal static class CommonInterfacesNamespace
    {
    }
}
