// Stand-in for the Revit API: a part of an open transaction that can be rolled back alone.
namespace Autodesk.Revit.DB
{
    public class SubTransaction : TransactionBase
    {
        public SubTransaction(Document document) : base(document) { }
    }
}
