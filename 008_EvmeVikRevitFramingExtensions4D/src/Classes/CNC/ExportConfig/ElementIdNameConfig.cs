/*
 * Maps each host layer type to the kind of identifier used to name its elements, and gives a
 * lookup that falls back to None. InitNew fills the item list with defaults through a collection
 * initializer, and GetIdNameType searches that list by layer type. Each item exposes a localized
 * caption through the GetCaption extension; the caption is kept out of the XML and is used only
 * for display.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class ElementIdNameConfig : UiGroupCaption
    {
        /// <summary>
        /// Created here so that InitNew's collection initializer has a list to fill, since that
        /// initializer calls Add on the existing list instead of replacing it. The setter can still
        /// swap in another list, including null.
        /// </summary>
        private List<ElementIdNameConfigItem> _configItems = new List<ElementIdNameConfigItem>();

        public List<ElementIdNameConfigItem> ConfigItems
        {
            get => _configItems;
            set => _configItems = value;
        }

        /// <summary>
        /// Builds the default table of seven entries. Main and secondary frame use CNCMark;
        /// vertical and horizontal nailers, sheeting and siding use FMSortMark; membrane uses
        /// MaterialName. Layer types not listed here, such as Panel or NailersMarking, resolve to
        /// None through GetIdNameType.
        /// </summary>
        public static ElementIdNameConfig InitNew()
        {
            var retVal = new ElementIdNameConfig
            {
                ConfigItems =
                {
                    new ElementIdNameConfigItem(HostNamingLayerType.MainFrame, ElementIdNameType.CNCMark),
                    new ElementIdNameConfigItem(HostNamingLayerType.SecondaryFrame, ElementIdNameType.CNCMark),
                    new ElementIdNameConfigItem(HostNamingLayerType.VerticalNailer, ElementIdNameType.FMSortMark),

                    new ElementIdNameConfigItem(HostNamingLayerType.HorizontalNailer,
                        ElementIdNameType.FMSortMark),

                    new ElementIdNameConfigItem(HostNamingLayerType.Sheeting, ElementIdNameType.FMSortMark),
                    new ElementIdNameConfigItem(HostNamingLayerType.Siding, ElementIdNameType.FMSortMark),
                    new ElementIdNameConfigItem(HostNamingLayerType.Membrane, ElementIdNameType.MaterialName),
                }
            };

            return retVal;
        }

        public ElementIdNameConfig()
        {
        }

        /// <summary>
        /// Returns the name type of the first item whose layer type matches, so if there are
        /// duplicates only the first one counts. If nothing matches, or ConfigItems has been set to
        /// null and Find throws, the catch swallows the error and None is returned.
        /// </summary>
        public ElementIdNameType GetIdNameType(HostNamingLayerType hostLayerType)
        {
            try
            {
                var foundItem = this.ConfigItems.Find(x => x.HostLayerType == hostLayerType);

                if (foundItem != null)
                {
                    return foundItem.NameType;
                }
            }
            catch
            {
                //ignore
            }

            return ElementIdNameType.None;
        }
    }

    public class ElementIdNameConfigItem
    {
        private HostNamingLayerType _hostLayerType;

        public HostNamingLayerType HostLayerType
        {
            get => _hostLayerType;
            set => _hostLayerType = value;
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer, which then fills the public properties.
        /// </summary>
        public ElementIdNameConfigItem()
        {
        }

        public ElementIdNameType NameType { get; set; }


        /// <summary>
        /// Computed from HostLayerType each time it is read, so it always follows the current layer
        /// type and is not written to the XML.
        /// </summary>
        [XmlIgnore]
        public string LayerTypeCaption => HostLayerType.GetCaption();

        public ElementIdNameConfigItem(HostNamingLayerType hostLayerType,
            ElementIdNameType nameType)
        {
            this._hostLayerType = hostLayerType;
            NameType = nameType;
        }
    }

    public static class HostLayerTypeUtils
    {
        /// <summary>
        /// Each case passes a resource key and English fallback text to
        /// FramingLocalizationUtils.GetString. The Sheeting value is captioned as Sheathing. Any
        /// value without a case, such as an integer cast to the enum, returns the fixed marker
        /// string.
        /// </summary>
        public static string GetCaption(this HostNamingLayerType offsetType)
        {
            switch (offsetType)
            {
                case HostNamingLayerType.MainFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeMainFrame", "Main Frame");
                case HostNamingLayerType.SecondaryFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeSecondaryFrame",
                        "Secondary Frame");
                case HostNamingLayerType.VerticalNailer:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeVerticalNailer",
                        "Vertical Nailer");
                case HostNamingLayerType.HorizontalNailer:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeHorizontalNailer",
                        "Horizontal Nailer");
                case HostNamingLayerType.Siding:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeSiding", "Siding");
                case HostNamingLayerType.VerticalSiding:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeVerticalSiding",
                        "Vertical Siding");
                case HostNamingLayerType.HorizontalSiding:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeHorizontalSiding",
                        "Horizontal Siding");
                case HostNamingLayerType.Sheeting:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeSheeting", "Sheathing");
                case HostNamingLayerType.Membrane:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeMembrane", "Membrane");
                case HostNamingLayerType.NailersMarking:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypeNailersMarking",
                        "Nailer Marking Layer");
                case HostNamingLayerType.Panel:
                    return FramingLocalizationUtils.GetString("globalCaptionCncLayerTypePanel", "Panel");
            }

            return "--No Translation--";
        }
    }
}
