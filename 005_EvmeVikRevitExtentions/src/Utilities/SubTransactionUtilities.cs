using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// Starts, commits and rolls back sub-transactions; a sub-transaction no longer started is
    /// left as it is, so a commit after a rollback does nothing.
    /// </summary>
    public static class SubTransactionUtilities
    {
        public static SubTransaction Start(Document document)
        {
            var subTransaction = new SubTransaction(document);
            subTransaction.Start();
            return subTransaction;
        }

        public static void Commit(SubTransaction subTransaction)
        {
            if (subTransaction.HasStarted())
                subTransaction.Commit();
        }

        public static void RollBack(SubTransaction subTransaction)
        {
            if (subTransaction.HasStarted())
                subTransaction.RollBack();
        }
    }
}
