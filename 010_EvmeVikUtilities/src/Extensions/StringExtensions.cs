namespace EvmeVik.Utilities.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text with its first letter in upper case; null and empty text stay as they are.
        /// </summary>
        public static string FirstLetterToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
