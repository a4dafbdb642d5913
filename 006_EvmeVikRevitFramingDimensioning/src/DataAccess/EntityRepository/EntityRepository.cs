using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository
{
    /// <summary>
    /// Items kept in the extensible storage of one element, in the schema's map field "name": the
    /// key is the item's id, the value the item (a string as it is, any other type as XML).
    /// </summary>
    public class EntityRepository<T>
    {
        private const string FieldName = "name";
        private readonly IProvider<Element> _elementProvider;
        private readonly IProvider<Schema> _schemaProvider;
        private readonly Func<T, Guid> _idSelector;

        /// <summary>
        /// Kept in the dimension schema: on a dimension or a measured element, the ids of the
        /// groups it belongs to.
        /// </summary>
        public EntityRepository(IProvider<Element> elementProvider, Func<T, Guid> idSelector)
            : this(elementProvider, new DimensionSchemaProvider(new SchemaFactory("DimensionRepository")), idSelector)
        {
        }

        public EntityRepository(IProvider<Element> elementProvider, IProvider<Schema> schemaProvider, Func<T, Guid> idSelector)
        {
            _elementProvider = elementProvider;
            _schemaProvider = schemaProvider;
            _idSelector = idSelector;
        }

        public List<T> Get() => Read().Values.Select(Deserialize).ToList();

        public Maybe<T> Get(string id) =>
            Guid.TryParse(id, out Guid key) && Read().TryGetValue(key, out string value) ? Maybe<T>.Some(Deserialize(value)) : Maybe<T>.None();

        public void Save(T item)
        {
            IDictionary<Guid, string> map = Read();
            map[_idSelector(item)] = Serialize(item);
            Write(map);
        }

        /// <summary>
        /// Removes the item from the element's storage; the derived repositories also delete the
        /// elements the item holds.
        /// </summary>
        public virtual void Delete(Guid id)
        {
            IDictionary<Guid, string> map = Read();
            if (map.Remove(id))
                Write(map);
        }

        protected Element Element => _elementProvider.Provide();

        private IDictionary<Guid, string> Read()
        {
            Entity entity = Element.GetEntity(_schemaProvider.Provide());
            return entity.IsValid()
                ? new Dictionary<Guid, string>(entity.Get<IDictionary<Guid, string>>(FieldName))
                : new Dictionary<Guid, string>();
        }

        private void Write(IDictionary<Guid, string> map)
        {
            var entity = new Entity(_schemaProvider.Provide());
            entity.Set<IDictionary<Guid, string>>(FieldName, map);
            Element.SetEntity(entity);
        }

        private static string Serialize(T item)
        {
            return item is string text ? text : EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(item);
        }

        private static T Deserialize(string value)
        {
            return typeof(T) == typeof(string) ? (T)(object)value : (T)EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(value, typeof(T));
        }
    }
}
