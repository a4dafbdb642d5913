using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.DomainModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The settings page of one wall join (a frame end or a T join): the rows of its join's
    /// settings (frame end offset, side stud offset, blocking, link to the connected wall), built
    /// from a RotatableConnectionBase and written back to it. A change of any row reaches
    /// PropertyChangedMy, where the pages keep the dependent rows' visibility in line.
    /// </summary>
    public abstract class RotatableConnectionBaseVM
    {
        protected readonly ObservableCollectionEx<RuleParameterExtended> _ruleParameters = new ObservableCollectionEx<RuleParameterExtended>();
        protected readonly bool _extendEndsEnabled;

        protected ConfigurationType ct;
        /// <summary>
        /// The document the lengths are shown and read in.
        /// </summary>
        protected Document dhe;
        protected RotatableConnectionBase _connection;

        private RuleParameterExtended _frameEndOffset;
        private RuleParameterExtended _movePreviousFrameEndPoint;
        private RuleParameterExtended _sideStudOffset;
        private RuleParameterExtended _blockingDistance;
        private RuleParameterExtended _linkToWall;
        private RuleParameterExtended _flipHorizontal;

        protected RotatableConnectionBaseVM(TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator)
        {
            _extendEndsEnabled = extendEndsEnabled;
            _ruleParameters.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (RuleParameterExtended item in e.NewItems)
                    {
                        item.PropertyChanged += PropertyChangedMy;
                    }
                }
            };
        }

        public string TAG { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        public ObservableCollectionEx<RuleParameterExtended> RuleParameters => _ruleParameters;

        /// <summary>
        /// Starts the page on a join's settings; the rows built before are dropped.
        /// </summary>
        protected void Init(Document doc, BeamTypesCahce beamCache, ConfigurationType configurationType, RotatableConnectionBase connection, StructuralMaterialType materialType, WallJoinType joinType, bool isCustomJoin = false)
        {
            dhe = doc;
            ct = configurationType;
            _connection = connection;
            _ruleParameters.Clear();
            _frameEndOffset = _movePreviousFrameEndPoint = _sideStudOffset = _blockingDistance = _linkToWall = _flipHorizontal = null;
        }

        /// <summary>
        /// The frame end offset, shown only where frame ends may be extended; with
        /// movePreviousFrameEndPointTrue also the choice to move the previous frame's end point.
        /// </summary>
        protected void CreateFrameEndOffsetRuleParameters(bool movePreviousFrameEndPointTrue = false)
        {
            _frameEndOffset = RuleParameterExtended.CreateDoubleLengthParameter(GroupName + "ruleFrameEndOffset", Ac.Mui.Localization.GetString("globalCaptionFrameEndOffset"), _connection.FrameEndOffset, dhe, _extendEndsEnabled);
            _ruleParameters.Add(_frameEndOffset);
            if (movePreviousFrameEndPointTrue)
            {
                _movePreviousFrameEndPoint = RuleParameterExtended.CreateBooleanParameter(GroupName + "ruleMovePreviousFrameEndPoint", Ac.Mui.Localization.GetString("globalCaptionMovePreviousFrameEndPoint"), _connection.MovePreviousFrameEndPoint, _extendEndsEnabled, GroupName);
                _ruleParameters.Add(_movePreviousFrameEndPoint);
            }
        }

        /// <summary>
        /// The side stud offset under the end type's caption.
        /// </summary>
        protected void CreateSideStudOffsetRuleParameters(JoinTypeInfo joinTypeInfo, FrameEndType endType)
        {
            CreateSideStudOffsetRuleParameters(Ac.Mui.Localization.GetString("globalCaptionSideStudOffset" + endType, Ac.Mui.Localization.GetString("globalCaptionSideStudOffset")), joinTypeInfo, endType.ToString());
        }

        protected void CreateSideStudOffsetRuleParameters(string caption, JoinTypeInfo joinTypeInfo, string nameSuffix)
        {
            _sideStudOffset = RuleParameterExtended.CreateDoubleLengthParameter(GroupName + "ruleSideStudOffset" + nameSuffix, caption, _connection.SideStudOffset, dhe);
            _ruleParameters.Add(_sideStudOffset);
            SetSideStudOffsetRuleParametersVisibility(joinTypeInfo, FrameEndType._0Y0X0Z);
        }

        /// <summary>
        /// The blocking distance of a join with flat members, on the left or the right of the join.
        /// </summary>
        protected void CreateBlockRuleParameters(JoinTypeInfo joinTypeInfo, bool isLeft)
        {
            _blockingDistance = RuleParameterExtended.CreateDoubleLengthParameter(GroupName + (isLeft ? "ruleLeftBlockingDistance" : "ruleRightBlockingDistance"), Ac.Mui.Localization.GetString("globalCaptionBlockingDistance"), _connection.BlockingDistance, dhe);
            _ruleParameters.Add(_blockingDistance);
            SetBlockingRuleParametersVisibility(joinTypeInfo);
        }

        /// <summary>
        /// Whether the join follows the connected wall; T and V joins (isFlipHoridzontal) can also
        /// be mirrored across it. A custom join holds its members itself, so its link row is
        /// hidden.
        /// </summary>
        protected void CreateLinkToWallRuleParameters(DefaultFrameInfo defaultFrameInfo, bool isCustomJoin = false, bool isFlipHoridzontal = false)
        {
            _linkToWall = RuleParameterExtended.CreateBooleanParameter(GroupName + "ruleLinkToWall", Ac.Mui.Localization.GetString("globalCaptionLinkToWall"), _connection.LinkToWall, !isCustomJoin, GroupName);
            _ruleParameters.Add(_linkToWall);
            if (isFlipHoridzontal)
            {
                _flipHorizontal = RuleParameterExtended.CreateBooleanParameter(GroupName + "ruleFlipHorizontal", Ac.Mui.Localization.GetString("globalCaptionFlipHorizontal"), _connection.FlipHorizontal, _connection.LinkToWall, GroupName);
                _ruleParameters.Add(_flipHorizontal);
            }
        }

        /// <summary>
        /// The side stud offset matters for joins with members across the wall, and for V joins.
        /// </summary>
        protected void SetSideStudOffsetRuleParametersVisibility(JoinTypeInfo joinTypeInfo, FrameEndType endType)
        {
            if (_sideStudOffset != null)
            {
                _sideStudOffset.IsVisible = joinTypeInfo.IsDistance || joinTypeInfo.IsVJoin;
            }
        }

        protected void SetBlockingRuleParametersVisibility(JoinTypeInfo joinTypeInfo)
        {
            if (_blockingDistance != null)
            {
                _blockingDistance.IsVisible = joinTypeInfo.IsBlocking;
            }
        }

        protected void UpdateFrameEndOffsetRuleParameters()
        {
            if (_frameEndOffset != null)
            {
                _connection.FrameEndOffset = _frameEndOffset.GetLenghtValueDoubleFromDoubleOfFractional(dhe, _connection.FrameEndOffset);
            }
            if (_movePreviousFrameEndPoint != null)
            {
                _connection.MovePreviousFrameEndPoint = _movePreviousFrameEndPoint.GetValueBoolean();
            }
        }

        protected void UpdateSideStudOffsetRuleParameters()
        {
            if (_sideStudOffset != null)
            {
                _connection.SideStudOffset = _sideStudOffset.GetLenghtValueDoubleFromDoubleOfFractional(dhe, _connection.SideStudOffset);
            }
        }

        protected void UpdateBlockRuleParameters()
        {
            if (_blockingDistance != null)
            {
                _connection.BlockingDistance = _blockingDistance.GetLenghtValueDoubleFromDoubleOfFractional(dhe, _connection.BlockingDistance);
            }
        }

        protected void UpdateLinkToWallRuleParameters()
        {
            if (_linkToWall != null)
            {
                _connection.LinkToWall = _linkToWall.GetValueBoolean();
            }
            if (_flipHorizontal != null)
            {
                _connection.FlipHorizontal = _flipHorizontal.GetValueBoolean();
            }
        }

        /// <summary>
        /// A row of the page changed. Mirroring across the connected wall is offered only while
        /// the join follows it.
        /// </summary>
        public virtual void PropertyChangedMy(object sender, PropertyChangedEventArgs e)
        {
            if (sender == _linkToWall && _flipHorizontal != null)
            {
                _flipHorizontal.IsVisible = _linkToWall.GetValueBoolean();
            }
        }
    }
}
