/*
 * Holds membrane nailing settings as a list of per-edge items. Each item says whether nailing runs
 * on that edge and gives its edge offset, nail spacing and device index. InitNew seeds two items
 * that share the same offset and spacing, and the GetPossition extension turns each edge type into
 * the position label shown next to it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class MembraneNailingConfig : UiGroupCaption
    {
        public List<MembraneNailingConfigItem> ConfigItems
        {
            get => _configItems;
            set => _configItems = value;
        }

        public static MembraneNailingConfig InitNew()
        {
            // The spacing default below is exactly twice this offset default.
            double defaultOffset = 0.0820209973;
            double defaultSpacing = 0.1640419947;
            // Adds to the list made by the _configItems field initializer. That initializer runs
            // before this object initializer even though the field is declared further down.
            // Top-edge nailing starts enabled and vertical-edge nailing disabled, and both use
            // device index 10.
            var retVal = new MembraneNailingConfig
            {
                ConfigItems =
                {
                    new MembraneNailingConfigItem(MembraneNailingOffsetType.FromTopEdge_Nr1, true
                        , defaultOffset
                        , defaultSpacing
                        , 10
                    ),
                    new MembraneNailingConfigItem(MembraneNailingOffsetType.VerticalEdge_Nr2, false
                        , defaultOffset
                        , defaultSpacing
                        , 10
                    ),
                }
            };

            return retVal;
        }

        private List<MembraneNailingConfigItem> _configItems = new List<MembraneNailingConfigItem>();

        public MembraneNailingConfig()
        {
        }
    }

    public class MembraneNailingConfigItem
    {
        private MembraneNailingOffsetType _nailingOffsetType;

        public MembraneNailingOffsetType NailingOffsetType
        {
            get => _nailingOffsetType;
            set => _nailingOffsetType = value;
        }

        public bool Perform { get; set; }

        public double OffsetFromEdge { get; set; }

        public double NailingSpacing { get; set; }

        public int NailingDeviceIndex { get; set; }


        [XmlIgnore]
        public string MembraneNailingOffsetTypeCaption => "";

        [XmlIgnore]
        public string MembraneNailingOffsetTypePosition => NailingOffsetType.GetPossition();

        public MembraneNailingConfigItem()
        {
        }

        public MembraneNailingConfigItem(MembraneNailingOffsetType nailingOffsetType, bool perform, double offsetFromEdge,
            double nailingSpacing, int nailingTypeDevice)
        {
            this._nailingOffsetType = nailingOffsetType;
            Perform = perform;
            OffsetFromEdge = offsetFromEdge;
            NailingSpacing = nailingSpacing;
            NailingDeviceIndex = nailingTypeDevice;
        }
    }

    public static class MembraneNailingOffsetTypeUtils
    {
        /// <summary>
        /// Maps the two handled edge types to "1" and "2"; every other value returns "-".
        /// </summary>
        public static string GetPossition(this MembraneNailingOffsetType offsetType)
        {
            switch (offsetType)
            {
                case MembraneNailingOffsetType.FromTopEdge_Nr1:
                    return "1";
                case MembraneNailingOffsetType.VerticalEdge_Nr2:
                    return "2";
            }

            return "-";
        }
    }
}
