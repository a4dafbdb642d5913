/*
 * Holds sheathing trimming settings: a list of per-category items, plus group options for round
 * holes, large round holes, overlapping holes, edge holes, merging blocked areas, nominal width
 * and a rectangular hole trim override. InitNew seeds default items, and AddMissing tops up an
 * existing list with any of four item types it lacks. CombineCurvesForSide maps a curve category
 * to the item that governs it. Each item can return a blocked-area offset by layer number and can
 * be compared field by field with another item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class SheetingTrimmingConfig : UiGroupCaption
    {
        private List<SheetingTrimmingConfigItem> _configItems = new List<SheetingTrimmingConfigItem>();
        private RoundOvelappingHolesOperationType _roundHolesCommandType = RoundOvelappingHolesOperationType.MP;
        private double _largeRoundHolesDiameter = 0.6561679790026247; //200MM
        private RoundOvelappingHolesOperationType _largeRoundHolesCommandType = RoundOvelappingHolesOperationType.MP;
        /// <summary>
        /// Has no initializer, so it starts at the enum's default value, unlike the two MP defaults
        /// above.
        /// </summary>
        private RoundOvelappingHolesOperationType _ovelerlappingRoundHolesCommandType;
        private bool _treatRoundEdgeHolesAsInner;
        private bool _mergeCloseLoopBlockedAreas;
        private double _nominalSheathingWidth = 6.561679790026247;
        /// <summary>
        /// The default override size has the same value as the large round hole diameter default.
        /// </summary>
        private double _rectangularHoleTrimOverrideSize = 0.6561679790026247;
        private TrimmingOperationType _rectangularHoleTrimOverrideSizeCommand = TrimmingOperationType.PAF;

        public List<SheetingTrimmingConfigItem> ConfigItems
        {
            get => _configItems;
            set => _configItems = value;
        }


        public RoundOvelappingHolesOperationType RoundHolesCommandType
        {
            get => _roundHolesCommandType;
            set => _roundHolesCommandType = value;
        }

        public double LargeRoundHolesDiameter
        {
            get => _largeRoundHolesDiameter;
            set => _largeRoundHolesDiameter = value;
        }

        public RoundOvelappingHolesOperationType LargeRoundHolesCommandType
        {
            get => _largeRoundHolesCommandType;
            set => _largeRoundHolesCommandType = value;
        }

        public RoundOvelappingHolesOperationType OvelerlappingRoundHolesCommandType
        {
            get => _ovelerlappingRoundHolesCommandType;
            set => _ovelerlappingRoundHolesCommandType = value;
        }

        public bool TreatRoundEdgeHolesAsInner
        {
            get => _treatRoundEdgeHolesAsInner;
            set => _treatRoundEdgeHolesAsInner = value;
        }

        public bool MergeCloseLoopBlockedAreas
        {
            get => _mergeCloseLoopBlockedAreas;
            set => _mergeCloseLoopBlockedAreas = value;
        }


        public double NominalSheathingWidth
        {
            get => _nominalSheathingWidth;
            set => _nominalSheathingWidth = value;
        }

        public double RectangularHoleTrimOverrideSize
        {
            get => _rectangularHoleTrimOverrideSize;
            set => _rectangularHoleTrimOverrideSize = value;
        }

        public TrimmingOperationType RectangularHoleTrimOverrideSizeCommand
        {
            get => _rectangularHoleTrimOverrideSizeCommand;
            set => _rectangularHoleTrimOverrideSizeCommand = value;
        }

        /// <summary>
        /// Builds five enabled items, all with PSG and tilt 0. OpeningEdges_Nr1, SheetingHoles_Nr4
        /// and InternalSheatingEdges_Nr6 use control code 221; SheetingEnds_Nr2 and
        /// SheetingSides_Nr3 use 111. SheetingHoles_Nr5 is not among them and is added only by
        /// AddMissing.
        /// </summary>
        public static SheetingTrimmingConfig InitNew()
        {
            var retVal = new SheetingTrimmingConfig
            {
                ConfigItems =
                {
                    new SheetingTrimmingConfigItem(SheetingTrimmingType.OpeningEdges_Nr1, true, 221,
                        TrimmingOperationType.PSG, 0),
                    new SheetingTrimmingConfigItem(SheetingTrimmingType.SheetingEnds_Nr2, true, 111,
                        TrimmingOperationType.PSG, 0),
                    CreateDefaultSheetingSidesConfigItem(),
                    CreateDefaultSheetingHolesConfigItem(),
                    CreateDefaultInternalSheatingSideHolesConfigItem()
                }
            };

            return retVal;
        }

        public SheetingTrimmingConfig()
        {
        }

        /// <summary>
        /// Appends a default item for each of SheetingSides_Nr3, SheetingHoles_Nr4,
        /// SheetingHoles_Nr5 and InternalSheatingEdges_Nr6 that has no entry yet. Existing items,
        /// including duplicates, are left unchanged, and OpeningEdges_Nr1 and SheetingEnds_Nr2 are
        /// never added. A second call adds nothing. For example, right after InitNew it adds only
        /// the Nr5 item.
        /// </summary>
        internal void AddMissing()
        {
            if (!ConfigItems.Any(x => x.TrimmingType == SheetingTrimmingType.SheetingSides_Nr3))
            {
                ConfigItems.Add(CreateDefaultSheetingSidesConfigItem());
            }

            if (!ConfigItems.Any(x => x.TrimmingType == SheetingTrimmingType.SheetingHoles_Nr4))
            {
                ConfigItems.Add(CreateDefaultSheetingHolesConfigItem());
            }

            if (!ConfigItems.Any(x => x.TrimmingType == SheetingTrimmingType.SheetingHoles_Nr5))
            {
                ConfigItems.Add(CreateDefaultSheetingSideHolesConfigItem());
            }

            if (!ConfigItems.Any(x => x.TrimmingType == SheetingTrimmingType.InternalSheatingEdges_Nr6))
            {
                ConfigItems.Add(CreateDefaultInternalSheatingSideHolesConfigItem());
            }
        }

        /// <summary>
        /// These factories are shared so that InitNew and AddMissing produce identical defaults for
        /// the same trimming type.
        /// </summary>
        private static SheetingTrimmingConfigItem CreateDefaultSheetingSidesConfigItem()
        {
            return new SheetingTrimmingConfigItem(SheetingTrimmingType.SheetingSides_Nr3, true, 111,
                TrimmingOperationType.PSG, 0);
        }

        private static SheetingTrimmingConfigItem CreateDefaultSheetingHolesConfigItem()
        {
            return new SheetingTrimmingConfigItem(SheetingTrimmingType.SheetingHoles_Nr4, true, 221,
                TrimmingOperationType.PSG, 0);
        }

        private static SheetingTrimmingConfigItem CreateDefaultSheetingSideHolesConfigItem()
        {
            return new SheetingTrimmingConfigItem(SheetingTrimmingType.SheetingHoles_Nr5, true, 221,
                TrimmingOperationType.PSG, 0);
        }

        private static SheetingTrimmingConfigItem CreateDefaultInternalSheatingSideHolesConfigItem()
        {
            return new SheetingTrimmingConfigItem(SheetingTrimmingType.InternalSheatingEdges_Nr6, true, 221,
                TrimmingOperationType.PSG, 0);
        }

        /// <summary>
        /// Top and bottom share the SheetingEnds_Nr2 item, and left and right share
        /// SheetingSides_Nr3. Inner side loops use SheetingHoles_Nr5, inner loops OpeningEdges_Nr1,
        /// round loops SheetingHoles_Nr4 and internal part curves InternalSheatingEdges_Nr6. The
        /// method returns null for any other category, when no item matches, or when the lookup
        /// throws and the catch swallows it. For example, Right with no SheetingSides_Nr3 item
        /// gives null; calling AddMissing first rules that out for the four types it covers.
        /// </summary>
        public SheetingTrimmingConfigItem CombineCurvesForSide(TrimCategoryEnum trimCurvesCat)
        {
            try
            {
                switch (trimCurvesCat)
                {
                    case TrimCategoryEnum.Bottom:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingEnds_Nr2);
                    case TrimCategoryEnum.Top:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingEnds_Nr2);
                    case TrimCategoryEnum.Left:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingSides_Nr3);
                    case TrimCategoryEnum.Right:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingSides_Nr3);
                    case TrimCategoryEnum.InnerSideLoop:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingHoles_Nr5);
                    case TrimCategoryEnum.InnerLoop:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.OpeningEdges_Nr1);
                    case TrimCategoryEnum.RoundLoop:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.SheetingHoles_Nr4);
                    case TrimCategoryEnum.InternalPartCurves:
                        return ConfigItems.Find(x => x.TrimmingType == SheetingTrimmingType.InternalSheatingEdges_Nr6);
                    default:
                        break;
                }
            }
            catch
            {
                //ignore
            }

            return null;
        }
    }

    public class SheetingTrimmingConfigItem
    {
        private SheetingTrimmingType _trimmingType;

        public SheetingTrimmingType TrimmingType
        {
            get => _trimmingType;
            set => _trimmingType = value;
        }

        public bool Perform { get; set; }

        /// <summary>
        /// Not set by either constructor, so it is false until assigned.
        /// </summary>
        public bool CombineTrimmingBetweenLayers { get; set; }

        public int ControlCode { get; set; }

        public TrimmingOperationType CommandCode { get; set; }

        public double TiltAngle { get; set; }

        public double BlockedAreaOffset { get; set; }

        public double BlockedAreaOffset2 { get; set; }

        public double BlockedAreaOffset3 { get; set; }


        [XmlIgnore]
        public string SheetingTrimmingTypeCaption => TrimmingType.GetCaption();

        [XmlIgnore]
        public string SheetingTrimmingTypePosition => TrimmingType.GetPossition();

        public SheetingTrimmingConfigItem()
        {
        }

        /// <summary>
        /// CombineTrimmingBetweenLayers and the three blocked-area offsets are not parameters, so
        /// they stay false and 0 until set.
        /// </summary>
        public SheetingTrimmingConfigItem(SheetingTrimmingType nailingOffsetType, bool perform, int controlCode,
            TrimmingOperationType commandCode, double tiltAngle)
        {
            this._trimmingType = nailingOffsetType;
            Perform = perform;
            ControlCode = controlCode;
            CommandCode = commandCode;
            TiltAngle = tiltAngle;
        }

        /// <summary>
        /// Picks the offset for layer 1, 2 or 3; any other number, including 0 and negative
        /// numbers, returns 0. For example, layerNumber 2 returns BlockedAreaOffset2.
        /// </summary>
        public double GetBlockedAreaOffset(int layerNumber)
        {
            if (layerNumber == 1)
            {
                return BlockedAreaOffset;
            }

            if (layerNumber == 2)
            {
                return BlockedAreaOffset2;
            }

            if (layerNumber == 3)
            {
                return BlockedAreaOffset3;
            }

            return 0;
        }

        /// <summary>
        /// Compares every non-derived field: type, flags and codes with plain equality, and the
        /// tilt angle and the three offsets with DoubleUtilities.IsDoublesEqual. A null other
        /// throws inside the try, and the catch turns that into false. Equals is not overridden, so
        /// collection lookups and Contains do not use this comparison.
        /// </summary>
        public bool AreConfigItemEqual(SheetingTrimmingConfigItem other)
        {
            try
            {
                if (_trimmingType == other.TrimmingType
                    && Perform == other.Perform
                    && CombineTrimmingBetweenLayers == other.CombineTrimmingBetweenLayers
                    && ControlCode == other.ControlCode
                    && CommandCode == other.CommandCode
                    && EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(TiltAngle, other.TiltAngle)
                    && EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(BlockedAreaOffset, other.BlockedAreaOffset)
                    && EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(BlockedAreaOffset2, other.BlockedAreaOffset2)
                    && EvmeVik.Utilities.DoubleUtilities.IsDoublesEqual(BlockedAreaOffset3, other.BlockedAreaOffset3)
                )
                {
                    return true;
                }
            }
            catch
            {
                //ignore
            }

            return false;
        }
    }

    public static class SheetingTrimmingTypeUtils
    {
        /// <summary>
        /// Each case passes a resource key and English fallback text to
        /// FramingLocalizationUtils.GetString. SheetingHoles_Nr5 is captioned as side opening
        /// edges, which matches its use for InnerSideLoop curves in CombineCurvesForSide. Unhandled
        /// values return the marker string.
        /// </summary>
        public static string GetCaption(this SheetingTrimmingType offsetType)
        {
            switch (offsetType)
            {
                case SheetingTrimmingType.OpeningEdges_Nr1:
                    return FramingLocalizationUtils.GetString("globalCaptionCncOpeningEdges_Nr1",
                        "Sheathing Interior Opening Edges");
                case SheetingTrimmingType.SheetingEnds_Nr2:
                    return FramingLocalizationUtils.GetString("globalCaptionCncSheetingEnds_Nr2",
                        "Sheathing End Edges");
                case SheetingTrimmingType.SheetingSides_Nr3:
                    return FramingLocalizationUtils.GetString("globalCaptionCncSheetingSides_Nr3",
                        "Sheathing Side Edges");
                case SheetingTrimmingType.SheetingHoles_Nr4:
                    return FramingLocalizationUtils.GetString("globalCaptionCncSheetingHoles_Nr4", "Holes");

                case SheetingTrimmingType.SheetingHoles_Nr5:
                    return FramingLocalizationUtils.GetString("globalCaptionCncSheetingHoles_Nr5",
                        "Sheathing Side Opening Edges");

                case SheetingTrimmingType.InternalSheatingEdges_Nr6:
                    return FramingLocalizationUtils.GetString("globalCaptionCncInternalSheatingEdges_Nr6",
                        "Internal Sheathing Edges");
            }

            return "--No Translation--";
        }

        /// <summary>
        /// Each of the six types handled above gets its digit, 1 to 6; only values outside them
        /// return "-".
        /// </summary>
        public static string GetPossition(this SheetingTrimmingType offsetType)
        {
            switch (offsetType)
            {
                case SheetingTrimmingType.OpeningEdges_Nr1:
                    return "1";
                case SheetingTrimmingType.SheetingEnds_Nr2:
                    return "2";
                case SheetingTrimmingType.SheetingSides_Nr3:
                    return "3";
                case SheetingTrimmingType.SheetingHoles_Nr4:
                    return "4";
                case SheetingTrimmingType.SheetingHoles_Nr5:
                    return "5";
                case SheetingTrimmingType.InternalSheatingEdges_Nr6:
                    return "6";
            }

            return "-";
        }
    }
}
