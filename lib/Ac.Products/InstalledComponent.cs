namespace Ac.Products
{
    /// <summary>
    /// A component as it is installed: its id and the folder its program files are in.
    /// </summary>
    public class InstalledComponent
    {
        public InstalledComponent(string id, string programLocation)
        {
            Id = id ?? "";
            ProgramLocation = programLocation ?? "";
        }

        public string Id { get; private set; }

        public string ProgramLocation { get; private set; }
    }
}
