using System.IO;
using System.Xml.Serialization;

namespace EvmeVik.Revit.Extentions.Utilities
{
    public static class Serializer
    {
        /// <summary>
        /// The object as XML text, e.g. for a string field of extensible storage.
        /// </summary>
        public static string SerializeXml(object serializationObject)
        {
            XmlSerializer serializer = new XmlSerializer(serializationObject.GetType());
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, serializationObject);
                return writer.ToString();
            }
        }
    }
}
