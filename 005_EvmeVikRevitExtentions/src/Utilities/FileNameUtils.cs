using System.IO;
using System.Windows.Forms;
using Ac.Mui;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class FileNameUtils
    {
        /// <summary>
        /// True when the name can be a file name (configurations are saved as name.xml): not blank
        /// and without characters file names may not hold. With showMessage, a refused name is
        /// told to the user.
        /// </summary>
        public static bool IsFileNameValid(this string name, bool showMessage)
        {
            bool isValid = !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            if (!isValid && showMessage)
            {
                MessageBoxUtilities.ShowMessage1(Localization.GetString("messageInvalidFileName", "The name cannot be used as a file name."), MessageBoxIcon.Warning);
            }
            return isValid;
        }
    }
}
