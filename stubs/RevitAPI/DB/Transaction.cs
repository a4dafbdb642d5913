// Stand-in for the Revit API: a named transaction on a document.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds name and failure options; Start, Commit and RollBack come from TransactionBase.
    /// </summary>
    public class Transaction : TransactionBase
    {
        private FailureHandlingOptions _failureHandlingOptions = new FailureHandlingOptions();

        public Transaction(Document document) : base(document) { }

        public Transaction(Document document, string name) : base(document)
        {
            Name = name;
        }

        private string Name { get; set; }

        public TransactionStatus Start(string name)
        {
            Name = name;
            return Start();
        }

        public FailureHandlingOptions GetFailureHandlingOptions() => _failureHandlingOptions;

        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _failureHandlingOptions = options;

        public string GetName() => Name;
    }
}
