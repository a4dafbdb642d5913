namespace EvmeVik.Repository.Configuration.Interfaces
{
    /// <summary>
    /// What every stored configuration has: its id, its name, and whether it was found valid
    /// against the open document.
    /// </summary>
    public interface IXmlConfigurationBase
    {
        string GUID { get; }
        string ConfigurationName { get; }
        bool IsValid { get; set; }
    }
}
