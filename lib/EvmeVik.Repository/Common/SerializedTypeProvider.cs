using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Repository.Common
{
    /// <summary>
    /// Reads every XML file of one folder as objects of a type. Files named in ExcludeNames are
    /// skipped, and so is any file that cannot be read as that type.
    /// </summary>
    public class SerializedTypeProvider
    {
        private readonly string _folderPath;

        public SerializedTypeProvider(string folderPath)
        {
            _folderPath = folderPath;
        }

        /// <summary>
        /// File names (without folder) to leave out, compared ignoring case.
        /// </summary>
        public List<string> ExcludeNames { get; set; } = new List<string>();

        /// <summary>
        /// The objects read from the folder's *.xml files, ordered by file name. With
        /// useCanDeserializeToCheck, a file whose root element is not the type's is skipped before
        /// reading. A missing folder gives an empty list.
        /// </summary>
        public List<DeserializedObjectFromFile<T>> GetObjectsAndFileInfoFromPath<T>(bool useCanDeserializeToCheck)
        {
            List<DeserializedObjectFromFile<T>> result = new List<DeserializedObjectFromFile<T>>();
            if (string.IsNullOrEmpty(_folderPath) || !Directory.Exists(_folderPath))
            {
                return result;
            }
            IEnumerable<string> files = Directory.GetFiles(_folderPath, "*.xml")
                .Where(f => ExcludeNames == null || !ExcludeNames.Any(n => string.Equals(n, Path.GetFileName(f), StringComparison.OrdinalIgnoreCase)))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                try
                {
                    object item = Serializer.DeserializeXml(typeof(T), file, false, useCanDeserializeToCheck);
                    if (item is T typed)
                    {
                        result.Add(new DeserializedObjectFromFile<T>(typed, file));
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }
    }
}
