using System;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using EvmeVik.ElementUtils;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// Both checks return a flag and never throw for a bad name. Only CheckForValidName may show a
    /// dialog, and only when showMessage is true.
    /// </summary>
    public static class FamilySymbolUtilities
    {
        /// <summary>
        /// Проверка валидности имени семейства
        /// </summary>
        /// <param name="name">Имя для проверки</param>
        /// <param name="showMessage">Показать сообщения об ошибках</param>
        /// <param name="messageEmpty">Сообщения об ошибках - Пустое имя</param>
        /// <param name="messageInvalidSymbols">Сообщения об ошибках - Недопустимые символы</param>
        /// <returns></returns>
        public static Boolean CheckForValidName(string name, Boolean showMessage, string messageEmpty, string messageInvalidSymbols)
        {
            // Null and "" are rejected, but a name made only of spaces passes both checks.
            if (string.IsNullOrEmpty(name))
            {
                if (showMessage)
                    MessageBox.Show(messageEmpty, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                return false;
            }

            // Any one of these characters rejects the whole name. Spaces, dots and other
            // punctuation are allowed.
            var illegalSymbols = new[] { '\\', ':', ';', '{', '}', '[', ']', '|', '<', '>', '?', '\'', '~' };

            if (name.IndexOfAny(illegalSymbols) >= 0)
            {
                if (showMessage)
                    MessageBox.Show(messageInvalidSymbols, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверка уникальности имени семейства
        /// </summary>
        /// <param name="name">Имя для проверки</param>
        /// <param name="assemblyF">Семейство проверяемое на уникальность имени</param>
        /// <returns></returns>
        public static Boolean IsFamilyTypeNameValid(string name, Family assemblyF)
        {
            // Compares with ==, so the match is ordinal and case-sensitive: "Type A" and "type a"
            // count as different names. assemblyF must not be null. A family with no types gives
            // true.
            foreach (FamilySymbol fs in assemblyF.Symbols())
                if (fs.Name == name) return false;
            return true;
        }
    }
}
