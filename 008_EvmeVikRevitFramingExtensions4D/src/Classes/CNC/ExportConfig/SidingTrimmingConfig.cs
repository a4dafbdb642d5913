/*
 * Stores siding trimming settings as one item per trimming case. Each item holds an on/off flag, a
 * control code, a command code, a tilt angle and a blocked-area offset. The group also has a flag
 * for merging close-loop blocked areas. InitNew seeds six enabled items, GetConfig returns the
 * item for one case, and the utility class supplies localized captions and position labels.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class SidingTrimmingConfig : UiGroupCaption
    {
        private bool _mergeCloseLoopBlockedAreas;

        public List<SidingTrimmingConfigItem> ConfigItems
        {
            get => _configItems;
            set => _configItems = value;
        }

        

        public bool MergeCloseLoopBlockedAreas
        {
            get => _mergeCloseLoopBlockedAreas;
            set => _mergeCloseLoopBlockedAreas = value;
        }

        /// <summary>
        /// The three opening-edge cases default to control code 121 and the three panel-end cases
        /// to 211. All six use PSG with tilt 0, and their BlockedAreaOffset stays 0.
        /// MergeCloseLoopBlockedAreas stays false.
        /// </summary>
        public static SidingTrimmingConfig InitNew()
        {
            var retVal = new SidingTrimmingConfig
            {
                ConfigItems =
                {
                    new SidingTrimmingConfigItem(SidingTrimmingType.OpeningTopEdge_Nr1, true, 121,
                        TrimmingOperationType.PSG, 0),
                    new SidingTrimmingConfigItem(SidingTrimmingType.OpeningSideEdges_Nr2, true, 121,
                        TrimmingOperationType.PSG, 0),
                    new SidingTrimmingConfigItem(SidingTrimmingType.OpeningBottomEdge_Nr3, true, 121,
                        TrimmingOperationType.PSG, 0),
                    new SidingTrimmingConfigItem(SidingTrimmingType.VerticalPanelTopEnd_Nr4, true, 211,
                        TrimmingOperationType.PSG, 0),
                    new SidingTrimmingConfigItem(SidingTrimmingType.VerticalPanelBottomEnd_Nr5, true, 211,
                        TrimmingOperationType.PSG, 0),
                    new SidingTrimmingConfigItem(SidingTrimmingType.HorizontalPanelEnds, true, 211,
                        TrimmingOperationType.PSG, 0)
                }
            };

            return retVal;
        }

        /// <summary>
        /// Must already exist when InitNew's collection initializer calls Add on it.
        /// </summary>
        private List<SidingTrimmingConfigItem> _configItems = new List<SidingTrimmingConfigItem>();

        public SidingTrimmingConfig()
        {
        }

        /// <summary>
        /// Returns the first item with the given trimming type, or null when no item matches, so
        /// callers must check for null. Throws if ConfigItems has been set to null.
        /// </summary>
        public SidingTrimmingConfigItem GetConfig(SidingTrimmingType configType)
        {
            return ConfigItems.Find(x => x.TrimmingType == configType);
        }
    }

    public class SidingTrimmingConfigItem
    {
        private SidingTrimmingType _trimmingType;

        public SidingTrimmingType TrimmingType
        {
            get => _trimmingType;
            set => _trimmingType = value;
        }

        public bool Perform { get; set; }

        public int ControlCode { get; set; }

        public TrimmingOperationType CommandCode { get; set; }

        public double TiltAngle { get; set; }

        public double BlockedAreaOffset { get; set; }


        /// <summary>
        /// Both labels are derived from TrimmingType for display and kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public string SidingTrimmingTypeCaption => TrimmingType.GetCaption();

        [XmlIgnore]
        public string SidingTrimmingTypePosition => TrimmingType.GetPossition();

        public SidingTrimmingConfigItem()
        {
        }

        /// <summary>
        /// BlockedAreaOffset is not a parameter and stays 0 until it is set separately.
        /// </summary>
        public SidingTrimmingConfigItem(SidingTrimmingType nailingOffsetType, bool perform, int controlCode,
            TrimmingOperationType commandCode, double tiltAngle)
        {
            this._trimmingType = nailingOffsetType;
            Perform = perform;
            ControlCode = controlCode;
            CommandCode = commandCode;
            TiltAngle = tiltAngle;
        }
    }

    public static class SidingTrimmingTypeUtils
    {
        /// <summary>
        /// Each case passes a resource key and English fallback text to
        /// FramingLocalizationUtils.GetString; unhandled values return the marker string.
        /// </summary>
        public static string GetCaption(this SidingTrimmingType offsetType)
        {
            switch (offsetType)
            {
                case SidingTrimmingType.OpeningTopEdge_Nr1:
                    return FramingLocalizationUtils.GetString("globalCaptionCncOpeningTopEdge_Nr1",
                        "Opening Top Edge");
                case SidingTrimmingType.OpeningSideEdges_Nr2:
                    return FramingLocalizationUtils.GetString("globalCaptionCncOpeningSideEdges_Nr2",
                        "Opening Side Edges");
                case SidingTrimmingType.OpeningBottomEdge_Nr3:
                    return FramingLocalizationUtils.GetString("globalCaptionCncOpeningBottomEdge_Nr3",
                        "Opening Bottom Edge");
                case SidingTrimmingType.VerticalPanelTopEnd_Nr4:
                    return FramingLocalizationUtils.GetString("globalCaptionCncVerticalPanelTopEnd_Nr4",
                        "Vertical Panel Top End");
                case SidingTrimmingType.VerticalPanelBottomEnd_Nr5:
                    return FramingLocalizationUtils.GetString("globalCaptionCncVerticalPanelBottomEnd_Nr5",
                        "Vertical Panel Bottom End");
                case SidingTrimmingType.HorizontalPanelEnds:
                    return FramingLocalizationUtils.GetString("globalCaptionCncHorizontalPanelEnds",
                        "Horizontal Panel Ends");
            }

            return "--No Translation--";
        }

        /// <summary>
        /// Only the five _Nr cases get a digit. HorizontalPanelEnds has no case here, so its
        /// position label is "-" even though it has a caption.
        /// </summary>
        public static string GetPossition(this SidingTrimmingType offsetType)
        {
            switch (offsetType)
            {
                case SidingTrimmingType.OpeningTopEdge_Nr1:
                    return "1";
                case SidingTrimmingType.OpeningSideEdges_Nr2:
                    return "2";
                case SidingTrimmingType.OpeningBottomEdge_Nr3:
                    return "3";
                case SidingTrimmingType.VerticalPanelTopEnd_Nr4:
                    return "4";
                case SidingTrimmingType.VerticalPanelBottomEnd_Nr5:
                    return "5";
            }

            return "-";
        }
    }
}
