using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// The transaction a framing command works in, shared by the steps it calls, with the failure
    /// handling it was started with.
    /// </summary>
    public static class GlobalTransaction
    {
        public static Transaction Transaction { get; set; }

        public static FailureHandlingOptions FailOpt { get; set; }

        /// <summary>
        /// When true, CommitTransactionWallPlus leaves the transaction open (the command commits
        /// once at its end).
        /// </summary>
        public static bool OPTIMIZATION_DISABLE_COMMIT { get; set; }

        /// <summary>
        /// Starts the shared transaction when it is not running, with the failure handling kept in
        /// FailOpt.
        /// </summary>
        public static void StartTransaction()
        {
            if (Transaction == null || Transaction.HasStarted())
            {
                return;
            }
            if (FailOpt != null)
            {
                Transaction.SetFailureHandlingOptions(FailOpt);
            }
            Transaction.Start();
        }

        /// <summary>
        /// Commits the work of a framing step, unless commits are switched off.
        /// </summary>
        public static void CommitTransactionWallPlus()
        {
            if (!OPTIMIZATION_DISABLE_COMMIT && Transaction != null && Transaction.HasStarted())
            {
                Transaction.Commit();
            }
        }
    }
}
