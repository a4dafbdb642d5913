using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class TransactionUtilities
    {
        /// <summary>
        /// Commits the transaction when it is running; a null or not started one is left alone.
        /// </summary>
        public static void Commit(Transaction tr)
        {
            if (tr != null && tr.HasStarted())
            {
                tr.Commit();
            }
        }

        /// <summary>
        /// Commits what was done so far and starts the same transaction again, so later steps
        /// work on the committed state (and a failure later does not undo it).
        /// </summary>
        public static void CommitAndStartAgain(Transaction tr)
        {
            if (tr != null && tr.HasStarted())
            {
                tr.Commit();
                tr.Start();
            }
        }
    }
}
