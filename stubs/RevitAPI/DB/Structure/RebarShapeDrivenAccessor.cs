// Stand-in for the Revit API: the shape-driven side of a rebar (the normal of its plane).
namespace Autodesk.Revit.DB.Structure
{
    public class RebarShapeDrivenAccessor
    {
        internal RebarShapeDrivenAccessor(XYZ normal)
        {
            Normal = normal;
        }

        public XYZ Normal { get; }
    }
}
