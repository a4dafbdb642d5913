namespace EvmeVik.Repository.Configuration
{
    /// <summary>
    /// Marks a configuration kept as an XML file.
    /// </summary>
    public interface IXmlConfiguration
    {
    }
}
