using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class FailureHandlingUtilities
    {
        /// <summary>
        /// Gives the transaction the failures preprocessor; set before Start to apply to it.
        /// </summary>
        public static void SetFailureHandling(ref Transaction tr, IFailuresPreprocessor preprocessor)
        {
            var options = tr.GetFailureHandlingOptions();
            options.SetFailuresPreprocessor(preprocessor);
            tr.SetFailureHandlingOptions(options);
        }
    }
}
