using System;
using System.IO;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Sheets;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Views;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.Base
{
    /// <summary>
    /// A workshop drawing configuration kept as an XML file in the workshop configurations folder
    /// (GLOBAL_PARAMETERS, where AssemblyViewConfigRepository reads): its identity and the templates
    /// its sheets, tags, take-offs and schedules are made from.
    /// </summary>
    [Serializable]
    public abstract class WorkShopmanagerBase : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "Default Configuration";

        public bool IsValid { get; set; } = true;

        public bool IsPedefinedConfig { get; set; }

        public abstract SheetTemplateConfigItem SheetConfig { get; set; }

        public abstract TagTemplateConfigItem TagConfig { get; set; }

        public abstract MaterialTakeOffTemplateConfigItem TakeOffConfig { get; set; }

        public abstract ScheduleTemplateConfigItem ScheduleConfig { get; set; }

        /// <summary>
        /// Writes the configuration as name.xml, or ConfigurationName.xml when no name is given, into
        /// the workshop configurations folder. False when it could not be written.
        /// </summary>
        public bool Persist(string name = "")
        {
            try
            {
                var folder = GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath();
                Directory.CreateDirectory(folder);
                var fileName = (string.IsNullOrWhiteSpace(name) ? ConfigurationName : name) + ".xml";
                ApplicationData.SerializeXmlWithPath(this, Path.Combine(folder, fileName));
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
