/*
 * Loads the product package and the installed package that matches this assembly's location, once
 * per process in a static constructor. It throws if either one is missing. CurrentComponent builds
 * on the results, and CheckLicence passes them to the licence manager.
 */
using System;
using System.Reflection;

using Ac.Products;
using Ac.Products.Licence;

namespace EvmeVik.Revit.FramingDimensioning.Plugin
{
    internal class CurrentPackage
    {
        public static Package Package;
        public static InstalledPackageBase InstalledPackage;

        static CurrentPackage()
        {
            Package = Package.Load();
            if (Package == null)
            {
                throw new Exception("Failed to load product information for software '" + CurrentComponentId.Id + "')");
            }

            // The installed package is resolved from the file path of the assembly that contains
            // this code.
            InstalledPackage = InstalledPackageAnalizer.GetInstalledPackage(Package, Assembly.GetExecutingAssembly().Location);
            if (InstalledPackage == null)
            {
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id + "')");
            }
        }

        public static bool CheckLicence()
        {
            return Manager.CheckLicence(Package, InstalledPackage, CurrentComponentId.Id);
        }
    }
}
