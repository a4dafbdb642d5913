// Stand-in for the Revit API: how bad a failure is.
namespace Autodesk.Revit.DB
{
    public enum FailureSeverity
    {
        None,
        Warning,
        Error,
        DocumentCorruption,
    }
}
