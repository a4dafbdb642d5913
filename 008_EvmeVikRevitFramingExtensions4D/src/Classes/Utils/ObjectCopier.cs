using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Deep copies of configurations.
    /// </summary>
    public static class ObjectCopier
    {
        /// <summary>
        /// A copy made by writing the object to XML and reading it back, so it shares nothing
        /// with the original; what XML serialization skips is not copied.
        /// </summary>
        public static T CloneXML<T>(this T source)
        {
            if (source == null)
                return default(T);

            var serializer = new System.Xml.Serialization.XmlSerializer(source.GetType());
            using (var writer = new System.IO.StringWriter())
            {
                serializer.Serialize(writer, source);
                return (T)Serializer.DeserializeXml(writer.ToString(), source.GetType());
            }
        }
    }
}
