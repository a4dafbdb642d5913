// Stand-in for the Revit API: the style of a rebar shape.
namespace Autodesk.Revit.DB.Structure
{
    public enum RebarStyle
    {
        Standard,
        StirrupTie,
    }
}
