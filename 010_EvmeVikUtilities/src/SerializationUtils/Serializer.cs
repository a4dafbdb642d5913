using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace EvmeVik.Utilities.SerializationUtils
{
    /// <summary>
    /// XmlSerializer helpers: objects to and from XML files, and from XML text.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Writes the object as XML to the file, replacing it. Missing folders are created.
        /// </summary>
        public static void SerializeXml(object serializationObject, string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            XmlSerializer serializer = new XmlSerializer(serializationObject.GetType());
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                serializer.Serialize(writer, serializationObject);
            }
        }

        /// <summary>
        /// Reads an object of the type from the XML file. With useCanDeserializeToCheck, a file
        /// whose root does not match the type gives null. With catchExceptions, any failure gives
        /// null; otherwise it is thrown.
        /// </summary>
        public static object DeserializeXml(Type serializationClass, string fileName, bool catchExceptions, bool useCanDeserializeToCheck)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(serializationClass);
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                    {
                        return null;
                    }
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                if (catchExceptions)
                {
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// Reads an object of the type from XML text (for example a value kept in extensible
        /// storage). With catchExceptions, text that cannot be read gives null.
        /// </summary>
        public static object DeserializeXml(string xml, Type serializationClass, bool catchExceptions = false)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(serializationClass);
                using (StringReader reader = new StringReader(xml))
                {
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                if (catchExceptions)
                {
                    return null;
                }
                throw;
            }
        }
    }
}
