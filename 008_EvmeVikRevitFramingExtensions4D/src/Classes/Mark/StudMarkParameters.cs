using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// The marks written on the members of one role (stud type) in frames of one configuration
    /// type.
    /// </summary>
    public class StudMarkParameters : MarkParametersWithFramingLayer
    {
        public StudType StudsType { get; set; }

        public ConfigurationType ConfigurationType { get; set; }

        public string FrameHostLinkFramingType { get; set; } = "";

        /// <summary>
        /// Further parameter names and values written with the marks.
        /// </summary>
        public Dictionary<string, string> AdditionalData { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gives the other entry these marks; its role and configuration type stay its own.
        /// </summary>
        public void CopyValuesTo(StudMarkParameters other)
        {
            other.FramingMember = FramingMember;
            other.FramingMemberDescription = FramingMemberDescription;
            other.FramingMemberType = FramingMemberType;
            other.FramingMemberMark = FramingMemberMark;
            other.CncConfiguration = CncConfiguration;
            other.FmWoodGrade = FmWoodGrade;
            other.Framing = Framing;
            other.FramingLayer = FramingLayer;
            other.FrameHostLinkFramingType = FrameHostLinkFramingType;
            other.AdditionalData = new Dictionary<string, string>(AdditionalData);
        }
    }
}
