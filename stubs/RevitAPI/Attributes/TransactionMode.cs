// Stand-in for the Revit API: the transaction mode of a command (the code opens its own).
namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual,
        ReadOnly,
    }
}
