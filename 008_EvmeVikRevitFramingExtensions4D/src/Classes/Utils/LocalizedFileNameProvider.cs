using System.IO;
using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// The name of a picture in the current language: the English name as it is, any other
    /// language's with the language code before the extension ("X.png" becomes "X_de.png").
    /// </summary>
    public static class LocalizedFileNameProvider
    {
        public static string GetLocalizedFileName(string fileName)
        {
            string language = Localization.Language;
            if (string.IsNullOrEmpty(fileName) || language == "en")
                return fileName;
            return Path.GetFileNameWithoutExtension(fileName) + "_" + language + Path.GetExtension(fileName);
        }
    }
}
