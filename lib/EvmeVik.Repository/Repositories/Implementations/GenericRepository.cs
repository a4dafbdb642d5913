using System.Collections.Generic;
using System.Linq;
using EvmeVik.Repository.Common;

namespace EvmeVik.Repository.Repositories.Implementations
{
    /// <summary>
    /// The configurations of one kind, each an XML file in the folder GetPath gives. Configurations
    /// holds what the last Init or ReLoad read.
    /// </summary>
    public abstract class GenericRepository<T> where T : class
    {
        private IEnumerable<DeserializedObjectFromFile<T>> _configurations = new List<DeserializedObjectFromFile<T>>();

        /// <summary>
        /// With initialize, the folder is read at once; otherwise the caller calls Init.
        /// </summary>
        protected GenericRepository(bool initialize)
        {
            if (initialize)
            {
                Init();
            }
        }

        public IEnumerable<DeserializedObjectFromFile<T>> Configurations
        {
            get { return _configurations; }
        }

        /// <summary>
        /// The folder holding the configuration files.
        /// </summary>
        public abstract string GetPath();

        public void Init()
        {
            ReLoad();
        }

        /// <summary>
        /// Reads the folder again and passes what was read through
        /// OnAllConfigurationsWasReadFromRepository.
        /// </summary>
        public void ReLoad()
        {
            List<DeserializedObjectFromFile<T>> read = new SerializedTypeProvider(GetPath()).GetObjectsAndFileInfoFromPath<T>(true);
            _configurations = (OnAllConfigurationsWasReadFromRepository(read) ?? read).ToList();
        }

        /// <summary>
        /// Lets a repository check or migrate the configurations just read; the base returns them
        /// unchanged.
        /// </summary>
        protected virtual IEnumerable<DeserializedObjectFromFile<T>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<T>> configs)
        {
            return configs;
        }

        /// <summary>
        /// The configurations themselves. addToCount is kept for callers and not used.
        /// </summary>
        public List<T> GetConfigBaseInfo(bool addToCount = false)
        {
            return Configurations.Where(c => c.Item != null).Select(c => c.Item).ToList();
        }
    }
}
