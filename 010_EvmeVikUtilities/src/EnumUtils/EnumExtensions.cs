using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Utilities.EnumUtils
{
    /// <summary>
    /// Helpers for [Flags] enums.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The single-bit values of the enum that are set in value; zero values are left out.
        /// </summary>
        public static IEnumerable<T> GetIndividualFlags<T>(this T value) where T : struct, Enum
        {
            long bits = Convert.ToInt64(value);
            return Enum.GetValues(typeof(T)).Cast<T>()
                .Where(f =>
                {
                    long flag = Convert.ToInt64(f);
                    return flag != 0 && (flag & (flag - 1)) == 0 && (bits & flag) == flag;
                })
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// True when every bit of flag is set in value.
        /// </summary>
        public static bool Has<T>(this T value, T flag) where T : struct, Enum
        {
            long f = Convert.ToInt64(flag);
            return (Convert.ToInt64(value) & f) == f;
        }
    }
}
