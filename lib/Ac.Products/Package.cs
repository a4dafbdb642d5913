using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ac.Products
{
    /// <summary>
    /// The product package: its definition and the components (tools) it holds. It is read from
    /// the package file that ships beside the add-in assembly (FileName).
    /// </summary>
    public class Package
    {
        /// <summary>
        /// Name of the package file, in the folder of the add-in assembly.
        /// </summary>
        public const string FileName = "EvmeVik.Products.xml";

        public PackageDefinition Definition { get; private set; }

        public ComponentCollection Components { get; private set; }

        /// <summary>
        /// The root element of the package file, kept for InstalledPackageAnalizer.
        /// </summary>
        internal XElement Element { get; private set; }

        /// <summary>
        /// Reads the package file beside this assembly. Gives null when the file is missing or
        /// cannot be read.
        /// </summary>
        public static Package Load()
        {
            try
            {
                return Load(GetFilePath(typeof(Package).Assembly.Location));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The package file that belongs to the assembly at assemblyLocation.
        /// </summary>
        internal static string GetFilePath(string assemblyLocation)
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(assemblyLocation)), FileName);
        }

        internal static Package Load(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            XElement root = XDocument.Load(filePath).Root;
            if (root == null || root.Name.LocalName != "Package")
                return null;

            var package = new Package();
            package.Element = root;
            package.Definition = new PackageDefinition((string)root.Attribute("Id"), (string)root.Attribute("Name"));
            package.Components = new ComponentCollection(root.Elements("Components").Elements("Component").Select(Component.FromXml));
            return package;
        }
    }
}
