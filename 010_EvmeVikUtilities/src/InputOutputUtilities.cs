using System.IO;

namespace EvmeVik.Utilities
{
    /// <summary>
    /// File and folder helpers over System.IO.
    /// </summary>
    public static class InputOutputUtilities
    {
        public static bool FileExists(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool DirectoryExists(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        /// <summary>
        /// Creates the folder and any missing parent folders.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes the file when it exists; a missing file is not an error.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (FileExists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Copies every file and subfolder of source into destination, creating folders as needed.
        /// Existing files are replaced only when overwrite is true.
        /// </summary>
        public static void CopyDirectoryAndSubDirectories(string sourceDirectory, string destinationDirectory, bool overwrite)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirectory);
            Directory.CreateDirectory(destinationDirectory);
            foreach (FileInfo file in source.GetFiles())
            {
                string target = Path.Combine(destinationDirectory, file.Name);
                if (overwrite || !File.Exists(target))
                {
                    file.CopyTo(target, overwrite);
                }
            }
            foreach (DirectoryInfo subDirectory in source.GetDirectories())
            {
                CopyDirectoryAndSubDirectories(subDirectory.FullName, Path.Combine(destinationDirectory, subDirectory.Name), overwrite);
            }
        }
    }
}
