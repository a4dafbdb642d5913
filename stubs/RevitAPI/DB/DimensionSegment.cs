// Stand-in for the Revit API: one segment of a multi-segment dimension.
namespace Autodesk.Revit.DB
{
    public class DimensionSegment
    {
        internal DimensionSegment(double value)
        {
            Value = value;
        }

        public double? Value { get; }
    }
}
