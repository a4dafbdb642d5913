/*
 * Persists ElementPair lists in Revit extensible storage, spread over several DataStorage elements
 * that each hold an XML-serialized ElementPairCollection of at most 100 pairs. Saving first
 * deletes every DataStorage for the schema and then writes new batches, while reading concatenates
 * the pairs from every valid entity it finds. SaveElementPairsWithUpdateExisting combines both
 * steps: it reads the stored pairs, lets ModelDataAnalyzerOld.UpdateElementPairEntries update them
 * with the new ones, and rewrites everything. OpenXmlFile loads the same collection format, or a
 * bare pair list, from a file on disk.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.CutOpeningPro.Services;
using EvmeVik.GlobalConstants;
using EvmeVik.Utilities;
using EvmeVik.Utilities.SerializationUtils;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;

namespace EvmeVik.Revit.CutOpeningPro.Models.Collections
{
    public class ElementPairCollection
    {
        public string CutOpeningXMLVersion { get { return _cutOpeningXMLVersion; } set { _cutOpeningXMLVersion = value; } }
        private string _cutOpeningXMLVersion = "1.0"; //hard-coded XML supported version for this CutOpening tool instance.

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

        public ElementPairCollection()
        {

        }

        public ElementPairCollection(List<ElementPair> elementPairs)
        {
            ElementPairs = elementPairs;
        }

        /// <summary>
        /// The wrapper format is tried first, and the file is read again as a bare
        /// List&lt;ElementPair&gt; only when that attempt yields null. Any exception, including one
        /// from the first attempt, returns null without trying the second format.
        /// </summary>
        public static List<ElementPair> OpenXmlFile(string filePath)
        {
            try
            {
                ElementPairCollection result = AppDomainUtils.ApplicationData.DeserializeXmlFromPath(typeof(ElementPairCollection), filePath, false) as ElementPairCollection;
                if (result != null)
                    return result.ElementPairs;
                else
                    return AppDomainUtils.ApplicationData.DeserializeXmlFromPath(typeof(List<ElementPair>), filePath, false) as List<ElementPair>;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Because rethrowOnError is set, a storage read failure throws here, which stops the save
        /// before SavePairs deletes the stored data.
        /// </summary>
        public static void SaveElementPairsWithUpdateExisting(Autodesk.Revit.DB.Document doc, List<ElementPair> elementPairs)
        {
            List<ElementPair> oldElemPairs = ReadElementPairCollectionForDocument(doc, true);
            ModelDataAnalyzerOld.UpdateElementPairEntries(elementPairs, ref oldElemPairs);

            if (oldElemPairs.IsNullOrEmptyIList())
            {
                oldElemPairs = new List<ElementPair>();
            }                    

            SavePairs(doc, oldElemPairs);
        }

        /// <summary>
        /// All existing storage for the schema is removed first, because reading concatenates every
        /// entity and leftover storage would duplicate pairs. A null or empty list still writes one
        /// entity holding an empty collection.
        /// </summary>
        public static void SavePairs(Autodesk.Revit.DB.Document doc, List<ElementPair> existingPairs)
        {
            try
            {
                var v = GetOrCreateSchema();

                if (v != null)
                {
                    EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.DeleteDataStorageElementsForSchema(doc, v);
                }
            }
            catch { }

            if (existingPairs.IsNullOrEmptyIList())
            {
                var elemPairCollection = new ElementPairCollection(existingPairs);
                elemPairCollection.WriteElementPairCollectionForDocument(doc);
            }
            else
            {
                var docbatchList = new List<ElementPair>();

                for (var i = 0; i < existingPairs.Count; i++)
                {
                    docbatchList.Add(existingPairs[i]);
                    // A batch is flushed at index 0, then at every multiple of 100, and at the
                    // last index. For 250 pairs that gives batches of 1, 100, 100 and 49 pairs,
                    // each in its own new DataStorage element.
                    if (i == existingPairs.Count - 1 || i % 100 == 0)
                    {
                        var elemPairCollection = new ElementPairCollection(docbatchList);
                        elemPairCollection.WriteElementPairCollectionForDocument(doc);

                        docbatchList = new List<ElementPair>();
                    }
                }
            }
        }

        public static List<ElementPair> ReadElementPairCollectionForDocument(Autodesk.Revit.DB.Document doc)
        {
            return ReadElementPairCollectionForDocument(doc, false);
        }

        /// <summary>
        /// Returns null rather than an empty list when no entity exists or none holds any pairs.
        /// Invalid entities and entities whose XML does not deserialize are skipped. With
        /// rethrowOnError false, every exception is swallowed and null is returned.
        /// </summary>
        private static List<ElementPair> ReadElementPairCollectionForDocument(Autodesk.Revit.DB.Document doc, bool rethrowOnError)
        {
            try
            {
                var schemaEntites = EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.GetSchemaEntities(doc, GetOrCreateSchema());

                if (!schemaEntites.IsNullOrEmptyIList())
                {
                    List<ElementPair> dataCorpus = new List<ElementPair>();

                    foreach (var entity in schemaEntites)
                    {
                        if (entity != null && entity.IsValid())
                        {
                            var depw = EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(entity.Get<string>(FieldName), typeof(ElementPairCollection), true) as ElementPairCollection;

                            if (depw != null && !depw.ElementPairs.IsNullOrEmptyIList())
                            {
                                dataCorpus.AddRange(depw.ElementPairs);
                            }
                        }
                    }

                    if (!dataCorpus.IsNullOrEmptyIList())
                    {
                        return dataCorpus;
                    }
                }
            }
            catch { if (rethrowOnError) throw; }

            return null;
        }

        [XmlIgnore] public static string Schema_Name = "CutOpeningOpeningsDataSchema";
        [XmlIgnore] public static string FieldName = "CutOpeningOpeningsDataField";
        [XmlIgnore] public static string Schema_Documentation = "Schema for Openings and accosiated Element Support";
        [XmlIgnore] public static string Schema_GUID = "15EBBD59-67F6-4AA6-8A95-44DC0188ADCD";


        public static Autodesk.Revit.DB.ExtensibleStorage.Schema GetOrCreateSchema()
        {
            return EvmeVik.ElementUtils.ExtensibleStorageUtils.SchemaUtils.GetOrCreateSchema(Schema_Name, new Guid(Schema_GUID), FieldName, Schema_Documentation);
        }

        /// <summary>
        /// Always creates a new DataStorage element, so callers must delete the old storage first,
        /// as SavePairs does. Revit requires an open transaction for this.
        /// </summary>
        public void WriteElementPairCollectionForDocument(Autodesk.Revit.DB.Document doc)
        {
            DataStorage dataStore = Autodesk.Revit.DB.ExtensibleStorage.DataStorage.Create(doc);
            var entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(GetOrCreateSchema());

            entity.Set<string>(FieldName, EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(this));

            dataStore.SetEntity(entity);
        }

        /// <summary>
        /// Errors while getting the schema or deleting are swallowed, so a failed delete is silent.
        /// </summary>
        public static void DeleteElementPairsData(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                var v = GetOrCreateSchema();

                if (v != null)
                {
                    EvmeVik.ElementUtils.PersistanceUtils.DataStorageUtils.DeleteDataStorageElementsForSchema(doc, v);
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Reads without rethrowing, so both a read failure and empty storage give null, which is
        /// returned as is.
        /// </summary>
        public static List<ElementPair> ExtractExistingPairsFromDocument(CutDocumentManager docH)
        {
            List<ElementPair> existingPairs = ReadElementPairCollectionForDocument(docH.CurrentProjectDocument);
            if (!existingPairs.IsNullOrEmpty())
            {
                //This checks to see if the openings still exist already and removes the pair if they do not
                existingPairs.RemoveAll(x => docH.GetOpening(x) == null);
            }
            return existingPairs;
        }
    }
}
