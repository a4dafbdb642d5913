using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Rebar: its shape, whether it is one bar or a set, and the normal of its plane.
    /// </summary>
    public static class RebarUtils
    {
        /// <summary>
        /// The shape of a rebar; null for other elements.
        /// </summary>
        public static RebarShape GetShape(Element element)
        {
            return element is Rebar rebar ? rebar.Document.GetElement(rebar.GetShapeId()) as RebarShape : null;
        }

        /// <summary>
        /// True for a rebar of one bar.
        /// </summary>
        public static bool IsSingleBar(this Element element)
        {
            return element is Rebar rebar && rebar.NumberOfBarPositions == 1;
        }

        /// <summary>
        /// True for a rebar of several bars.
        /// </summary>
        public static bool IsRebarSet(this Element element)
        {
            return element is Rebar rebar && rebar.NumberOfBarPositions > 1;
        }

        /// <summary>
        /// The normal of the plane the rebar is drawn in.
        /// </summary>
        public static XYZ GetRebarNormal(this Rebar rebar)
        {
            return rebar.GetShapeDrivenAccessor().Normal;
        }
    }
}
