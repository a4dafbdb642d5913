using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Loads family files (.rfa) into a document. A family of the file's name that is already
    /// loaded is given back as it is, unless it is overwritten.
    /// </summary>
    public static class FamilyLoaderUtilities
    {
        /// <summary>
        /// The family of the file, loaded when the document lacks it; null when the file is
        /// missing or cannot be loaded (with showMessage, the user is told so under caption).
        /// </summary>
        public static Family LoadFamily(Document doc, string familyPath, bool showMessage, ref LoadFamilyResult loadResult, string caption, bool returnExisting)
        {
            string name = Path.GetFileNameWithoutExtension(familyPath);
            Family existing = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(x => x.Name == name);
            if (existing != null)
            {
                loadResult = LoadFamilyResult.AlreadyLoaded;
                return returnExisting ? existing : null;
            }
            if (!File.Exists(familyPath))
            {
                loadResult = LoadFamilyResult.FileNotFound;
                Report(showMessage, familyPath, caption);
                return null;
            }
            if (doc.LoadFamily(familyPath, out Family family))
            {
                loadResult = LoadFamilyResult.Loaded;
                return family;
            }
            loadResult = LoadFamilyResult.Failed;
            Report(showMessage, familyPath, caption);
            return null;
        }

        /// <summary>
        /// Loads the file over a family of the same name, which stays with its instances (Revit
        /// deletes the instances of a deleted family).
        /// </summary>
        public static Family LoadFamilyOverwriteExisting(Document doc, string familyPath, bool showMessage, ref LoadFamilyResult loadResult, string caption, IFamilyLoadOptions loadOptions)
        {
            if (!File.Exists(familyPath))
            {
                loadResult = LoadFamilyResult.FileNotFound;
                Report(showMessage, familyPath, caption);
                return null;
            }
            if (doc.LoadFamily(familyPath, loadOptions, out Family family))
            {
                loadResult = LoadFamilyResult.Loaded;
                return family;
            }
            loadResult = LoadFamilyResult.Failed;
            Report(showMessage, familyPath, caption);
            return null;
        }

        /// <summary>
        /// Every .rfa of the folder (and its subfolders with SearchOption.AllDirectories) whose
        /// name contains nameFilter; with overwrite, families already loaded are loaded again.
        /// The families loaded.
        /// </summary>
        public static List<Family> LoadAllRFAFromLibrary(Document doc, string folder, bool overwrite, string nameFilter, string caption, bool showMessage, SearchOption searchOption, bool returnExisting, bool stopOnFailure)
        {
            List<Family> families = new List<Family>();
            if (!Directory.Exists(folder))
            {
                return families;
            }
            foreach (string path in Directory.GetFiles(folder, "*.rfa", searchOption).Where(x => string.IsNullOrEmpty(nameFilter) || Path.GetFileName(x).Contains(nameFilter)))
            {
                LoadFamilyResult result = LoadFamilyResult.None;
                Family family = overwrite
                    ? LoadFamilyOverwriteExisting(doc, path, showMessage, ref result, caption, null)
                    : LoadFamily(doc, path, showMessage, ref result, caption, returnExisting);
                if (family != null)
                {
                    families.Add(family);
                }
                else if (stopOnFailure && result != LoadFamilyResult.AlreadyLoaded)
                {
                    break;
                }
            }
            return families;
        }

        private static void Report(bool showMessage, string familyPath, string caption)
        {
            if (showMessage)
            {
                MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageFamilyNotLoaded", "The family could not be loaded: {0}"), familyPath), caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
