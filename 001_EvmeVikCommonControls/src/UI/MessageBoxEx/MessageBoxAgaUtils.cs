using System.Windows;

namespace EvmeVik.CommonControls.UI.MessageBoxEx
{
    /// <summary>
    /// Questions the configuration windows ask before they change files.
    /// </summary>
    public static class MessageBoxAgaUtils
    {
        /// <summary>
        /// Asks whether the configuration fileName, which already exists, may be overwritten; true
        /// only for Yes.
        /// </summary>
        public static bool PickIfToAllowToOverwriteFile(string fileName)
        {
            return MessageBox.Show(string.Format("The configuration \"{0}\" already exists.\nDo you want to overwrite it?", fileName),
                       "Overwrite", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
