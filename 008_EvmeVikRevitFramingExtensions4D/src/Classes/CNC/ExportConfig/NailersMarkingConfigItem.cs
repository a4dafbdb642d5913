/*
 * Describes one nailer marking setting: which nailer layer it applies to, which side gets marked,
 * whether it runs, and its control code and tilt angle. The layer type drives the caption, the
 * position label and the list of sides offered for selection. None of the derived values are
 * serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class NailersMarkingConfigItem
    {
        private MarkingLayerType _layerTypeType;
        private NailerMarkingSide _markingSide;

        public MarkingLayerType LayerType
        {
            get => _layerTypeType;
            set => _layerTypeType = value;
        }

        public NailerMarkingSide MarkingSide
        {
            get => _markingSide;
            set => _markingSide = value;
        }

        public bool Perform { get; set; }

        public int ControlCode { get; set; }

        public double TiltAngle { get; set; }


        [XmlIgnore]
        public string MarkingLayerTypeCaption => LayerType.GetCaption();

        [XmlIgnore]
        public string MarkingLayerTypePosition => LayerType.GetPossition();

        /// <summary>
        /// Rebuilt on every read, so it always follows the current LayerType. Both is always first.
        /// Vertical nailers then add Left and Right, and every other layer type, not only
        /// horizontal nailers, adds Bottom and Top. For example, HorizontalNailers_Nr2 gives Both,
        /// Bottom, Top.
        /// </summary>
        [XmlIgnore]
        public List<NailerMarkingSide> AvailableMarkingSides
        {
            get
            {
                var retList = new List<NailerMarkingSide>
                {
                    NailerMarkingSide.Both
                };

                if (LayerType == MarkingLayerType.VerticalNailers_Nr1)
                {
                    retList.Add(NailerMarkingSide.Left);
                    retList.Add(NailerMarkingSide.Right);
                }
                else
                {
                    retList.Add(NailerMarkingSide.Bottom);
                    retList.Add(NailerMarkingSide.Top);
                }

                return retList;
            }
        }

        public NailersMarkingConfigItem()
        {
        }

        /// <summary>
        /// MarkingSide is not a parameter. It keeps its enum default until it is assigned, and that
        /// default is not checked against AvailableMarkingSides.
        /// </summary>
        public NailersMarkingConfigItem(MarkingLayerType nailingOffsetType, bool perform, int controlCode,
            double tiltAngle)
        {
            this._layerTypeType = nailingOffsetType;
            Perform = perform;
            ControlCode = controlCode;
            TiltAngle = tiltAngle;
        }
    }

    public static class MarkingLayerTypeUtils
    {
        /// <summary>
        /// Each case passes a resource key and English fallback text to
        /// FramingLocalizationUtils.GetString; unhandled values return the marker string.
        /// </summary>
        public static string GetCaption(this MarkingLayerType offsetType)
        {
            switch (offsetType)
            {
                case MarkingLayerType.VerticalNailers_Nr1:
                    return FramingLocalizationUtils.GetString("globalCaptionCncVerticalNailers_Nr1",
                        "Vertical Nailers");
                case MarkingLayerType.HorizontalNailers_Nr2:
                    return FramingLocalizationUtils.GetString("globalCaptionCncHorizontalNailers_Nr2",
                        "Horizontal Nailers");
            }

            return "--No Translation--";
        }

        /// <summary>
        /// Position labels "1" and "2" follow the _Nr suffix of each handled value; anything else
        /// returns "-".
        /// </summary>
        public static string GetPossition(this MarkingLayerType offsetType)
        {
            switch (offsetType)
            {
                case MarkingLayerType.VerticalNailers_Nr1:
                    return "1";
                case MarkingLayerType.HorizontalNailers_Nr2:
                    return "2";
            }

            return "-";
        }
    }
}
