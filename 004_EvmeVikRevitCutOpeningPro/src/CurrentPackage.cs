/*
 * Resolves this component's package, its installed copy and its own entry, then builds the folder
 * path for its library files. The static constructor fills all four fields on first use of the
 * class, and each step relies on the one before.
 */
using Ac.Products;
using System;
using System.Reflection;
using System.IO;

namespace EvmeVik.Revit.CutOpeningPro
{
    class CurrentComponentId
    {
        public static string Id = "B7C9FD6F-545B-4867-ACE7-3CAF46551EC6";
    }
    class CurrentPackage
    {
        public static Package Package;
        public static InstalledPackageBase InstalledPackage;
        public static Component Component;
        public static string ComponentLibraryLocation;
        /// <summary>
        /// Any failed lookup throws, so the fields are never left half-filled; the runtime wraps
        /// the exception in a TypeInitializationException, and every later use of the class fails
        /// the same way.
        /// </summary>
        static CurrentPackage()
        {
            Package = Package.Load();
            if (Package == null)
                throw new Exception(string.Format(Ac.Mui.Localization.GetString("messageFailedLoadInfoForSoft"), CurrentComponentId.Id));

            // The installed copy is matched by the location of the running assembly.
            InstalledPackage = InstalledPackageAnalizer.GetInstalledPackage(Package, Assembly.GetExecutingAssembly().Location);
            if (InstalledPackage == null)
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id + "')");

            Component = Package.Components.GetComponent(CurrentComponentId.Id);
            if (Component == null)
                throw new Exception(string.Format(Ac.Mui.Localization.GetString("messageSoftNotFoundInPackage"), CurrentComponentId.Id, Package.Definition.Id));

            ComponentLibraryLocation = Path.Combine(InstalledPackage.LibraryLocation, Component.DisplayName);
        }
    }
}
