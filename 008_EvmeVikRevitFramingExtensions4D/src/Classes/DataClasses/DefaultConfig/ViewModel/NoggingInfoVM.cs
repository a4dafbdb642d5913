using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using System.Text;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>
    /// Settings page of one nogging row; rows are told apart in the tree by a Roman numeral made
    /// from their index.
    /// </summary>
    public class NoggingInfoVM : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        /// <summary>
        /// Zero-based position of the row.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Suffix for the caption: a space and the Roman numeral of the row number (index + 1).
        /// </summary>
        public string GetRomanNumberFromIndex(int index)
        {
            int number = index + 1;
            if (number <= 0)
            {
                return "";
            }
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            StringBuilder result = new StringBuilder(" ");
            for (int i = 0; i < values.Length; i++)
            {
                while (number >= values[i])
                {
                    result.Append(numerals[i]);
                    number -= values[i];
                }
            }
            return result.ToString();
        }
    }
}
