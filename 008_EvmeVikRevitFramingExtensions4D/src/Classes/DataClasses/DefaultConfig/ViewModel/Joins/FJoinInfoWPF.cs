/*
 * Presents the settings of one free-end wall join as editable rule parameters and copies the
 * user's edits back. A CreateRuleParameters overload fills the inherited _ruleParameters list,
 * either from the default wall frame or from one end segment of a frame. The matching
 * UpdateFromRuleParameters overload later reads the same parameters by name and writes back the
 * end type, offsets, side-stud and link-to-wall settings. In between, PropertyChangedMy reacts to
 * end-type edits by switching which side-stud offset parameters are visible. The join type given
 * to the constructor picks which configuration is read and written.
 */
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Policy;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins
{
    /// <summary>
    /// A CreateRuleParameters overload must run before the update methods or PropertyChangedMy,
    /// because those look up the "FreeEndType" parameter by name.
    /// </summary>
    public class FJoinInfoWPF : RotatableConnectionBaseVM
    {
        RotatableConnectionBase _base;
        /// <summary>
        /// Join type used for every lookup and caption; it stays F unless the second constructor
        /// supplies another value.
        /// </summary>
        readonly WallJoinType _freeJoinType = WallJoinType.F;

        public FJoinInfoWPF(TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator) : base(typesFilter, extendEndsEnabled, eventAggregator)
        {
            GroupName = "End Connection";
            StudsType = StudType.WallEndFEnd;
        }
        /// <summary>
        /// Chains to the first constructor for the group name and stud type, then overrides the
        /// join type and uses its name as TAG.
        /// </summary>
        public FJoinInfoWPF(WallJoinType joinType, TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator) : this(typesFilter, extendEndsEnabled, eventAggregator)
        {
            _freeJoinType = joinType;
            TAG = joinType.ToString();
        }

        /// <summary>
        /// Init runs first with this join's connection config; then the end-type choice, frame-end
        /// offsets, side-stud offsets and link-to-wall parameters are added in that order.
        /// </summary>
        public void CreateRuleParameters(DefaultFrameInfo defaultFrameInfo, Document doc, BeamTypesCahce beamCache2, ConfigurationType ct2)
        {
            var joinInfo = defaultFrameInfo.DefaultWallFrame;
            var rtcb = joinInfo.GetFConnectionConfig(_freeJoinType);
            _base = rtcb;

            StructuralMaterialType structuralType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
            Init(doc, beamCache2, ct2, rtcb, structuralType, _freeJoinType);

            var rp = new RuleParameterExtended();
            rp.Name = "FreeEndType";
            rp.Caption = "    " + WallJoinTypeUtils.GetFreeJoinCaption(_freeJoinType);
            rp.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;

            // Offers only the end types allowed for this join, the material and the base field ct;
            // each key is the enum name with "_" turned into "F", so a name such as X_1 shows up
            // as XF1.
            foreach (FrameEndType eValue in Enum.GetValues(typeof(FrameEndType)))
            {
                if (FrameEndTypeUtils.IsConfigurationAllowed(eValue, _freeJoinType, ct, structuralType))
                {
                    rp.AddKeyValue(
                        Enum.GetName(typeof(FrameEndType), eValue).Replace("_", "F"),
                        OpeningHeaderTypeUtils.GetDescription(eValue),
                        FrameEndTypeUtils.GenereateFrameEndTag(eValue, _freeJoinType));
                }
            }

            // If the stored end type has no enum name, GetName returns null and Replace throws;
            // the empty catch then leaves no selection.
            try
            {
                rp.ValueString = Enum.GetName(typeof(FrameEndType), joinInfo.GetFrameEndType(_freeJoinType)).Replace("_", "F");
            }
            catch
            {
            }

            rp.SetDataType(typeof(string));
            _ruleParameters.Add(rp);

            CreateFrameEndOffsetRuleParameters();

            // Side-stud offset parameters start out visible or hidden according to whether the
            // current end type needs blocking and distance.
            var prelimResultInfo = TJoinConfigurationBase.IsBlockingAndDistance(joinInfo.GetFrameEndType(_freeJoinType));
            CreateSideStudOffsetRuleParameters(prelimResultInfo, joinInfo.GetFrameEndType(_freeJoinType));

            CreateLinkToWallRuleParameters(defaultFrameInfo);
            // Reassigns the same value once every dependent parameter exists, so whatever the
            // setter does for a selection runs again with them in place.
            rp.ValueString = rp.ValueString;
        }

        /// <summary>
        /// Same sequence for one end segment, using the segment's own config and end type plus a
        /// Rotate180 flag; the link-to-wall parameters still come from the frame's default info.
        /// </summary>
        public void CreateRuleParameters(EndFrameSegment endSegment, Document doc, TotalFrame frame, BeamTypesCahce beamCache2, ConfigurationType ct2)
        {
            StructuralMaterialType structuralType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
            Init(doc, beamCache2, ct2, endSegment.ConnectionConfig, structuralType, _freeJoinType, true);

            var rp = new RuleParameterExtended();
            rp.Name = "FreeEndType";
            rp.Caption = "    " + WallJoinTypeUtils.GetFreeJoinCaption(_freeJoinType);
            rp.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;

            foreach (FrameEndType eValue in Enum.GetValues(typeof(FrameEndType)))
            {
                if (FrameEndTypeUtils.IsConfigurationAllowed(eValue, _freeJoinType, ct, structuralType))
                {
                    rp.AddKeyValue(
                        Enum.GetName(typeof(FrameEndType), eValue).Replace("_", "F"),
                        OpeningHeaderTypeUtils.GetDescription(eValue),
                        FrameEndTypeUtils.GenereateFrameEndTag(eValue, _freeJoinType));
                }
            }

            try
            {
                rp.ValueString = Enum.GetName(typeof(FrameEndType), endSegment.EndType).Replace("_", "F");
            }
            catch
            {
            }

            rp.SetDataType(typeof(string));
            _ruleParameters.Add(rp);


            #region Rotate180
            var rp2 = new RuleParameterExtended();
            rp2.IsVisible = GLOBAL_SETTINGS.IsRotate180Visible();
            rp2.ReadOnly = GLOBAL_SETTINGS.ROTATE180_READONLY_WOOD;
            // This overrides the visibility set above, so the option stays hidden, though its
            // value is still read back by key in UpdateFromRuleParameters.
            rp2.IsVisible = false;
            rp2.Group = GroupName;
            rp2.Name = GroupName + "ruleRotate180";
            rp2.Caption = Ac.Mui.Localization.GetString("globalCaptionRotate180");
            rp2.ValueString = Convert.ToString(endSegment.Rotate180);
            rp2.SetDataType(typeof(Boolean));
            _ruleParameters.Add(rp2);
            #endregion

            CreateFrameEndOffsetRuleParameters();

            var prelimResultInfo = TJoinConfigurationBase.IsBlockingAndDistance(endSegment.EndType);
            CreateSideStudOffsetRuleParameters(prelimResultInfo, endSegment.EndType);

            CreateLinkToWallRuleParameters(frame.DefaultFrameInfo);
            rp.ValueString = rp.ValueString;
        }


        /// <summary>
        /// The key is turned back by replacing "F" with "_", so XF1 parses as X_1. Everything sits
        /// in one try, so a missing or unparsable FreeEndType also skips the frame-end offset
        /// update.
        /// </summary>
        public void UpdateFromRuleParameters(DefaultWallFrameInfo joinInfo, Document doc)
        {
            try
            {
                UpdateLinkToWallRuleParameters();

                UpdateSideStudOffsetRuleParameters();

                FrameEndType resultJoinType = (FrameEndType)Enum.Parse(typeof(FrameEndType), _ruleParameters.ToList().Find(x => x.Name == "FreeEndType").GetValueString().Replace("F", "_"));

                joinInfo.SetFrameEndType(_freeJoinType, resultJoinType);

                UpdateFrameEndOffsetRuleParameters();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Here only the end-type parse is guarded, so a bad value leaves EndType unchanged while
        /// Rotate180 and the frame-end offsets are still written.
        /// </summary>
        public void UpdateFromRuleParameters(EndFrameSegment endSegment, Document doc)
        {
            UpdateLinkToWallRuleParameters();

            UpdateSideStudOffsetRuleParameters();

            try
            {
                endSegment.EndType = (FrameEndType)Enum.Parse(typeof(FrameEndType), _ruleParameters.ToList().Find(x => x.Name == "FreeEndType").GetValueString().Replace("F", "_"));
            }
            catch { }

            endSegment.Rotate180 = _ruleParameters.UpdateBoolean(GroupName + "ruleRotate180", endSegment.Rotate180);

            UpdateFrameEndOffsetRuleParameters();
        }

        /// <summary>
        /// After the base handling, a change to FreeEndType recomputes the blocking and distance
        /// info and updates side-stud offset visibility; parse and other errors are swallowed.
        /// </summary>
        public override void PropertyChangedMy(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.PropertyChangedMy(sender, e);
                RuleParameterExtended emitter = sender as RuleParameterExtended;
                if (emitter != null)
                {
                    try
                    {
                        if (emitter.Name == "FreeEndType")
                        {
                            FrameEndType end = (FrameEndType)Enum.Parse(typeof(FrameEndType), emitter.GetValueString().Replace("F", "_"));
                            var prelimResu = TJoinConfigurationBase.IsBlockingAndDistance(end);
                            SetSideStudOffsetRuleParametersVisibility(prelimResu, end);
                        }
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
            }
        }
    }
}
