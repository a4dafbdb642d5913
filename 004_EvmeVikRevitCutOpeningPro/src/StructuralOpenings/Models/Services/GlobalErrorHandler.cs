using System.IO;
using System.Windows.Forms;
using EvmeVik.Revit.Extentions.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.StructuralOpenings.Models.Services
{
    /// <summary>
    /// Errors that stop every cut opening command before it starts: the add-in's library (the
    /// opening families, the shared parameters, the configurations) is not installed.
    /// </summary>
    public static class GlobalErrorHandler
    {
        /// <summary>
        /// True, after telling the user, when there is such an error.
        /// </summary>
        public static bool HaveGlobalErrors()
        {
            string library = LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation);
            if (Directory.Exists(library))
            {
                return false;
            }
            MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageLibraryNotFound", "The library of the add-in was not found: {0}"), library),
                CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return true;
        }
    }
}
