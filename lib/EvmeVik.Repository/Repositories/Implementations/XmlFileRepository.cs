using System;
using System.IO;
using EvmeVik.Utilities;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Repository.Repositories.Implementations
{
    /// <summary>
    /// Keeps one settings object in one XML file (for example the configuration paths or the
    /// structural openings settings). Load reads the file, or gives a new default object when the
    /// file is missing or cannot be read; Save writes it, creating the folder.
    /// </summary>
    public class XmlFileRepository<T> : IRepository<T> where T : class
    {
        private readonly string _filePath;
        private readonly Func<T> _createDefault;

        public XmlFileRepository(string filePath, Func<T> createDefault)
        {
            _filePath = filePath;
            _createDefault = createDefault;
        }

        public T Load()
        {
            T item = null;
            if (File.Exists(_filePath))
            {
                item = Serializer.DeserializeXml(typeof(T), _filePath, true, false) as T;
            }
            return item ?? _createDefault();
        }

        public void Save(T item)
        {
            Serializer.SerializeXml(item, _filePath);
        }
    }
}
