// Stand-in for the Revit API: how a parameter stores its value.
namespace Autodesk.Revit.DB
{
    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId,
    }
}
