/*
 * Checks that LeftRightManager treats one segment on one side with none on the other as a single
 * top or bottom segment, and one on each side as not.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class LeftRightManagerTests
    {
        [Theory]
        [InlineData(1, 0, true)]
        [InlineData(1, 1, false)]
        public void OnlyASingleSegmentOnOneSideIsAnEndSegment(int left, int right, bool expected)
        {
            Assert.Equal(expected, new LeftRightManager(left, right).IsTopOrBottomSegmentSingleOne());
        }
    }
}
