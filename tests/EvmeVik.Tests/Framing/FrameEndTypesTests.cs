using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Frame end and T join types count their extra members (Y along, X across, Z flat): flat
    /// members make the join blocked, members across give it a side distance; the custom join has
    /// neither and is offered last.
    /// </summary>
    public class FrameEndTypesTests
    {
        [Theory]
        [InlineData(FrameEndType._1Y0X1Z, true, false)]
        [InlineData(FrameEndType._2Y1X0Z, false, true)]
        [InlineData(FrameEndType._0Y0X0Z, false, false)]
        [InlineData(FrameEndType._CustomJoin, false, false)]
        public void JoinSettingsFollowTheCountedMembers(FrameEndType endType, bool blocking, bool distance)
        {
            var info = TJoinConfigurationBase.IsBlockingAndDistance(endType);

            Assert.Equal(blocking, info.IsBlocking);
            Assert.Equal(distance, info.IsDistance);
        }

        [Fact]
        public void EndTypesAreOfferedByMemberCountWithTheCustomJoinLast()
        {
            var sorted = FrameEndTypeUtils.GetSortedLJoinEnumValues();
            var tSorted = TJoinTypeUtils.GetSortedEnumValues();

            Assert.Equal(FrameEndType._0Y0X0Z, sorted.First());
            Assert.Equal(FrameEndType._CustomJoin, sorted.Last());
            Assert.Equal(TJoinType._CustomJoin, tSorted.Last());
            Assert.True(sorted.IndexOf(FrameEndType._1Y1X0Z) > sorted.IndexOf(FrameEndType._0Y1X0Z));
        }
    }
}
