/*
 * Checks that MigrateFrameEndsAndTToCustomJoins.Migrate turns a frame's end segments into custom
 * joins, and that an end that already had a custom connection keeps that same object. It also
 * checks that the wall join defaults (L, LI, F, V) become custom joins, each with a connection. A
 * second frame with no defaults set still has its ends migrated.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Migrating a frame's older end types (and its configuration defaults) to custom joins.
    /// </summary>
    public class FrameJoinsMigrationTests
    {
        [Fact]
        public void OlderEndsBecomeCustomJoinsOnceAndDefaultsFollow()
        {
            var frame = new TotalFrame { DefaultFrameInfo = new DefaultFrameInfo() };
            // The right end already carries this connection, and the Assert.Same below checks that
            // the migration keeps this instance instead of replacing it.
            var kept = new CustomConnectionBase();
            frame.GetRightEndFrameSegment().EndType = FrameEndType._CustomJoin;
            frame.GetRightEndFrameSegment().ConnectionConfig.CustomConnection = kept;

            new MigrateFrameEndsAndTToCustomJoins().Migrate(frame);

            EndFrameSegment left = frame.GetLeftEndFrameSegment();
            Assert.Equal(FrameEndType._CustomJoin, left.EndType);
            Assert.Equal(FrameEndType._CustomJoin, left.ConnectionConfig.ConnectionJoinType);
            // An end that is newly migrated gets a custom connection whose definition holds no
            // items.
            Assert.Empty(left.ConnectionConfig.CustomConnection.Definition.Items);
            Assert.Same(kept, frame.GetRightEndFrameSegment().ConnectionConfig.CustomConnection);

            DefaultWallFrameInfo defaults = frame.DefaultFrameInfo.DefaultWallFrame;
            // Each of the four wall join types in the defaults must report a custom join end type
            // and have a connection picked from the configuration.
            foreach (WallJoinType joinType in new[] { WallJoinType.L, WallJoinType.LI, WallJoinType.F, WallJoinType.V })
            {
                Assert.Equal(FrameEndType._CustomJoin, defaults.GetFrameEndType(joinType));
                Assert.NotNull(EndFrameSegment.PickConnectionConfigFromDefaultConfiguration(defaults, joinType).CustomConnection);
            }

            // A frame without defaults still has its ends migrated.
            var bare = new TotalFrame();
            new MigrateFrameEndsAndTToCustomJoins().Migrate(bare);
            Assert.Equal(FrameEndType._CustomJoin, bare.GetLeftEndFrameSegment().EndType);
        }
    }
}
