using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// The open document and the documents linked into it, with the transaction, sub-transaction
    /// and transaction group a tool runs its changes in.
    /// </summary>
    public class DocumentContainer
    {
        private TransactionGroup _transactionGroup;
        private SubTransaction _subTransaction;

        public DocumentContainer(UIApplication uiApp) : this(uiApp, false)
        {
        }

        /// <summary>
        /// With includeCopyPastedLinkInstances, every instance of a linked model counts, also
        /// copies of one placed twice; else each linked model counts once, by its first instance.
        /// </summary>
        public DocumentContainer(UIApplication uiApp, bool includeCopyPastedLinkInstances)
        {
            UiApp = uiApp;
            AllDocumentsInfo = new List<DocumentInfo> { new DocumentInfo(CurrentProjectDocument, null) };
            if (CurrentProjectDocument != null)
            {
                var links = new FilteredElementCollector(CurrentProjectDocument).OfClass(typeof(RevitLinkInstance))
                    .Cast<RevitLinkInstance>()
                    .Where(l => l.GetLinkDocument() != null);
                foreach (RevitLinkInstance link in links)
                {
                    if (includeCopyPastedLinkInstances || !AllDocumentsInfo.Any(d => ReferenceEquals(d.Doc, link.GetLinkDocument())))
                        AllDocumentsInfo.Add(new DocumentInfo(link.GetLinkDocument(), link));
                }
            }
        }

        public UIApplication UiApp { get; }
        public UIDocument ActiveUiDocument => UiApp?.ActiveUIDocument;
        public UIDocument UiDoc => ActiveUiDocument;
        public Document CurrentProjectDocument => ActiveUiDocument?.Document;

        /// <summary>
        /// The element of the open document with this id; null when there is none.
        /// </summary>
        public Element GetElement(int id)
        {
            return CurrentProjectDocument?.GetElement(new ElementId(id));
        }
        public Document Doc => CurrentProjectDocument;

        /// <summary>
        /// The open document first, then the linked ones.
        /// </summary>
        public List<DocumentInfo> AllDocumentsInfo { get; }
        public List<DocumentInfo> LinkedDocumentsInfo => AllDocumentsInfo.Where(d => d.LinkDocInst != null).ToList();
        public List<Document> AllDocuments => AllDocumentsInfo.Select(d => d.Doc).Where(d => d != null).Distinct().ToList();

        /// <summary>
        /// The transaction last started; null before the first.
        /// </summary>
        public Transaction Transaction { get; private set; }

        /// <summary>
        /// True when the element comes from a linked model.
        /// </summary>
        public bool IsElementLinked(Element element)
        {
            return element != null && !ReferenceEquals(element.Document, CurrentProjectDocument);
        }

        /// <summary>
        /// Starts a transaction on the open document; the preprocessor, when given, handles the
        /// failures it raises, and options, when given, replace the failure handling as a whole; true
        /// when it started.
        /// </summary>
        public bool StartTransaction(string name = null, IFailuresPreprocessor preprocessor = null, FailureHandlingOptions options = null)
        {
            Transaction = new Transaction(CurrentProjectDocument, name ?? "");
            FailureHandlingOptions handling = options ?? Transaction.GetFailureHandlingOptions();
            if (preprocessor != null)
                handling.SetFailuresPreprocessor(preprocessor);
            Transaction.SetFailureHandlingOptions(handling);
            return Transaction.Start() == TransactionStatus.Started;
        }

        /// <summary>
        /// Commits the running transaction. markFailures keeps the failures posted for the user to
        /// see after a rollback; clearHandlers drops the failure preprocessor before committing.
        /// False when no transaction runs or the commit fails (it is then rolled back).
        /// </summary>
        public bool CommitTransaction(bool markFailures = false, bool clearHandlers = false)
        {
            if (Transaction == null || !Transaction.HasStarted())
                return false;
            FailureHandlingOptions handling = Transaction.GetFailureHandlingOptions();
            handling.SetClearAfterRollback(!markFailures);
            if (clearHandlers)
                handling.SetFailuresPreprocessor(null);
            Transaction.SetFailureHandlingOptions(handling);
            try
            {
                return Transaction.Commit() == TransactionStatus.Committed;
            }
            catch (Exception)
            {
                if (Transaction.HasStarted())
                    Transaction.RollBack();
                return false;
            }
        }

        /// <summary>
        /// As CommitTransaction; throwEx lets a failed commit throw instead of returning false.
        /// closeProgress is kept for callers that also close a progress window; the commit does
        /// not depend on it.
        /// </summary>
        public bool CommitTransaction(bool throwEx, bool closeProggersive, bool markFailures = false)
        {
            if (!throwEx)
                return CommitTransaction(markFailures, false);
            if (Transaction == null || !Transaction.HasStarted())
                throw new InvalidOperationException("No transaction is running.");
            return Transaction.Commit() == TransactionStatus.Committed;
        }

        public TransactionStatus StartSubTransaction()
        {
            _subTransaction = new SubTransaction(CurrentProjectDocument);
            return _subTransaction.Start();
        }

        /// <summary>
        /// Ends the running sub-transaction: rolled back when isRoleBackPerformed, else committed
        /// (a failed commit rolls it back). False when none runs, or when it did not commit and
        /// throwOnFailure is not set; with throwOnFailure, a failed commit throws.
        /// </summary>
        public bool CommitSubTransaction(bool isRoleBackPerformed = false, bool throwOnFailure = false)
        {
            if (_subTransaction == null || !_subTransaction.HasStarted())
                return false;
            if (isRoleBackPerformed)
            {
                _subTransaction.RollBack();
                return false;
            }
            try
            {
                return _subTransaction.Commit() == TransactionStatus.Committed;
            }
            catch (Exception)
            {
                if (_subTransaction.HasStarted())
                    _subTransaction.RollBack();
                if (throwOnFailure)
                    throw;
                return false;
            }
        }

        public TransactionStatus StartTransactionGroup(string name)
        {
            _transactionGroup = new TransactionGroup(CurrentProjectDocument);
            return _transactionGroup.Start(name ?? "");
        }

        /// <summary>
        /// Ends the running transaction group, its transactions kept. markFailures: a group that
        /// cannot be committed is rolled back and false returned.
        /// </summary>
        public bool CommitTransactionGroup(bool markFailures = false)
        {
            return CommitTransactionGroup(false, markFailures);
        }

        /// <summary>
        /// With collapsTransactions, the group's transactions become one undo step (assimilated);
        /// else they are committed as they are.
        /// </summary>
        public bool CommitTransactionGroup(bool collapsTransactions, bool markFailures = false)
        {
            if (_transactionGroup == null || !_transactionGroup.HasStarted())
                return false;
            try
            {
                TransactionStatus status = collapsTransactions ? _transactionGroup.Assimilate() : _transactionGroup.Commit();
                return status == TransactionStatus.Committed;
            }
            catch (Exception)
            {
                if (_transactionGroup.HasStarted())
                    _transactionGroup.RollBack();
                return false;
            }
        }

        public void RegenerateDocument()
        {
            CurrentProjectDocument?.Regenerate();
        }

        public void RegenerateWithRefreshActiveView()
        {
            RegenerateDocument();
            ActiveUiDocument?.RefreshActiveView();
        }
    }
}
