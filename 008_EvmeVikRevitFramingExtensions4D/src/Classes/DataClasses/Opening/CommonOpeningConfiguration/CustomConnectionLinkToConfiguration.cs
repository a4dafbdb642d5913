/*
 * Gathers custom join definitions by walking an object recursively. Nulls, connections,
 * definitions and collections are handled directly; any other object is searched through its
 * public properties whose type is a connection, a definition or a sequence of connections, each
 * value fed back into the same method.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.CommonOpeningConfiguration
{
    /// <summary>
    /// Finds the custom joins an opening configuration is framed with.
    /// </summary>
    public static class CustomConnectionLinkToConfiguration
    {
        /// <summary>
        /// The definitions of the custom joins the object is or holds in its public properties
        /// (also in lists), in property order.
        /// </summary>
        public static List<CustomConnectionBaseBase> GetCustomConnectionsFromObject(object source)
        {
            switch (source)
            {
                case null:
                    return new List<CustomConnectionBaseBase>();
                case CustomConnectionBase connection:
                    // A connection with no definition adds nothing.
                    return connection.Definition == null ? new List<CustomConnectionBaseBase>() : new List<CustomConnectionBaseBase> { connection.Definition };
                case CustomConnectionBaseBase definition:
                    return new List<CustomConnectionBaseBase> { definition };
                // Strings are left out so they aren't walked char by char; a string then reaches
                // the property search, finds no matching property and yields an empty list.
                case IEnumerable items when !(source is string):
                    return items.Cast<object>().SelectMany(GetCustomConnectionsFromObject).ToList();
            }

            // Indexers are skipped because GetValue would need index arguments.
            return source.GetType().GetProperties()
                .Where(x => x.GetIndexParameters().Length == 0 && x.CanRead
                            && (typeof(CustomConnectionBase).IsAssignableFrom(x.PropertyType)
                                || typeof(CustomConnectionBaseBase).IsAssignableFrom(x.PropertyType)
                                || typeof(IEnumerable<CustomConnectionBase>).IsAssignableFrom(x.PropertyType)))
                .SelectMany(x => GetCustomConnectionsFromObject(x.GetValue(source)))
                .ToList();
        }
    }
}
