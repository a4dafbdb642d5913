using System.IO;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Repository.Common
{
    /// <summary>
    /// Records which configuration of a folder is the default, in the folder's
    /// _Default_Configuration.xml.
    /// </summary>
    public class DefaultConfigurationNameProvider
    {
        private const string FileName = "_Default_Configuration.xml";

        private string _filePath;

        public string ConfigurationName { get; set; }

        /// <summary>
        /// Reads the folder's record; a missing or unreadable file gives an empty record that
        /// Persist writes there.
        /// </summary>
        public static DefaultConfigurationNameProvider GetDefaultConfigInfo(string folderPath)
        {
            string filePath = Path.Combine(folderPath, FileName);
            DefaultConfigurationNameProvider provider = null;
            if (File.Exists(filePath))
            {
                provider = Serializer.DeserializeXml(typeof(DefaultConfigurationNameProvider), filePath, true, false) as DefaultConfigurationNameProvider;
            }
            provider = provider ?? new DefaultConfigurationNameProvider();
            provider._filePath = filePath;
            return provider;
        }

        public void Persist()
        {
            Serializer.SerializeXml(this, _filePath);
        }
    }
}
