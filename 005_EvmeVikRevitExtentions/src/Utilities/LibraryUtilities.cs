using System.IO;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Utilities
{
    /// <summary>
    /// The tools' content library: an installed folder per component holding a Metric and an
    /// Imperial library; a document uses the one of its display units.
    /// </summary>
    public static class LibraryUtilities
    {
        /// <summary>
        /// Name of the library folder for the unit system: "Metric" or "Imperial".
        /// </summary>
        public static string GetLibraryName(DisplayUnit displayUnitSystem)
        {
            return displayUnitSystem == DisplayUnit.IMPERIAL ? "Imperial" : "Metric";
        }

        /// <summary>
        /// The component's installed library folder as a full path, without a trailing separator.
        /// </summary>
        public static string GetInstalledLibraryLocation(string componentLibraryLocation)
        {
            if (string.IsNullOrEmpty(componentLibraryLocation))
                return string.Empty;
            return Path.GetFullPath(componentLibraryLocation).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// The library folder for the unit system inside the installed library. With
        /// fallbackToInstalledLocation, a library without unit folders is used as it is.
        /// </summary>
        public static string GetLibraryLocation(DisplayUnit displayUnitSystem, string installedLibraryLocation, bool fallbackToInstalledLocation = false)
        {
            string libraryLocation = Path.Combine(installedLibraryLocation ?? string.Empty, GetLibraryName(displayUnitSystem));
            if (fallbackToInstalledLocation && !Directory.Exists(libraryLocation) && Directory.Exists(installedLibraryLocation))
                return installedLibraryLocation;
            return libraryLocation;
        }
    }
}
