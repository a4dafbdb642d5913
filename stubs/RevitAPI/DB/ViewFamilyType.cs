// Stand-in for the Revit API: a view type (3D, section, detail ...).
namespace Autodesk.Revit.DB
{
    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; internal set; }
    }
}
