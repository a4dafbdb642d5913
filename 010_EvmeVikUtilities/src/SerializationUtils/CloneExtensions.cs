/*
 * Deep-copies an object by serializing it to XML text with its runtime type and reading that text
 * back through Serializer. A null item gives default(T).
 */
using System.IO;
using System.Xml.Serialization;

namespace EvmeVik.Utilities.SerializationUtils
{
    /// <summary>
    /// A deep copy through XML serialization: only what serializes is copied.
    /// </summary>
    public static class CloneExtensions
    {
        public static T CloneObjectByXmlSerialization<T>(this T item)
        {
            if (item == null)
            {
                return default(T);
            }
            XmlSerializer serializer = new XmlSerializer(item.GetType());
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, item);
                // Reading back with the item's runtime type keeps a derived type, and the cast to
                // T holds.
                return (T)Serializer.DeserializeXml(writer.ToString(), item.GetType());
            }
        }
    }
}
