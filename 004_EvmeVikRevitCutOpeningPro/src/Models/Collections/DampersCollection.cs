/*
 * Stores a list of ElementPair objects as one XML string in a Revit extensible-storage entity, and
 * keeps a single DataStorage element for this schema. SaveElementPairs reads the stored list and
 * passes it with the new pairs to ModelDataAnalyzerOld.UpdateElementPairEntries. It then writes
 * the result back through an instance that exists only to be serialized, and
 * ReadElementPairCollectionForDocument turns the string back into the list. Reading and writing
 * share the static schema values, and because the write path changes the document, Revit requires
 * an open transaction for it.
 */
using EvmeVik.ElementUtils.ExtensibleStorageUtils;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities;
using EvmeVik.Utilities.SerializationUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.Models.Collections
{
    public class DampersCollection
    {
        /// <summary>
        /// Never returns null: an unset or null backing list is replaced by a new empty list the
        /// first time it is read.
        /// </summary>
        public List<ElementPair> ElementPairs
        {
            get
            {
                if (_elementPairs == null)
                {
                    _elementPairs = new List<ElementPair>();
                }

                return _elementPairs;
            }

            set
            {
                _elementPairs = value;
            }
        }

        private List<ElementPair> _elementPairs;

        public DampersCollection()
        {

        }
        public DampersCollection(List<ElementPair> elementPairs)
        {
            ElementPairs = elementPairs;
        }
        /// <summary>
        /// Null or empty input does nothing. The stored list is passed by ref because
        /// UpdateElementPairEntries may replace it, and a null result becomes an empty list so the
        /// write still happens.
        /// </summary>
        public static void SaveElementPairs(Document doc, List<ElementPair> elementPairs)
        {
            if (!elementPairs.IsNullOrEmptyIList())
            {
                var oldElemPairs = ReadElementPairCollectionForDocument(doc);

                ModelDataAnalyzerOld.UpdateElementPairEntries(elementPairs, ref oldElemPairs);

                if (oldElemPairs.IsNullOrEmptyIList())
                {
                    oldElemPairs = new List<ElementPair>();
                }


                DampersCollection fdep = new DampersCollection(oldElemPairs);
                fdep.WriteElementPairCollectionForDocument(doc);
            }
        }
        /// <summary>
        /// Gives null for a missing or invalid entity, for XML that does not deserialize to
        /// DampersCollection, or for any exception, since the catch swallows everything.
        /// </summary>
        public static List<ElementPair> ReadElementPairCollectionForDocument(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                Entity schemaEntity = GetSchemaEntity(doc);

                if (schemaEntity == null || !schemaEntity.IsValid()) return null;

                DampersCollection fdep = EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(schemaEntity.Get<string>(FieldName), typeof(DampersCollection), true) as DampersCollection;

                if (fdep != null)
                {
                    return fdep.ElementPairs;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Data saved under another GUID or field name is not found by the readers here.
        /// </summary>
        [XmlIgnore] public static String Schema_Name = "CutOpeningDampertsDataSchema";
        [XmlIgnore] public static String FieldName = "CutOpeningDampersDataField";
        [XmlIgnore] public static String Schema_Documentation = "Schema for Fire Dampers and accosiated Element Support";
        [XmlIgnore] public static String Schema_GUID = "24517C5D-5F06-42FE-A457-2FB035F7974D";

        public static Schema GetOrCreateSchema()
        {
            return SchemaUtils.GetOrCreateSchema(Schema_Name, new Guid(Schema_GUID), FieldName, Schema_Documentation); ;
        }

        /// <summary>
        /// Reuses the DataStorage that already holds this schema when there is one, so repeated
        /// saves overwrite one entity instead of adding elements.
        /// </summary>
        public void WriteElementPairCollectionForDocument(Document doc)
        {
            DataStorage dataStore = GetSettingsDataStorage(doc);

            if (dataStore == null)
            {
                dataStore = Autodesk.Revit.DB.ExtensibleStorage.DataStorage.Create(doc);
            }

            var entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(GetOrCreateSchema());

            entity.Set<string>(FieldName, EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(this));

            dataStore.SetEntity(entity);
        }

        /// <summary>
        /// Returns the first DataStorage whose entity matches Schema_GUID, or null if none does.
        /// The comparison is in lowercase because Guid.ToString gives lowercase and the constant is
        /// uppercase.
        /// </summary>
        private DataStorage GetSettingsDataStorage(Document doc)
        {
            DataStorage settingsReturn = null;

            var v = new FilteredElementCollector(doc)
                .OfClass(typeof(DataStorage));

            foreach (DataStorage a in v)
            {
                Entity entity = a.GetEntity(GetOrCreateSchema());

                if (entity != null)
                {
                    if (entity == null || entity.IsValid())
                    {
                        if (entity.SchemaGUID.ToString().ToLower() == Schema_GUID.ToString().ToLower())
                        {
                            return a;
                        }
                    }
                }
            }

            return settingsReturn;
        }

        public static Entity GetSchemaEntity(Autodesk.Revit.DB.Document doc)
        {
            Schema schema = GetOrCreateSchema();
            if (schema == null) return null;
            return EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.GetSchemaEntity(doc, schema);
        }
    }
}
