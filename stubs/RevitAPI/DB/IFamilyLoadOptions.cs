// Stand-in for the Revit API: the options of loading a family over one already loaded. No member
// is called here.
namespace Autodesk.Revit.DB
{
    public interface IFamilyLoadOptions
    {
    }
}
