using System.IO;
using System.Windows.Forms;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Repository.Implementations
{
    /// <summary>
    /// File choice for the configuration items that name a file (the Revit template files of the
    /// smart assemblies).
    /// </summary>
    public static class xxUtils
    {
        /// <summary>
        /// Lets the user pick a Revit template, starting at the current file; null when cancelled.
        /// </summary>
        public static string BrowseForFile(string currentPath)
        {
            using (var dialog = new OpenFileDialog
            {
                Filter = "Revit templates (*.rte)|*.rte|All files (*.*)|*.*",
                CheckFileExists = true
            })
            {
                if (!string.IsNullOrWhiteSpace(currentPath))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(currentPath);
                    dialog.FileName = Path.GetFileName(currentPath);
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
