// Stand-in for the Revit API: a rebar shape and its style.
namespace Autodesk.Revit.DB.Structure
{
    public class RebarShape : ElementType
    {
        public RebarStyle RebarStyle { get; internal set; }
    }
}
