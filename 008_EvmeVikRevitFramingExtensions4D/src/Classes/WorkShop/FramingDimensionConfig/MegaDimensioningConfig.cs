using System;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{
    /// <summary>
    /// One frame dimensioning configuration of the workshop drawings: how the framing front, the
    /// sheeting front, the frame and sheeting top and the nailer views are dimensioned. Stored as
    /// "&lt;name&gt;.xml" in the frame dimensioning configuration folder.
    /// </summary>
    public class MegaDimensioningConfig : BindableBase, IXmlConfigurationBase
    {
        private string _configurationName;

        public string ConfigurationName { get => _configurationName; set => SetProperty(ref _configurationName, value); }

        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public bool IsPedefinedConfig { get; set; }

        [XmlIgnore]
        public bool IsValid { get; set; } = true;

        public ViewDimensioningConfig FramingFrontConfig { get; set; } = new ViewDimensioningConfig();

        public ViewDimensioningConfig SheetingFrontConfig { get; set; } = new ViewDimensioningConfig();

        public ViewDimensioningConfig SheetingTopConfig { get; set; } = new ViewDimensioningConfig();

        public ViewDimensioningConfig NailerConfig { get; set; } = new ViewDimensioningConfig();

        /// <summary>
        /// The other views take the dimension type chosen for the framing front.
        /// </summary>
        public void CopyFramingFrontToOthers()
        {
            var front = FramingFrontConfig.ViewGraphicsConfig.DimensionType;
            foreach (var other in new[] { SheetingFrontConfig, SheetingTopConfig, NailerConfig })
            {
                other.ViewGraphicsConfig.DimensionType.TemplateID = front.TemplateID;
                other.ViewGraphicsConfig.DimensionType.TemplateName = front.TemplateName;
            }
        }

        /// <summary>
        /// Offers the document's dimension types to every view; a stored choice is found again in
        /// the document.
        /// </summary>
        public void InitForDisplayingInForms(Document doc)
        {
            var dimensionTypes = DimensionTypeConfigItem.GetAllDimensionTypesInProject(doc);
            foreach (var view in new[] { FramingFrontConfig, SheetingFrontConfig, SheetingTopConfig, NailerConfig })
            {
                view.ViewGraphicsConfig.DimensionType.SetAllTemplates<DimensionType>(doc, dimensionTypes);
            }
        }

        /// <summary>
        /// Writes the configuration to "&lt;name&gt;.xml"; without a name, under its own
        /// ConfigurationName.
        /// </summary>
        public void Persist(string name)
        {
            string folder = FrameDimensionConfigRepository.GetPathToDimensionConfigurations();
            Directory.CreateDirectory(folder);
            Serializer.SerializeXml(this, Path.Combine(folder, (string.IsNullOrEmpty(name) ? ConfigurationName : name) + ".xml"));
        }
    }
}
