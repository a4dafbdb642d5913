/*
 * Holds the list of nailer marking items, and a factory that creates a configuration with one
 * vertical-nailer entry and one horizontal-nailer entry.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class NailersMarkingConfig : UiGroupCaption
    {
        List<NailersMarkingConfigItem> _configItems = new List<NailersMarkingConfigItem>();

        public List<NailersMarkingConfigItem> ConfigItems { get => _configItems; set => _configItems = value; }


        public static NailersMarkingConfig InitNew()
        {
            // The nested initializer adds to the list the field already holds rather than
            // assigning a new list. Both entries take the same arguments except their layer type.
            NailersMarkingConfig item = new NailersMarkingConfig()
            {
                ConfigItems = 
                {
                    new NailersMarkingConfigItem(MarkingLayerType.VerticalNailers_Nr1, true, 1121, 0d),
                    new NailersMarkingConfigItem(MarkingLayerType.HorizontalNailers_Nr2, true, 1121, 0d)
                }
            };
            return item;
        }
    }
}
