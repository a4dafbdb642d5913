// Stand-in for the Revit API: the values of a schema's fields, stored on an element. Values read
// from a model file are kept as XML until a Get<T> says their type.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>An invalid entity (what GetEntity returns when an element has none).</summary>
        public Entity() { }

        public Entity(Schema schema)
        {
            Schema = schema;
            SchemaGUID = schema.GUID;
        }

        internal Entity(Guid schemaGuid)
        {
            SchemaGUID = schemaGuid;
        }

        public Schema Schema { get; private set; }
        public Guid SchemaGUID { get; }

        public bool IsValid() => SchemaGUID != Guid.Empty;

        /// <summary>A field never set reads as its empty value: "" or an empty map or list.</summary>
        public T Get<T>(string fieldName)
        {
            if (!Values.TryGetValue(fieldName, out object value)) return (T)EntityValues.Empty(typeof(T));
            if (value is XElement stored) Values[fieldName] = value = EntityValues.Read(stored, typeof(T));
            return (T)value;
        }

        public T Get<T>(Field field) => Get<T>(field.FieldName);

        public void Set<T>(string fieldName, T value) => Values[fieldName] = value;

        public void Set<T>(Field field, T value) => Set(field.FieldName, value);

        internal Entity Copy()
        {
            var copy = new Entity(SchemaGUID) { Schema = Schema ?? Schema.Lookup(SchemaGUID) };
            foreach (var pair in Values) copy.Values[pair.Key] = pair.Value;
            return copy;
        }
    }
}
