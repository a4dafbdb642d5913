using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies
{
    /// <summary>
    /// A curve a part is divided along, with a tag telling where it came from. Curves of the
    /// part's inner loops (its openings) are inner splitting curves and are never lengthened.
    /// </summary>
    public class SplittingCurve
    {
        public SplittingCurve(Curve splitCurve, string tag = null, bool isOpeningSideCurve = false, bool isInnerSplittingCurve = false)
        {
            SplitCurve = splitCurve;
            Tag = tag;
            IsOpeningSideCurve = isOpeningSideCurve;
            IsInnerSplittingCurve = isInnerSplittingCurve;
        }

        /// <summary>
        /// A copy, so its curve can be replaced without changing the original.
        /// </summary>
        public SplittingCurve(SplittingCurve other)
            : this(other.SplitCurve, other.Tag, other.IsOpeningSideCurve, other.IsInnerSplittingCurve)
        {
        }

        public Curve SplitCurve { get; set; }

        public string Tag { get; }

        public bool IsOpeningSideCurve { get; }

        public bool IsInnerSplittingCurve { get; }
    }
}
