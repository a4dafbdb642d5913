// Stand-in for the Revit API: the units a document shows values in (nothing here reads them).
namespace Autodesk.Revit.DB
{
    public class Units
    {
        internal Units() { }
    }
}
