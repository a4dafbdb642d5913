using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ac.Products
{
    /// <summary>
    /// Finds how a package is installed, from the installation part of the package file that
    /// ships beside an assembly of that installation.
    /// </summary>
    public static class InstalledPackageAnalizer
    {
        /// <summary>
        /// The installation of package that holds the assembly at assemblyLocation, or null when
        /// that folder has no package file, the file names another package, or it has no
        /// installation part. Relative locations in the file are taken from the assembly's folder.
        /// </summary>
        public static InstalledPackageBase GetInstalledPackage(Package package, string assemblyLocation)
        {
            if (package == null || string.IsNullOrWhiteSpace(assemblyLocation))
                return null;
            try
            {
                Package installed = Package.Load(Package.GetFilePath(assemblyLocation));
                if (installed == null || !string.Equals(installed.Definition.Id, package.Definition.Id, StringComparison.OrdinalIgnoreCase))
                    return null;

                XElement installation = installed.Element.Element("Installation");
                if (installation == null)
                    return null;

                string folder = Path.GetDirectoryName(Path.GetFullPath(assemblyLocation));
                var components = installation.Elements("InstalledComponent")
                    .Select(x => new InstalledComponent((string)x.Attribute("Id"), Resolve(folder, (string)x.Attribute("ProgramLocation"))));
                return new InstalledPackageBase((string)installation.Attribute("Id"), (string)installation.Attribute("Language"),
                    Resolve(folder, (string)installation.Attribute("LibraryLocation")), new InstalledComponentCollection(components));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Resolve(string folder, string location)
        {
            if (string.IsNullOrWhiteSpace(location))
                return folder;
            return Path.GetFullPath(Path.Combine(folder, location));
        }
    }
}
