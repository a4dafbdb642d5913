// A first-commit file imports the namespace EvmeVik.Revit.Extentions.BIDGUI.Controllers.Derived but
// uses no type of it that could be identified; this keeps the namespace in the build. It holds no
// public type, so no name the code uses becomes ambiguous.
namespace EvmeVik.Revit.Extentions.BIDGUI.Controllers.Derived
{
    internal static class DerivedNamespace
    {
    }
}
