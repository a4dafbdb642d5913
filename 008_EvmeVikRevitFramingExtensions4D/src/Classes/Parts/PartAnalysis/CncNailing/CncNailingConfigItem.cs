using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// One nailing setting with its value for each of the three sheathing layers: a number (offset,
    /// spacing, device index or switch, as StorageType says), a line position, or the nailers
    /// filter rules of the layer.
    /// </summary>
    public class CncNailingConfigItem
    {
        public CncNailingConfigItem()
        {
        }

        public CncNailingConfigItem(NailingLineOffsetType nailingOffsetType, double firstLayer, double secondLayer, double thirdLayer, StorageEnum storageType = StorageEnum.Double)
        {
            NailingOffsetType = nailingOffsetType;
            FirstLayer = firstLayer;
            SecondLayer = secondLayer;
            ThirdLayer = thirdLayer;
            StorageType = storageType;
        }

        public CncNailingConfigItem(NailingLineOffsetType nailingOffsetType, FilteringRules firstLayer, FilteringRules secondLayer, FilteringRules thirdLayer)
        {
            NailingOffsetType = nailingOffsetType;
            FirstLayerNailersFilterRules = firstLayer;
            SecondLayerNailersFilterRules = secondLayer;
            ThirdLayerNailersFilterRules = thirdLayer;
        }

        public NailingLineOffsetType NailingOffsetType { get; set; }

        public StorageEnum StorageType { get; set; }

        public double FirstLayer { get; set; }

        public double SecondLayer { get; set; }

        public double ThirdLayer { get; set; }

        public NailingLinePosition FirstLayerLayout { get; set; }

        public NailingLinePosition SecondLayerLayout { get; set; }

        public NailingLinePosition ThirdLayerLayout { get; set; }

        public FilteringRules FirstLayerNailersFilterRules { get; set; }

        public FilteringRules SecondLayerNailersFilterRules { get; set; }

        public FilteringRules ThirdLayerNailersFilterRules { get; set; }

        /// <summary>
        /// The nailers filter rules of a sheathing layer (1 to 3); null for other numbers.
        /// </summary>
        public FilteringRules GetFilteringRulesForLayer(int layerNumber)
        {
            switch (layerNumber)
            {
                case 1:
                    return FirstLayerNailersFilterRules;
                case 2:
                    return SecondLayerNailersFilterRules;
                case 3:
                    return ThirdLayerNailersFilterRules;
                default:
                    return null;
            }
        }
    }
}
