namespace Ac.Products
{
    /// <summary>
    /// A package as it is installed on this machine: where its libraries are, its language and
    /// its installed components. Locations are full paths.
    /// </summary>
    public class InstalledPackageBase
    {
        public InstalledPackageBase(string id, string language, string libraryLocation, InstalledComponentCollection installedComponents)
        {
            Id = id ?? "";
            Language = language ?? "";
            LibraryLocation = libraryLocation ?? "";
            InstalledComponents = installedComponents;
        }

        public string Id { get; private set; }

        /// <summary>
        /// Two-letter language chosen at installation.
        /// </summary>
        public string Language { get; private set; }

        /// <summary>
        /// The folder that holds one library folder per component, named after its DisplayName.
        /// </summary>
        public string LibraryLocation { get; private set; }

        public InstalledComponentCollection InstalledComponents { get; private set; }
    }
}
