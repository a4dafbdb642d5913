using System;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using Config = EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    public static class FloorMarkConfigValidator
    {
        /// <summary>
        /// Each copy below runs on its own. A missing stud type ends only that copy, because
        /// CopyValuesFromTo catches it.
        /// </summary>
        public static void Validate(MarkConfig config)
        {
            try
            {
                // Trimmer studs should have the same settings on both sides
                CopyValuesFromTo(StudType.TopTrimmerStud, StudType.BottomTrimmerStud, config);

                // Cripple studs should have the same settings on both sides
                CopyValuesFromTo(StudType.TopCrippleStud, StudType.BottomCripleStud, config);

                if (config.FrameConfigurationType == Config.ConfigurationType.Batting)
                {
                    // End F-Type stud should have the same configuration on both ends
                    CopyValuesFromTo(StudType.WallEndFEnd, StudType.WallEndLEnd, config);

                    // The source and destination here are the same stud type.
                    CopyValuesFromTo(StudType.WallEndFEnd, StudType.WallEndFEnd, config);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The top or F-end entry is the source of truth, and the paired entry is overwritten.
        /// </summary>
        private static void CopyValuesFromTo(StudType from, StudType to, MarkConfig config)
        {
            try
            {
                // Find the source configuration
                var fromConfig = config.StudsMarkParameters.First(x => x.StudsType == from);
                // First throws when no entry matches and never returns null, so a missing type
                // ends in the catch and not at this check.
                if (fromConfig == null) return;
                
                // Find the destination configuration
                var toConfig = config.StudsMarkParameters.First(x => x.StudsType == to);
                if (toConfig == null) return;

                // Apply settings on the destination
                fromConfig.CopyValuesTo(toConfig);
            }
            catch
            {
            }
        }
    }
}
