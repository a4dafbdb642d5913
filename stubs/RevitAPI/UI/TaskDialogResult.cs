// Stand-in for the Revit API: the button that closed a task dialog.
namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult
    {
        None,
        Ok,
        Cancel,
        Retry,
        Yes,
        No,
        Close,
    }
}
