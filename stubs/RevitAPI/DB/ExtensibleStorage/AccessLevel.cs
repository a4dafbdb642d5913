// Stand-in for the Revit API: who may read or write a schema's entities.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public,
        Vendor,
        Application,
    }
}
