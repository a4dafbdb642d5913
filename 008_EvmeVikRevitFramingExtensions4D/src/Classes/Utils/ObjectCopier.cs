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
            return source.CloneObjectByXmlSerialization();
        }
    }
}
