using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.ExtensibleStorageUtils;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// What a workshop view was made from, kept on the view (extensible storage, as XML): its view
    /// kind, layer, template and the configuration item itself. View ids change between sessions,
    /// so the workshop tools find a view's configuration item through this.
    /// </summary>
    public class AssemblyViewInfo
    {
        private static readonly Guid SchemaGuid = new Guid("6f0b5d1e-8c4a-4e43-9a57-3b1e2f0a7c11");
        private const string FieldName = "AssemblyViewInfo";

        public AssemblyViewInfo()
        {
        }

        public AssemblyViewInfo(IViewConfigItem configItem, bool isMakeshiftAssembly)
        {
            AssemblyViewConfigItem = configItem;
            AssemblieViewType = configItem.AssemblieViewType;
            LayerType = configItem.LayerType;
            ViewTemplateId = configItem.ViewTemplate?.ViewTemplateID ?? -1;
            IsMakeshiftAssembly = isMakeshiftAssembly;
        }

        public RevitAssemblyViewType AssemblieViewType { get; set; }

        public FrameLayerType LayerType { get; set; }

        /// <summary>
        /// The id of the view template the item named when the view was made; -1 for none.
        /// </summary>
        public int ViewTemplateId { get; set; } = -1;

        /// <summary>
        /// True for views of a makeshift assembly (free section views around the host).
        /// </summary>
        public bool IsMakeshiftAssembly { get; set; }

        [XmlIgnore]
        public IViewConfigItem AssemblyViewConfigItem { get; set; }

        /// <summary>
        /// The type and XML of AssemblyViewConfigItem, so the item comes back with the info.
        /// </summary>
        public string ConfigItemType { get; set; }

        public string ConfigItemXml { get; set; }

        public void PersistOn(View view)
        {
            if (AssemblyViewConfigItem != null)
            {
                ConfigItemType = AssemblyViewConfigItem.GetType().AssemblyQualifiedName;
                ConfigItemXml = Serializer.SerializeXml(AssemblyViewConfigItem);
            }
            var schema = GetSchema();
            var entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);
            entity.Set(FieldName, Serializer.SerializeXml(this));
            view.SetEntity(entity);
        }

        /// <summary>
        /// The info kept on the view; null when the view has none (not a workshop view) or it
        /// cannot be read.
        /// </summary>
        public static AssemblyViewInfo GetPersisted(View view)
        {
            try
            {
                var entity = view?.GetEntity(GetSchema());
                if (entity == null || !entity.IsValid())
                {
                    return null;
                }
                var xml = entity.Get<string>(FieldName);
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }
                var info = (AssemblyViewInfo)EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(xml, typeof(AssemblyViewInfo));
                var itemType = string.IsNullOrEmpty(info.ConfigItemType) ? null : Type.GetType(info.ConfigItemType);
                if (itemType != null && !string.IsNullOrEmpty(info.ConfigItemXml))
                {
                    info.AssemblyViewConfigItem = EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(info.ConfigItemXml, itemType) as IViewConfigItem;
                }
                return info;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The name of the template the view was made with, among the given templates; "" for
        /// none or one the list does not hold.
        /// </summary>
        public string GetViewTemplateName(Document doc, List<ElementAndIdAndName> allTemplates)
        {
            if (ViewTemplateId == -1)
            {
                return "";
            }
            return allTemplates?.FirstOrDefault(x => x.ElementID.IntegerValue == ViewTemplateId)?.Name
                ?? doc?.GetElement(new ElementId(ViewTemplateId))?.Name ?? "";
        }

        private static Autodesk.Revit.DB.ExtensibleStorage.Schema GetSchema()
        {
            return SchemaUtils.GetOrCreateSchema("EvmeVikAssemblyViewInfo", SchemaGuid, FieldName, "What a workshop view was made from.");
        }
    }
}
