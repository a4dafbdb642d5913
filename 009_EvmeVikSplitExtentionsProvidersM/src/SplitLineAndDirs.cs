/*
 * Pairs a Revit curve with six direction vectors derived from three axes: each given axis becomes
 * one side, and its negation becomes the opposite side.
 */
using Autodesk.Revit.DB;


using EvmeVik.GeometryAnalyzer.ValueObjects;

using PV = EvmeVik.GeometryAnalyzer.ValueObjects.PositionVectors;
using EvmeVik.SplitExtentions.Enums;

namespace EvmeVik.SplitExtentions.Providers.MainSplitLineAndDirsByOrientation
{
    public class SplitLineAndDirs
    {
        public Curve SplitCurve { get; private set; }
        public PositionVectors PV { get; private set; }

        public SplitLineAndDirs(Curve splitCurve, XYZ bottomToTop, XYZ leftToRight, XYZ normal)
        {
            this.SplitCurve = splitCurve;
            // A null axis leaves both of its sides null, because the null-conditional operator
            // skips Negate instead of throwing.
            PV = new PV
            {
                Left = leftToRight?.Negate(),
                Right = leftToRight,
                Bottom = bottomToTop?.Negate(),
                Top = bottomToTop,
                Back = normal?.Negate(),
                Front = normal
            };
        }
    }
}
