using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// Lets assembly updates commit over warnings (e.g. members joined or moved by the type change):
    /// warnings are dismissed, errors are left to Revit.
    /// </summary>
    public class AssemblyFailuresPreprocessor : IFailuresPreprocessor
    {
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            foreach (var failure in failuresAccessor.GetFailureMessages())
            {
                if (failure.GetSeverity() == FailureSeverity.Warning)
                {
                    failuresAccessor.DeleteWarning(failure);
                }
            }
            return FailureProcessingResult.Continue;
        }
    }
}
