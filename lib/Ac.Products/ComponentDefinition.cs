namespace Ac.Products
{
    /// <summary>
    /// Identity of a component: its id (a guid or short code) and its internal name.
    /// </summary>
    public class ComponentDefinition
    {
        public ComponentDefinition(string id, string name)
        {
            Id = id ?? "";
            Name = name ?? "";
        }

        public string Id { get; private set; }

        public string Name { get; private set; }
    }
}
