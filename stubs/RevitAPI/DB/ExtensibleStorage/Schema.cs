// Stand-in for the Revit API: a schema of entity fields; built schemas, and those read from a model
// file that the session did not have, are kept for the session.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Built = new Dictionary<Guid, Schema>();
        private readonly List<Field> _fields;

        internal Schema(Guid guid, string schemaName, List<Field> fields)
        {
            GUID = guid;
            SchemaName = schemaName;
            _fields = fields;
        }

        public Guid GUID { get; }
        internal string SchemaName { get; }
        internal IEnumerable<Field> Fields => _fields;

        internal static Schema Register(Schema schema)
        {
            lock (Built)
            {
                if (Built.ContainsKey(schema.GUID)) throw new ArgumentException("A schema with this GUID already exists.");
                return Built[schema.GUID] = schema;
            }
        }

        public static Schema Lookup(Guid guid)
        {
            lock (Built) return Built.TryGetValue(guid, out Schema schema) ? schema : null;
        }

        public Field GetField(string fieldName) => _fields.FirstOrDefault(f => f.FieldName == fieldName);
    }
}
