/*
 * Converts older manual wall-end and T-join settings into custom joins. For each join that is not
 * yet custom, a custom connection is built from the old type and its existing config, stored on
 * the connection config, and the join type is switched to custom. Migrate(TotalFrame) handles both
 * end segments, then the T-joins (only when the global state is a wall), then the frame's default
 * wall configuration. Each step catches its own exceptions, so one failing item does not stop the
 * rest. Joins that are already custom are skipped, so running the migration again changes nothing
 * more.
 */
using System;
using EvmeVik.CompoundStructureExtensions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using EvmeVik.Revit.FramingExtensions4D.Properties;
using Autodesk.Revit.DB;
using MessageBox = System.Windows.MessageBox;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins
{
    public class MigrateFrameEndsAndTToCustomJoins
    {
        public static bool EnableMigrate = true; 
        /// <summary>
        /// Runs in a fixed order: left end, right end, T-joins, then the defaults. The outer catch
        /// covers failures such as a null frame.
        /// </summary>
        public void Migrate(TotalFrame frame)
        {
            try
            {
                MigrateEnd(frame.GetLeftEndFrameSegment());
                MigrateEnd(frame.GetRightEndFrameSegment());
                if (GLOBAL_STATE.IsWall())
                {
                    if (frame?.TJoinsManger != null)
                    {
                        foreach (var item in frame.TJoinsManger.TJoins)
                        {
                            MigrateT(item);
                        }
                    } 
                }      
                Migrate(frame.DefaultFrameInfo?.DefaultWallFrame);
            }
            catch
            {
                // ignored
            }

        }

        /// <summary>
        /// The custom connection is built from the old JoinType before JoinType is overwritten;
        /// reversing the two assignments would lose the source type.
        /// </summary>
        private void MigrateT(TJoinInfo tJoin)
        {
            try
            {
                if (TJoinTypeUtils.IsCustomJoin(tJoin.JoinType) == false)
                {
                    var re = new MigrateTJoinsToCustom();
                    tJoin.ConnectionConfig.CustomConnection =
                        re.GetCustomFromObsoleteManual(tJoin.JoinType, tJoin.ConnectionConfig);
                    tJoin.JoinType = TJoinType._CustomJoin;
                }
            }
            catch
            {
                // ignored
            }
        }

        private void MigrateEnd(EndFrameSegment end)
        {
            try
            {
                if (FrameEndTypeUtils.IsCustomJoin(end.EndType) == false)
                {
                    var re = new MigrateFrameEndsToCustom();
                    end.ConnectionConfig.CustomConnection =
                        re.GetCustomFromObsoleteManual(end.EndType, end.ConnectionConfig);
                    // The chained assignment sets both the segment's end type and its config's
                    // join type to custom.
                    end.EndType = 
                        end.ConnectionConfig.ConnectionJoinType = FrameEndType._CustomJoin;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Forwards the default wall frame; a null config passes null on.
        /// </summary>
        public void Migrate(FrameConfigurationInfo config)
        {
            Migrate(config?.DefaultWallFrame);
        }

        public void Migrate(DefaultWallFrameInfo configDefaultWallFrame)
        {
            try
            {
                // Goes through every WallJoinType except T-joins. Each type with a non-custom
                // default connection is converted, and its end type is recorded as custom in the
                // default frame.
                foreach (var item in (WallJoinType[])Enum.GetValues(typeof(WallJoinType)))
                {
                    if (WallJoinTypeUtils.IsTJoin(item) == false)
                    {
                        var rotatableConnection =
                            EndFrameSegment.PickConnectionConfigFromDefaultConfiguration(configDefaultWallFrame,
                                item);
                        // Join types that have no default connection config are skipped.
                        if (rotatableConnection != null)
                        {
                            FrameEndType endType =
                                configDefaultWallFrame.GetFrameEndType(item);

                            if (FrameEndTypeUtils.IsCustomJoin(endType) == false)
                            {
                                var re = new MigrateFrameEndsToCustom();
                                rotatableConnection.CustomConnection =
                                    re.GetCustomFromObsoleteManual(endType, rotatableConnection);
                                rotatableConnection.ConnectionJoinType = FrameEndType._CustomJoin;
                                configDefaultWallFrame.SetFrameEndType(item, FrameEndType._CustomJoin);
                            }
                        }
                    }
                }

            }
            catch
            {
                // ignored
            }
            // A separate try block lets the default T-join migration run even if the end-type loop
            // threw.
            try
            {
                if (TJoinTypeUtils.IsCustomJoin(configDefaultWallFrame.TJoinType) == false)
                {
                    var re = new MigrateTJoinsToCustom();
                    configDefaultWallFrame.TConnectionConfig.CustomConnection =
                        re.GetCustomFromObsoleteManual(configDefaultWallFrame.TJoinType,
                            configDefaultWallFrame.TConnectionConfig);
                    configDefaultWallFrame.TJoinType = TJoinType._CustomJoin;
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
