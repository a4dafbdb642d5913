// Stand-in for the Revit API: what a family is hosted by.
namespace Autodesk.Revit.DB
{
    public enum FamilyHostingBehavior
    {
        None,
        Wall,
        Floor,
        Ceiling,
        Roof,
        Face,
    }
}
