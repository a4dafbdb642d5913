namespace EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost.View
{
    /// <summary>
    /// The summary shown above the validation results.
    /// </summary>
    public class ValidationSummaryInfo
    {
    }
}
