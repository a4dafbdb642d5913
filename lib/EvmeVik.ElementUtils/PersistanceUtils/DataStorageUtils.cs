using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace EvmeVik.ElementUtils.PersistanceUtils
{
    /// <summary>
    /// Data kept in a document's data storage elements under a schema.
    /// </summary>
    public static class DataStorageUtils
    {
        /// <summary>
        /// The entities of the schema held by the document's data storage elements, in the order
        /// the elements were made.
        /// </summary>
        public static List<Entity> GetSchemaEntities(Document document, Schema schema)
        {
            return GetStorages(document)
                .Select(storage => storage.GetEntity(schema))
                .Where(entity => entity != null && entity.IsValid())
                .ToList();
        }

        /// <summary>
        /// The first entity of the schema in the document's data storage; null when none holds one.
        /// </summary>
        public static Entity GetSchemaEntity(Document document, Schema schema)
        {
            return GetSchemaEntities(document, schema).FirstOrDefault();
        }

        /// <summary>
        /// Deletes the data storage elements that hold an entity of the schema.
        /// </summary>
        public static void DeleteDataStorageElementsForSchema(Document document, Schema schema)
        {
            var ids = GetStorages(document).Where(storage => storage.GetEntity(schema)?.IsValid() == true).Select(storage => storage.Id).ToList();
            if (ids.Count > 0)
                document.Delete(ids);
        }

        private static IEnumerable<DataStorage> GetStorages(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(DataStorage)).Cast<DataStorage>().OrderBy(s => s.Id.IntegerValue);
        }
    }
}
