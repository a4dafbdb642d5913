// Stand-in for the Revit API: how a failure was resolved.
namespace Autodesk.Revit.DB
{
    public enum FailureResolutionType
    {
        Default,
    }
}
