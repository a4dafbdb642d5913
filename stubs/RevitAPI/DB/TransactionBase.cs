// Stand-in for the Revit API: what Transaction, TransactionGroup and SubTransaction share here:
// their status, and the document's elements as they were at Start, restored by RollBack.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class TransactionBase : IDisposable
    {
        private readonly Document _document;
        private SortedDictionary<int, Element> _atStart;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        protected TransactionBase(Document document)
        {
            _document = document;
        }

        public TransactionStatus GetStatus() => _status;

        public bool HasStarted() => _status == TransactionStatus.Started;

        public bool HasEnded() => _status == TransactionStatus.Committed || _status == TransactionStatus.RolledBack;

        public TransactionStatus Start()
        {
            if (_status == TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has already started.");
            _atStart = _document.Snapshot();
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not started.");
            return _status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not started.");
            _document.Restore(_atStart);
            return _status = TransactionStatus.RolledBack;
        }

        /// <summary>A transaction still open when disposed is rolled back.</summary>
        public void Dispose()
        {
            if (_status == TransactionStatus.Started) RollBack();
        }
    }
}
