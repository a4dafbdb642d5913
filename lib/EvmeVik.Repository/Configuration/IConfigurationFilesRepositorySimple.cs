namespace EvmeVik.Repository.Configuration
{
    /// <summary>
    /// Marks a repository of T configurations kept as XML files in one folder.
    /// </summary>
    public interface IConfigurationFilesRepositorySimple<T>
    {
    }
}
