/*
 * Holds the XML-serializable options of a legacy marking naming rule. Flags choose whether members
 * and their positions are marked or printed. Side properties choose which layout side each kind of
 * mark or projection goes to. Every side defaults to Outer, and several print flags default to
 * true, so a rule deserialized without some elements keeps those starting values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    [Obsolete("For new items with marking rules use NamingRuleByParameterCommon")]
    public class NamingRuleCommon: NamingRule, System.ComponentModel.INotifyPropertyChanged
    {
        public bool MarkMembers { get; set; } = true;

        private bool _enableMarkPositionMembers = true;

        public bool MarkPositionMembers { get; set; }
        public bool EnableMarkPositionMembers
        {
            get => true;
            set => _enableMarkPositionMembers = value;
        }
        /// <summary>
        /// These three position-printing flags start as true, while the projection, detail-line and
        /// arrow options start as false.
        /// </summary>
        public bool PrintMembersPositions { get; set; } = true;
        public bool IncludeRotatedPrintElementPositions { get; set; } = true;
        public bool IncludeWithCutEndsPrintElementPositions { get; set; } = true;
        /// <summary>
        /// The single-side projection is set by this flag together with
        /// MembersPositionsProjectedToSide; the left and right variants below each have their own
        /// flag and side.
        /// </summary>
        public bool PrintMembersPositionsProjectedToSide { get; set; }
        public bool PrintDetailPositionLines { get; set; }
        private LayoutMarkingSideEnum _membersPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;
        public LayoutMarkingSideEnum MembersPositionsProjectedToSide
        {
            get => _membersPositionsProjectedToSide;
            set => _membersPositionsProjectedToSide = value;
        }

        /// <summary>
        /// Left and right member positions can be projected independently, each as a flag paired
        /// with the side it uses, both sides defaulting to Outer.
        /// </summary>
        public bool ProjectMembersLeftSidePositionsToSide { get; set; }
        public bool ProjectMembersRightSidePositionsToSide { get; set; }
        private LayoutMarkingSideEnum _membersLeftPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;

        public LayoutMarkingSideEnum MembersLeftPositionsProjectedToSide
        {
            get => _membersLeftPositionsProjectedToSide;
            set => _membersLeftPositionsProjectedToSide = value;
        }
        private LayoutMarkingSideEnum _membersRightPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;
        public LayoutMarkingSideEnum MembersRightPositionsProjectedToSide
        {
            get => _membersRightPositionsProjectedToSide;
            set => _membersRightPositionsProjectedToSide = value;
        }

        private LayoutMarkingSideEnum _markingSide = LayoutMarkingSideEnum.Outer;
        public LayoutMarkingSideEnum MarkingSide
        {
            get => _markingSide;
            set => _markingSide = value;
        }

        private LayoutMarkingSideEnum _markPositionSide = LayoutMarkingSideEnum.Outer;
        public LayoutMarkingSideEnum MarkPositionSide
        {
            get => _markPositionSide;
            set => _markPositionSide = value;

        }

        public bool PrintSidePositionArrows { get; set; }

        public bool MoveOverlappingPositionMarks { get; set; } 

        /// <summary>
        /// The starting list holds both Outer and Inner.
        /// </summary>
        private List<LayoutMarkingSideEnum> _projectionSides = new List<LayoutMarkingSideEnum>() {LayoutMarkingSideEnum.Outer,LayoutMarkingSideEnum.Inner };

        /// <summary>
        /// This property is excluded from XML, so a deserialized rule holds the initializer's Outer
        /// and Inner list rather than a saved one, and runtime changes to it are not persisted.
        /// </summary>
        [XmlIgnore]
        public List<LayoutMarkingSideEnum> ProjectionSides
        {
            get => _projectionSides;
            set => _projectionSides = value;
        }
    }
}
