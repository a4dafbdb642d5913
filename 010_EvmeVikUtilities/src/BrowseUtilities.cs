using System.IO;
using System.Windows.Forms;

namespace EvmeVik.Utilities
{
    /// <summary>
    /// File pickers.
    /// </summary>
    public static class BrowseUtilities
    {
        /// <summary>
        /// Lets the user pick a file, starting in the folder of currentPath: an existing one to
        /// open, or with saveDialog a file to write (checkFileExists then also asks to overwrite).
        /// Cancelling gives currentPath back.
        /// </summary>
        public static string BrowseForFilePath(string currentPath, string filter, bool saveDialog, bool checkFileExists)
        {
            using (FileDialog dialog = saveDialog ? (FileDialog)new SaveFileDialog { OverwritePrompt = checkFileExists } : new OpenFileDialog { CheckFileExists = checkFileExists })
            {
                dialog.Filter = filter;
                if (!string.IsNullOrEmpty(currentPath))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(currentPath);
                    dialog.FileName = Path.GetFileName(currentPath);
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : currentPath;
            }
        }
    }
}
