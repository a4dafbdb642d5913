using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EvmeVik.ElementUtils.ReflectionUtils
{
    public static class PropertiesOfTypeUtils
    {
        /// <summary>
        /// The instances of T the object holds in its public properties, in collections they hold,
        /// and in the objects of this suite they hold (each object walked once), for the
        /// missing-types report to find where a logged type is set.
        /// </summary>
        public static List<T> FindPropertiesOfTypeFramingMissingTypesReport<T>(this object source) where T : class
        {
            var found = new List<T>();
            Collect(source, found, new HashSet<object>(), true);
            return found;
        }

        private static void Collect<T>(object value, List<T> found, HashSet<object> walked, bool isRoot) where T : class
        {
            if (value == null || value is string || value.GetType().IsValueType || !walked.Add(value))
                return;
            if (!isRoot && value is T item)
            {
                found.Add(item);
                return;
            }
            if (value is IEnumerable items)
            {
                foreach (var element in items)
                    Collect(element, found, walked, false);
                return;
            }
            if (!isRoot && !(value.GetType().Namespace ?? "").StartsWith("EvmeVik"))
                return;
            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                object propertyValue;
                try { propertyValue = property.GetValue(value); }
                catch { continue; }
                Collect(propertyValue, found, walked, false);
            }
        }
    }
}
