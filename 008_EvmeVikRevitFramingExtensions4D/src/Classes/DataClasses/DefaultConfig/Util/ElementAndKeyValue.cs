/*
 * Holds a Revit element and a KeyValue together as one object, with both fields public and
 * settable.
 */
using Autodesk.Revit.DB;

using EvmeVik.ElementExtentions.StorageClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
{
    public class ElementAndKeyValue
    {
        public Element Element;
        public KeyValue KeyValue;

        /// <summary>
        /// Stores both arguments as given without checks, so either field can be null.
        /// </summary>
        public ElementAndKeyValue(Element element, KeyValue keyValue)
        {
            Element = element;
            KeyValue = keyValue;
        }
    }
}
