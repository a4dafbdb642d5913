// Stand-in for the Revit API (its own helper): writes entity values to a model file and reads them
// back as the type a Get<T> asks for: strings, numbers, bools, Guids, ElementIds, lists and maps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    internal static class EntityValues
    {
        internal static XElement Write(string name, object value)
        {
            if (value is XElement unread) return new XElement(unread);
            var element = new XElement("field", new XAttribute("name", name));
            switch (value)
            {
                case IDictionary map:
                    foreach (DictionaryEntry entry in map)
                        element.Add(new XElement("item", new XAttribute("key", Text(entry.Key)), Text(entry.Value)));
                    break;
                case IEnumerable list when !(value is string):
                    foreach (object item in list) element.Add(new XElement("item", Text(item)));
                    break;
                default:
                    element.Value = Text(value);
                    break;
            }
            return element;
        }

        internal static object Read(XElement element, Type type)
        {
            if (type.IsGenericType && type.GetGenericArguments().Length == 2)
            {
                Type[] args = type.GetGenericArguments();
                var map = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
                foreach (XElement item in element.Elements("item"))
                    map[Parse((string)item.Attribute("key"), args[0])] = Parse(item.Value, args[1]);
                return map;
            }
            if (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type))
            {
                Type itemType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (XElement item in element.Elements("item")) list.Add(Parse(item.Value, itemType));
                return list;
            }
            return Parse(element.Value, type);
        }

        internal static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsGenericType && type.GetGenericArguments().Length == 2)
                return Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(type.GetGenericArguments()));
            if (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type))
                return Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static string Text(object value) =>
            value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";

        private static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return new Guid(text);
            if (type == typeof(ElementId)) return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
