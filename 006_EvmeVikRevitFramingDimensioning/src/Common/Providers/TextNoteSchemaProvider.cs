/*
 * Gives the extensible storage schema for text note groups. It looks the schema up by its fixed id
 * and creates it through the factory only when the session has none.
 */
using System;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    /// <summary>
    /// The schema text note groups are kept in, on the view.
    /// </summary>
    public class TextNoteSchemaProvider : IProvider<Schema>
    {
        /// <summary>
        /// It must stay unchanged for text note groups saved earlier to be read again. It is also
        /// kept apart from the tag and dimension schema ids.
        /// </summary>
        private static readonly Guid SchemaId = new Guid("6E0B5A34-3C1D-4F4E-9D6B-2B8F1C7A4D02");
        private readonly SchemaFactory _schemaFactory;

        public TextNoteSchemaProvider(SchemaFactory schemaFactory)
        {
            _schemaFactory = schemaFactory;
        }

        /// <summary>
        /// After the first creation in a session, Lookup finds the schema, so the factory runs only
        /// once per id.
        /// </summary>
        public Schema Provide() => Schema.Lookup(SchemaId) ?? _schemaFactory.Create(SchemaId);
    }
}
