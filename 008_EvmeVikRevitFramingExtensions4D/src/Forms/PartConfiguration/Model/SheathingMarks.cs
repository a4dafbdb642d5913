/*
 * Holds the sheathing mark settings and converts them into stud mark parameters, and holds
 * sheathing quality values mapped to fixed parameter names. ToStudMarkParameters copies the four
 * mark strings and the CNC configuration. It takes the layer description from the given layer type
 * and the frame host string from global state. It sets the configuration type to Wood and packs
 * the framing and detail configuration strings into AdditionalData.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using Config = EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    public class SheathingMarks : UiGroupCaption
    {
        /// <summary>
        /// Each call builds a new StudMarkParameters. The layer type's description fills both
        /// FramingLayer and FrameHostLinkFramingType. Framing is read from global state at call
        /// time, so the result depends on the current tool host.
        /// </summary>
        public StudMarkParameters ToStudMarkParameters(FrameLayerType flt)
        {
            var stud = new StudMarkParameters
            {
                FramingMember = FramingMember,
                FramingMemberDescription = FramingMemberDescription,
                FramingMemberType = FramingMemberType,
                FramingMemberMark = FramingMemberMark,
                Framing = GLOBAL_STATE.GetToolFrameHostString(),
                FramingLayer = flt.GetDescription(),
                FrameHostLinkFramingType = flt.GetDescription(),
                CncConfiguration = CncConfiguration,
            };

            // The configuration type is fixed to Wood whatever layer type is passed.
            Config.ConfigurationType state = Config.ConfigurationType.Wood;

            stud.ConfigurationType = state;

            // Keys are fixed labels, and configuration strings left at their empty defaults are
            // passed through as empty values.
            stud.AdditionalData = new Dictionary<string, string>
            {
                { "Part Detail Configuration" ,SmartDetailConfiguration},
                { "Framing Configuration", FramingConfiguration}
            };

            return stud;
        }

        public string FramingMember { get; set; } = "Framing Sheathing";
        public string FramingMemberDescription { get; set; } = "Sheathing";
        public string FramingMemberType { get; set; } = "Sheathing";
        public string FramingMemberMark { get; set; } = "SH";
        public string FramingConfiguration { get; set; } = "";
        public string SmartDetailConfiguration { get; set; } = "";
        public string CncConfiguration { get; set; } = "";
    }

    public class SheathingQualityMarks : UiGroupCaption
    {
        public string VisualInternalQuality { get; set; } = string.Empty;
        public string VisualExternalQuality { get; set; } = string.Empty;
        public string GrainDirection { get; set; } = string.Empty;
        /// <summary>
        /// Returns a new dictionary on each call that maps fixed parameter names to the current
        /// values, with unset values mapping to empty strings.
        /// </summary>
        public Dictionary<string, string> GetParameterNameAndValues()
        {
            return new Dictionary<string, string>
            {
                { "FM_CLT_Visual Q_Int", VisualInternalQuality },
                { "FM_CLT_Visual Q_Ext", VisualExternalQuality },
                { "FM_CLT_Grain Dir", GrainDirection }
            };
        }
    }
}
