namespace EvmeVik.Repository.Configuration
{
    /// <summary>
    /// Marks an XML configuration of type T that writes itself to its repository.
    /// </summary>
    public interface IXmlConfigurationWithPersistance<T>
    {
    }
}
