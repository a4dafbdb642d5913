using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// Settings of the transaction a tool's command runs in, shared by the code the command calls.
    /// </summary>
    public static class GlobalTransaction
    {
        /// <summary>
        /// The failure handling the command's transaction was started with.
        /// </summary>
        public static FailureHandlingOptions FailOpt { get; set; }

        /// <summary>
        /// When true, intermediate commits are skipped and the work stays in the open transaction.
        /// </summary>
        public static bool OPTIMIZATION_DISABLE_COMMIT { get; set; }
    }
}
