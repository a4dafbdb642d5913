/*
 * Looks up this software's component definition and its installed counterpart by
 * CurrentComponentId.Id, using the package already loaded by CurrentPackage. The static
 * constructor does this once per process. Each missing piece throws, so the first access to any
 * field fails with a TypeInitializationException instead of returning nulls.
 */
using System;
using System.IO;

using Ac.Products;

using EvmeVik.Revit.MenuBuilder;

namespace EvmeVik.Revit.FramingDimensioning.Plugin
{
    internal class CurrentComponent
    {
        public static Component Component;
        public static InstalledComponent InstalledComponent;
        public static string ProgramDataFolder;

        static CurrentComponent()
        {
            // Reading CurrentPackage.Package first runs CurrentPackage's own static constructor if
            // it has not run yet.
            if (CurrentPackage.Package == null)
            {
                throw new Exception("Failed to load product information for software '" + CurrentComponentId.Id + "')");
            }

            Component = CurrentPackage.Package.Components.GetComponent(CurrentComponentId.Id);
            if (Component == null)
            {
                throw new Exception("Software '" + CurrentComponentId.Id + "' not found in product '" + CurrentPackage.Package.Definition.Id + "')");
            }

            if (CurrentPackage.InstalledPackage == null)
            {
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id + "')");
            }

            InstalledComponent = CurrentPackage.InstalledPackage.InstalledComponents.GetInstalledComponent(CurrentComponentId.Id);
            if (InstalledComponent == null)
            {
                throw new Exception("Installed Software '" + CurrentComponentId.Id + "' not found in product '" + CurrentPackage.InstalledPackage.Id + "')");
            }

            // The data folder sits under the installed program location: a ProgramLocation of
            // C:\App gives C:\App\Data.
            ProgramDataFolder = Path.Combine(InstalledComponent.ProgramLocation, "Data");
        }
        internal static void SetBitmapForMainButton(DropDownButton mainButton, bool update)
        {
        }
    }
}
