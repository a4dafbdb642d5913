/*
 * Keeps configurations as XML files, one per configuration, named after its Name, in a directory
 * that a path provider supplies. The provider is asked on every operation, so the directory can
 * change between calls. Listing scans for .xml files and loads each by its bare name. Reading
 * returns a Maybe that is None when the file is absent, and saving creates the directory first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.CollectionExtensions;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories
{
    public class ConfigurationFileRepository<T> : IRepository<T>, IGetRepositoryWithMaybe<T>, IGetRepositoryWithId<T>, ISaveRepository<T>
        where T:class, IConfiguration
    {
        private readonly IProvider<string> _repositoryPathProvider;
        
        public ConfigurationFileRepository(string repositoryPath)
            :this(new QuickProvider<string>(repositoryPath))
        {
        }
        public ConfigurationFileRepository(IProvider<string> repositoryPathProvider) 
            => _repositoryPathProvider = repositoryPathProvider;
        
        public List<T> Get()
        {
            IEnumerable<string> fileNames = GetFileNames();
            // Full paths are cut back to bare names, so a file Default.xml becomes Default, which
            // DeserializeConfiguration turns back into a path.
            return DeserializeConfigurations(fileNames.Select(n => Path.GetFileNameWithoutExtension(n)));
        }

        public Maybe<T> Get(string name) => DeserializeConfiguration(name);

        public void Delete(object name)
        {
            // A missing file is ignored, so deleting an unknown name does nothing.
            string configPath = Path.Combine(_repositoryPathProvider.Provide(), name.ToString()) + ".xml";
            if (File.Exists(configPath))
                File.Delete(configPath);
        }
        public void Save(T configuration)
        {
            GetDirectory();
            SerializeConfiguration(configuration);
        }

        private List<T> DeserializeConfigurations(IEnumerable<string> configNames)
        {
            List<T> configurations = new List<T>();
            foreach (var cName in configNames)
                DeserializeConfiguration(cName).Do(c => configurations.Add(c));
            return configurations;
        }
        private Maybe<T> DeserializeConfiguration(string configName)
        {
            string configPath = Path.Combine(_repositoryPathProvider.Provide(), configName) + ".xml";
            if (!File.Exists(configPath))
                return Maybe<T>.None();
            // Deserialization errors are not caught here and propagate to the caller of Get.
            T configuration = Serializer.DeserializeXml(typeof(T), configPath, false, false) as T;
            // AfterDeserialize runs before the value is wrapped, so subclasses can adjust each
            // loaded configuration.
            AfterDeserialize(configuration);
            return Maybe<T>.Some(configuration);
        }
        private void SerializeConfiguration(T configuration)
        {
            // Any error while building the path or writing the file is swallowed, so Save signals
            // no failure.
            try
            {
                string configPath = Path.Combine(_repositoryPathProvider.Provide(), configuration.Name) + ".xml";
                Serializer.SerializeXml(configuration, configPath);
            }
            catch { }
        }
        private IEnumerable<string> GetFileNames()
        {
            string directory = _repositoryPathProvider.Provide();
            // A null or missing directory yields an empty list instead of an error.
            if (directory == null || !Directory.Exists(directory))
                return Enumerable.Empty<string>();
            DirectoryInfo dir = new DirectoryInfo(directory);
            return dir.EnumerateFiles("*.xml").Select(f => f.FullName);
        }

        protected virtual void AfterDeserialize<TConfig>(TConfig config)
        {
        }

        private void GetDirectory()
        {
            string directory = _repositoryPathProvider.Provide();
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }
    }
}
