using System.Globalization;
using System.Threading;

namespace Ac.Mui.Utils
{
    /// <summary>
    /// Switches the current thread's culture for reading and writing numbers. The culture the
    /// thread had when this class was first used is kept as the original.
    /// </summary>
    public static class Culture
    {
        private static readonly CultureInfo _originalCulture = Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Puts the original culture back on the current thread.
        /// </summary>
        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = _originalCulture;
        }

        /// <summary>
        /// Keeps the current culture but makes numbers use the English format ("1,234.5"), so
        /// numbers in files read and write the same on every locale.
        /// </summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            NumberFormatInfo english = CultureInfo.InvariantCulture.NumberFormat;
            culture.NumberFormat.NumberDecimalSeparator = english.NumberDecimalSeparator;
            culture.NumberFormat.NumberGroupSeparator = english.NumberGroupSeparator;
            culture.NumberFormat.CurrencyDecimalSeparator = english.CurrencyDecimalSeparator;
            culture.NumberFormat.CurrencyGroupSeparator = english.CurrencyGroupSeparator;
            culture.NumberFormat.PercentDecimalSeparator = english.PercentDecimalSeparator;
            culture.NumberFormat.PercentGroupSeparator = english.PercentGroupSeparator;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
