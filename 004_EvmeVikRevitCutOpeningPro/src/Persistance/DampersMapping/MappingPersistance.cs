using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.ElementUtils.ExtensibleStorageUtils;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping
{
    /// <summary>
    /// The dampers mapping kept as XML in one DataStorage entity of its own schema, like the
    /// dampers collection.
    /// </summary>
    public static class MappingPersistance
    {
        public static String Schema_Name = "CutOpeningDampersMappingSchema";
        public static String FieldName = "CutOpeningDampersMappingField";
        public static String Schema_Documentation = "Schema for the mapping of hosting types to fire damper types";
        public static String Schema_GUID = "6B1E4C0A-8F7D-4E52-9A63-2C8D5F1B7E34";

        public static Schema GetOrCreateSchema()
        {
            return SchemaUtils.GetOrCreateSchema(Schema_Name, new Guid(Schema_GUID), FieldName, Schema_Documentation);
        }

        /// <summary>Null when the document holds no mapping or it cannot be read.</summary>
        public static MappingInfo ReadDampertMappingInfoForDocument(Document doc)
        {
            try
            {
                Entity entity = EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.GetSchemaEntity(doc, GetOrCreateSchema());
                if (entity == null || !entity.IsValid())
                {
                    return null;
                }
                return EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(entity.Get<string>(FieldName), typeof(MappingInfo), true) as MappingInfo;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Replaces the stored mapping with this one. The caller must have
        /// an open transaction.
        /// </summary>
        public static void WriteElementPairCollectionForDocument(Document doc, MappingInfo mappingInfo)
        {
            Schema schema = GetOrCreateSchema();
            EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.DeleteDataStorageElementsForSchema(doc, schema);
            var entity = new Entity(schema);
            entity.Set<string>(FieldName, EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(mappingInfo));
            DataStorage.Create(doc).SetEntity(entity);
        }
    }
}
