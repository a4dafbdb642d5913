using System;
using System.IO;
using EvmeVik.Utilities.Properties;

namespace EvmeVik.Utilities.ErrorLogUtils
{
    /// <summary>
    /// Appends caught exceptions, with time and stack trace, to ErrorLog.txt in the product folder
    /// under the roaming application data folder. Logging never throws.
    /// </summary>
    public static class ErrorLogger
    {
        public static string LogFilePath
        {
            get
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(appData, Resources.ApplicationData_ProductD25, "ErrorLog.txt");
            }
        }

        public static void LogError(Exception exception)
        {
            try
            {
                string path = LogFilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, DateTime.Now.ToString("u") + " " + exception + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
