using System;
using System.Globalization;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Text in the user's regional settings.
    /// </summary>
    public static class RegionUtils
    {
        /// <summary>
        /// The date in the current culture's short date pattern (e.g. 31.12.2024 or 12/31/2024).
        /// </summary>
        public static string GetDateInCurrentShortDateFormate(DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
        }
    }
}
