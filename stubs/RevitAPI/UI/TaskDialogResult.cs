// Stand-in for the Revit API: the button or command link that closed a task dialog.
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
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }
}
