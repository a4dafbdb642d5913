using System;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace EvmeVik.ElementUtils.ExtensibleStorageUtils
{
    /// <summary>
    /// Finds or builds the extensible-storage schemas the tools keep their data in.
    /// </summary>
    public static class SchemaUtils
    {
        /// <summary>
        /// The schema of this id; built with one text field of the given name when it does not
        /// exist yet.
        /// </summary>
        public static Schema GetOrCreateSchema(string schemaName, Guid guid, string fieldName, string documentation)
        {
            Schema schema = Schema.Lookup(guid);
            if (schema != null)
                return schema;
            var builder = new SchemaBuilder(guid);
            builder.SetSchemaName(schemaName);
            builder.SetDocumentation(documentation);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.AddSimpleField(fieldName, typeof(string));
            return builder.Finish();
        }
    }
}
