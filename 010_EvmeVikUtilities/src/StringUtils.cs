using System.IO;
using System.Linq;

namespace EvmeVik.Utilities
{
    public static class StringUtils
    {
        /// <summary>
        /// Replaces characters that may not stand in a file name with '_'. Folder separators are
        /// kept, so a name may carry its own subfolders.
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }
            char[] invalid = Path.GetInvalidFileNameChars().Where(c => c != '\\' && c != '/').ToArray();
            return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
