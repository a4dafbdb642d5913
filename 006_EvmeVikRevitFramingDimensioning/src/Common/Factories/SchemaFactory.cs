/*
 * Builds Revit extensible-storage schemas under the name passed to the constructor, with public
 * read and write access and one "name" map field keyed by Guid.
 */
using System;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace EvmeVik.Revit.FramingDimensioning.Common.Factories
{
    public class SchemaFactory : IFactory<Schema, Guid>
    {
        private string _name;
        public SchemaFactory(string name)
        {
            _name = name;
        }
        public Schema Create(Guid id)
        {
            // The non-generic form stores string values in the map.
            return Create<string>(id);
        }
        public Schema Create<T>(Guid id)
        {
            var b = new SchemaBuilder(id);
            b.SetReadAccessLevel(AccessLevel.Public);
            b.SetWriteAccessLevel(AccessLevel.Public);
            b.SetSchemaName(_name);
            // Map values take the type argument T.
            b.AddMapField("name", typeof(Guid), typeof(T));

            return b.Finish();
        }
    }
}
