// First-commit files import the namespace Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes but use no type of it that could be identified;
// this keeps the namespace in the build. It holds no public type, so no name the code uses becomes
// ambiguous.
namespace Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes
{
    internal static class FrameHostTypesNamespace
    {
    }
}
