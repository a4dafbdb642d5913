using System.IO;

namespace EvmeVik.Repository.Common
{
    /// <summary>
    /// An object read from an XML file, together with the file it came from.
    /// </summary>
    public class DeserializedObjectFromFile<T>
    {
        public DeserializedObjectFromFile(T item, string filePath)
        {
            Item = item;
            FileInformation = new FileInfo(filePath);
        }

        public T Item { get; set; }

        public FileInfo FileInformation { get; }
    }
}
