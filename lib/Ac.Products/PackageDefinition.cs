namespace Ac.Products
{
    /// <summary>
    /// Identity of a package.
    /// </summary>
    public class PackageDefinition
    {
        public PackageDefinition(string id, string name)
        {
            // Null becomes "", so Id and Name are never null.
            Id = id ?? "";
            Name = name ?? "";
        }

        public string Id { get; private set; }

        public string Name { get; private set; }
    }
}
