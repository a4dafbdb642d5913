/*
 * Stores a uid-carrying identity on Revit elements through extensible storage and reads it back.
 * The identity serializes itself to XML and writes the result into a string-to-string map field of
 * a schema identified by a fixed GUID. The map entry's key is the same as the field name. Writing
 * creates the schema if it is not yet registered. Reading only looks the schema up, so when the
 * schema is not registered the read returns null. Failures on either side are absorbed, which
 * means a failed write leaves nothing stored and a failed read yields null.
 */
using Ac.ProgressBar;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.DetailViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssemblyViewsDataManager;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using am = EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.MakeshiftAssemblyIdentityPersistance;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MessageBoxExV01;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.NamesAndParameter;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Test;
using CsvHelper;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.ProgressBarDialog;
using EvmeVik.Geometry;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ControlDimensions;
using Visibility = System.Windows.Visibility;
using EvmeVik.Common.Presenters;
using EvmeVik.Revit.FramingExtensions4D.Classes.ProgressBarDialog.base01;
using System.Windows;
using System.Runtime.CompilerServices;
using EvmeVik.Repository;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.Messages;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.AsyncAssemblyCreate;
using EvmeVik.GlobalConstants;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using System.ComponentModel.Design.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Identity record whose only state is the uid string, and the whole object is serialized as
    /// XML.
    /// </summary>
    public class MakeshiftAssemblyIdentity
    {
        string _uid;
        public string Uid { get => _uid; set => _uid = value; }

        public MakeshiftAssemblyIdentity()
        {
        }

        public MakeshiftAssemblyIdentity(string uid)
        {
            _uid = uid;
        }


        /// <summary>
        /// When the element already has an entity, that entity and its map are reused, so that
        /// other keys in the map survive and only the entry under FieldName is replaced or added.
        /// SetEntity changes the element, so the call only takes effect inside an open transaction.
        /// </summary>
        public void PersistOn(Element element)
        {
            try
            {
                var schema = am.GetOrCreateSchema();
                if (schema != null)
                {
                    var entity = new Entity(schema);
                    var availableEntity = element.GetEntity(schema);
                    IDictionary<string, string> storedvalues = new Dictionary<string, string>();
                    var field = schema.GetField(am.FieldName);
                    if (availableEntity.IsValid())
                    {
                        entity = availableEntity;
                        storedvalues = entity.Get<IDictionary<string, string>>(field);
                    }

                    // The key is checked first because Dictionary.Add throws on a key that is
                    // already present.
                    if (storedvalues.ContainsKey(am.FieldName))
                        storedvalues[am.FieldName] = EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(this);
                    else
                        storedvalues.Add(am.FieldName, EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(this));
                    entity.Set(field, storedvalues);
                    element.SetEntity(entity);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns null in each of these cases: a null element, an unregistered schema, an invalid
        /// entity, a missing map entry, or XML that does not deserialize.
        /// </summary>
        public static MakeshiftAssemblyIdentity GetPersisted(Element element)
        {
            MakeshiftAssemblyIdentity res = null;

            try
            {
                if (element != null)
                {
                    var schema = am.GetSchema();
                    if (schema != null)
                    {
                        var entity = element.GetEntity(schema);
                        if (entity != null)
                        {
                            if (entity.IsValid())
                            {
                                // The map is read by field name. A missing key then throws in the
                                // indexer below, and the inner catch turns that into a null
                                // result.
                                var storedvalues = entity.Get<IDictionary<string, string>>(am.FieldName);
                                try
                                {
                                    res = EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(storedvalues[am.FieldName], typeof(MakeshiftAssemblyIdentity), true) as MakeshiftAssemblyIdentity;
                                }
                                catch { }
                            }

                        }
                    }
                }
            }
            catch { }
            return res;
        }
    }

    public static class MakeshiftAssemblyIdentityPersistance
    {
        /// <summary>
        /// Both lookup and creation use this GUID, so data written under one GUID is not found
        /// under another.
        /// </summary>
        static Guid _schemaGuid = Guid.Parse("{FAFD3B95-93D0-4B36-AA2A-51E04A5C4917}");
        public static string FieldName => _fieldName;
        private static string _schemaName = "t4r_MakeshiftAssemblyInfo";
        private static string _documentation = "Schema for view sections created with t4r tools.";
        private static string _fieldName = "Info";
        /// <summary>
        /// Assigning SchemaGuid redirects every later lookup and creation to the new GUID.
        /// </summary>
        public static Guid SchemaGuid { get => _schemaGuid; set => _schemaGuid = value; }

        /// <summary>
        /// Defines public read and write access and a single map field of string to string, with
        /// the same documentation text on both the schema and the field.
        /// </summary>
        static Schema CreateSchema()
        {
            var schemaBuilder = new SchemaBuilder(_schemaGuid);
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
            schemaBuilder.SetVendorId("NORSATIA");
            schemaBuilder.SetSchemaName(_schemaName);
            if (_documentation != null) schemaBuilder.SetDocumentation(_documentation);
            schemaBuilder.AddMapField(_fieldName, typeof(string), typeof(string)).SetDocumentation(_documentation);
            return schemaBuilder.Finish();
        }

        /// <summary>
        /// Performs a lookup only and never registers the schema, so the result is null until a
        /// write has created it.
        /// </summary>
        public static Schema GetSchema()
        {
            try
            {
                return Schema.Lookup(_schemaGuid);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Creates the schema only when the lookup finds none, so repeated calls reuse the
        /// registered schema.
        /// </summary>
        public static Schema GetOrCreateSchema()
        {
            try
            {
                var schema = Schema.Lookup(_schemaGuid);
                if (schema == null) 
                    schema = CreateSchema();
                return schema;
            }
            catch { }
            return null;
        }


    }
}
