/*
 * Stores structural opening pairs in the Revit document through extensible storage. The pair list
 * is serialized to XML inside a wrapper of this class and kept as one string field of an entity on
 * a DataStorage element. Saving reads what is stored, merges the given pairs into it, deletes the
 * schema's old DataStorage elements and creates a new one. Reading deserializes that string back.
 * Extraction then drops pairs whose window or door is no longer found. Every storage call goes
 * through GetOrCreateSchema, so the schema exists once any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.ElementUtils.ExtensibleStorageUtils;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Models.Collections
{
    /// <summary>
    /// Structural opening pairs (openings for linked windows and doors), kept in one DataStorage
    /// entity under their own schema, apart from the MEP opening and damper pairs.
    /// </summary>
    public class StructuralElementPairCollection
    {
        /// <summary>
        /// These four values build the schema that every read, write and delete goes through.
        /// </summary>
        [XmlIgnore] public static string Schema_Name = "CutOpeningStructuralOpeningsDataSchema";
        [XmlIgnore] public static string FieldName = "CutOpeningStructuralOpeningsDataField";
        [XmlIgnore] public static string Schema_Documentation = "Schema for Structural Openings and accosiated Element Support";
        [XmlIgnore] public static string Schema_GUID = "6B0D2E4A-3C1F-4E7B-9A52-8D4C1F0E7A93";

        /// <summary>
        /// The parameterless constructor lets XmlSerializer rebuild the wrapper from the stored
        /// string.
        /// </summary>
        public StructuralElementPairCollection()
        {
        }

        public StructuralElementPairCollection(List<ElementPair> elementPairs)
        {
            ElementPairs = elementPairs;
        }

        public List<ElementPair> ElementPairs { get; set; } = new List<ElementPair>();

        public static Schema GetOrCreateSchema()
        {
            return SchemaUtils.GetOrCreateSchema(Schema_Name, new Guid(Schema_GUID), FieldName, Schema_Documentation);
        }

        /// <summary>
        /// The pairs are merged into those stored and the whole list is written again; true when
        /// it was written.
        /// </summary>
        public static bool SaveElementPairs(Document doc, List<ElementPair> elementPairs)
        {
            try
            {
                // This is null when nothing is stored or reading fails; the merge receives it by
                // ref, and its result is what gets written.
                List<ElementPair> stored = ReadElementPairCollectionForDocument(doc);
                ElementPairUtils.UpdateElementPairEntries(elementPairs, ref stored);
                // Old DataStorage elements of the schema are removed first, so the new entity is
                // the only one holding the list.
                DeleteElementPairsData(doc);
                Entity entity = new Entity(GetOrCreateSchema());
                entity.Set<string>(FieldName, EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(new StructuralElementPairCollection(stored)));
                // Creating a DataStorage changes the document, which Revit allows only inside an
                // open transaction; otherwise the exception is caught and false is returned.
                DataStorage.Create(doc).SetEntity(entity);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Null when nothing is stored or it cannot be read.
        /// </summary>
        public static List<ElementPair> ReadElementPairCollectionForDocument(Document doc)
        {
            try
            {
                Entity entity = EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.GetSchemaEntity(doc, GetOrCreateSchema());
                // Also null when the entity exists but is not valid.
                if (entity == null || !entity.IsValid())
                {
                    return null;
                }
                // If the string does not deserialize to this type, the as cast gives null, and so
                // does the result.
                return (EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(entity.Get<string>(FieldName), typeof(StructuralElementPairCollection), true) as StructuralElementPairCollection)?.ElementPairs;
            }
            catch
            {
                return null;
            }
        }

        public static void DeleteElementPairsData(Document doc)
        {
            try
            {
                // Any failure is swallowed, so callers cannot tell whether anything was deleted.
                EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.DeleteDataStorageElementsForSchema(doc, GetOrCreateSchema());
            }
            catch
            {
            }
        }

        /// <summary>
        /// The stored pairs whose opening is still in the document.
        /// </summary>
        public static List<ElementPair> ExtractExistingStructuralPairsFromDocument(CutDocumentManager docH)
        {
            // Null when nothing is stored; the null-or-empty check below passes it through
            // unchanged.
            List<ElementPair> pairs = ReadElementPairCollectionForDocument(docH.CurrentProjectDocument);
            if (!pairs.IsNullOrEmpty())
            {
                // Removes, in memory only, the pairs whose window or door GetWindowDoor no longer
                // finds; storage is not rewritten here.
                pairs.RemoveAll(x => docH.GetWindowDoor(x) == null);
            }
            return pairs;
        }
    }
}
