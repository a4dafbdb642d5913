// Stand-in for the Revit API: a group of transactions, assimilated or rolled back as one.
namespace Autodesk.Revit.DB
{
    public class TransactionGroup : TransactionBase
    {
        public TransactionGroup(Document document) : base(document) { }

        private string Name { get; set; }

        public void SetName(string name) => Name = name;

        public TransactionStatus Start(string name)
        {
            Name = name;
            return Start();
        }

        public TransactionStatus Assimilate() => Commit();
    }
}
