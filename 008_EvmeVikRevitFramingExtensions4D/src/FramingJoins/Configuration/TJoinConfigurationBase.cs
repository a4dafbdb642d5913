using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.DomainModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration
{
    public static class TJoinConfigurationBase
    {
        /// <summary>
        /// The settings of an end type, read from its member counts (NY along, NX across, NZ
        /// flat): flat members are blocking, members across have a side distance. A custom join
        /// has neither; its configuration holds them.
        /// </summary>
        public static JoinTypeInfo IsBlockingAndDistance(FrameEndType endType)
        {
            return FromCountedName(endType.ToString());
        }

        public static JoinTypeInfo IsBlockingAndDistance(TJoinType tJoinType)
        {
            return FromCountedName(tJoinType.ToString());
        }

        private static JoinTypeInfo FromCountedName(string typeName)
        {
            var counts = FrameEndTypeUtils.GetMemberCounts(typeName);
            return counts == null ? new JoinTypeInfo(false, false) : new JoinTypeInfo(counts[2] > 0, counts[1] > 0);
        }
    }
}
