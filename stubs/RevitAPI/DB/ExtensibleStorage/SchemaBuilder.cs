// Stand-in for the Revit API: builds a schema; Finish registers it for Schema.Lookup.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly List<Field> _fields = new List<Field>();
        private string _name;

        public SchemaBuilder(Guid guid)
        {
            _guid = guid;
        }

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            _name = schemaName;
            return this;
        }

        /// <summary>
        /// These setters ignore their arguments, so the access levels, vendor id and documentation
        /// are not stored; Revit keeps them on the finished schema.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;

        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => this;

        public SchemaBuilder SetVendorId(string vendorId) => this;

        public SchemaBuilder SetDocumentation(string documentation) => this;

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(new Field(fieldName, null, fieldType));

        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(new Field(fieldName, keyType, valueType));

        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(new Field(fieldName, null, fieldType));

        private FieldBuilder Add(Field field)
        {
            _fields.Add(field);
            return new FieldBuilder(field);
        }

        public Schema Finish() => Schema.Register(new Schema(_guid, _name, _fields));
    }
}
