// Stand-in for the Revit API: what a failures preprocessor asks the transaction to do next.
namespace Autodesk.Revit.DB
{
    public enum FailureProcessingResult
    {
        Continue,
        ProceedWithRollBack,
        ProceedWithCommit,
        WaitForUserInput,
    }
}
