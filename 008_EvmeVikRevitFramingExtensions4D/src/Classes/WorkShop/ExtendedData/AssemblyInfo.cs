using System;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.ExtensibleStorageUtils;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// What a smart assembly was made with, kept on the assembly (extensible storage, as XML): the
    /// workshop configuration and, for an instance configuration, the dimensioning setups that
    /// go with it instead of the document's.
    /// </summary>
    public class AssemblyInfo : AssemblyViewInstanceConfig
    {
        private static readonly Guid SchemaGuid = new Guid("3c7a9e52-41d8-4b6f-8e20-5f1d6b9a0c34");
        private const string FieldName = "AssemblyInfo";

        public void PersistOn(AssemblyInstance assembly)
        {
            var entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(GetSchema());
            entity.Set(FieldName, Serializer.SerializeXml(this));
            assembly.SetEntity(entity);
        }

        /// <summary>
        /// The info kept on the assembly; null when it has none or it cannot be read.
        /// </summary>
        public static AssemblyInfo Get(AssemblyInstance assembly)
        {
            try
            {
                var entity = assembly?.GetEntity(GetSchema());
                var xml = entity != null && entity.IsValid() ? entity.Get<string>(FieldName) : null;
                if (string.IsNullOrEmpty(xml))
                    return null;
                var info = (AssemblyInfo)EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(xml, typeof(AssemblyInfo));
                if (info.Configuration != null)
                    info.Configuration.Doc = assembly.Document;
                return info;
            }
            catch
            {
                return null;
            }
        }

        public static AssemblyInfo GetInstanceConfiguration(AssemblyInstance assembly)
        {
            return Get(assembly);
        }

        /// <summary>
        /// The workshop configuration the assembly was made with; null when it keeps none.
        /// </summary>
        public static DefaultWorkShopmanager GetAssemblyConfiguration(AssemblyInstance assembly)
        {
            return Get(assembly)?.Configuration;
        }

        private static Autodesk.Revit.DB.ExtensibleStorage.Schema GetSchema()
        {
            return SchemaUtils.GetOrCreateSchema("EvmeVikAssemblyInfo", SchemaGuid, FieldName, "What a smart assembly was made with.");
        }
    }
}
