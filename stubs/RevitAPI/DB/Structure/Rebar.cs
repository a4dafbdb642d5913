// Stand-in for the Revit API: a rebar set.
namespace Autodesk.Revit.DB.Structure
{
    public class Rebar : Element
    {
        /// <summary>The number of bars in the set (1 for a single bar).</summary>
        public int NumberOfBarPositions { get; internal set; } = 1;

        internal XYZ Normal { get; set; } = XYZ.BasisZ;

        internal ElementId ShapeId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetShapeId() => ShapeId;

        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor(Normal);
    }
}
