/*
 * Builds the rule parameters that edit an L wall connection and reads them back, either from the
 * default wall frame settings or from a custom end frame segment. A CreateRuleParameters overload
 * must run first. It calls the base Init, then adds the end-type choice keyed
 * "ruleLeftWallEndType", followed by the frame-end offset, side stud offset, blocking and
 * link-to-wall parameters. When that choice is edited, PropertyChangedMy shows or hides the side
 * stud and blocking parameters to match. The matching UpdateFromRuleParameters overload then
 * writes the edited values back, and the internal flag set by the constructor picks the inner or
 * outer fields throughout.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.DomainModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
	public class LJoinInfoVM : RotatableConnectionBaseVM
	{
		/// <summary>
		/// True only when the object is built with WallJoinType.LI, and stays false with the
		/// three-argument constructor. It selects the internal L fields, the LI join type and the
		/// inner caption.
		/// </summary>
		private readonly bool _isInternalLJoin;

		/// <summary>
		/// Extra listener raised after each edit of a RuleParameterExtended. It receives the whole
		/// RuleParameters collection as sender and null event arguments, and it is left out of XML
		/// serialization.
		/// </summary>
		[XmlIgnore]
		public PropertyChangedEventHandler PropertyChangedHandler2;

		public LJoinInfoVM(CommonControls.Filtering.Implementations.Persistance.TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator)
			: base(typesFilter, extendEndsEnabled, eventAggregator)
		{
			base.GroupName = "L Connections";
			base.StudsType = StudType.WallEndLEnd;
		}

		/// <summary>
		/// Chains to the other constructor, so GroupName and StudsType are set first. Only
		/// WallJoinType.LI gives an internal join with TAG "LInternal"; any other value keeps the
		/// outer L settings.
		/// </summary>
		public LJoinInfoVM(FramingJoins.JoinTypes.WallJoinType jt, CommonControls.Filtering.Implementations.Persistance.TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator)
			: this(typesFilter, extendEndsEnabled, eventAggregator)
		{
			_isInternalLJoin = jt == FramingJoins.JoinTypes.WallJoinType.LI;
			if (_isInternalLJoin)
			{
				TAG = "LInternal";
			}
		}

		/// <summary>
		/// Example: for an internal join, the selection comes from LJoinTypeInternal, the
		/// configuration from LConnectionConfigInternal, and the options are filtered for LI. For
		/// an outer join, LJoinType, LConnectionConfig and L are used instead.
		/// </summary>
		public void CreateRuleParameters(DefaultFrameInfo defaultFrameInfo, Document doc2, BeamTypesCahce beamCache2, Config.ConfigurationType ct2)
		{
			StructuralMaterialType currentStructuralMaterialType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			DefaultWallFrameInfo defaultWallFrame = defaultFrameInfo.DefaultWallFrame;
			FrameEndType ruleVal;
			FramingJoins.JoinTypes.WallJoinType type = FramingJoins.JoinTypes.WallJoinType.L;
			if (_isInternalLJoin)
			{
				ruleVal = defaultWallFrame.LJoinTypeInternal;
				type = FramingJoins.JoinTypes.WallJoinType.LI;
			}
			else
			{
				ruleVal = defaultWallFrame.LJoinType;
			}
			RotatableConnectionBase connectionConfig;
			if (_isInternalLJoin)
			{
				connectionConfig = defaultWallFrame.LConnectionConfigInternal;
			}
			else
			{
				connectionConfig = defaultWallFrame.LConnectionConfig;
			}
			// Init runs before any parameter is built, and the option filter below reads the base
			// field ct rather than the ct2 argument.
			Init(doc2, beamCache2, ct2, connectionConfig, currentStructuralMaterialType, type);
			RuleParameterExtended ruleParameterExtended = new RuleParameterExtended();
			ruleParameterExtended.Name = "ruleLeftWallEndType";
			ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionLConnectionOuter");
			// The end-type choice is shown only while migration of frame ends to custom joins is
			// disabled.
			ruleParameterExtended.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;
			if (_isInternalLJoin)
			{
				ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionLConnectionInner");
			}
			// Only end types allowed for this join type, configuration type and material become
			// options. Each key is the enum name, which is also what ValueString holds and what
			// Enum.Parse reads back later.
			foreach (FrameEndType item in FrameEndTypeUtils.GetSortedLJoinEnumValues())
			{
				if (FrameEndTypeUtils.IsConfigurationAllowed(item, type, ct, currentStructuralMaterialType))
				{
					ruleParameterExtended.AddKeyValue(Enum.GetName(typeof(FrameEndType), item), OpeningHeaderTypeUtils.GetDescription(item), FrameEndTypeUtils.GenereateFrameEndTag(item, type));
				}
			}
			ruleParameterExtended.ValueString = Enum.GetName(typeof(FrameEndType), ruleVal);
			ruleParameterExtended.SetDataType(typeof(string));
			base.RuleParameters.Add(ruleParameterExtended);
			// Dependent parameters are built from the initial end type. Its JoinTypeInfo decides
			// which side stud offset and blocking parameters apply, and blocking is built for the
			// left side.
			CreateFrameEndOffsetRuleParameters(movePreviousFrameEndPointTrue: false);
			JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance(ruleVal);
			CreateSideStudOffsetRuleParameters(joinTypeInfo, ruleVal);
			CreateBlockRuleParameters(joinTypeInfo, isLeft: true);
			CreateLinkToWallRuleParameters(defaultFrameInfo, isCustomJoin: false, isFlipHoridzontal: false);
			// Reassigns the same selection after all dependent parameters exist, so whatever the
			// ValueString setter triggers runs with them present.
			ruleParameterExtended.ValueString = ruleParameterExtended.ValueString;
		}

		public string Validate(RuleParameterExtended rp)
		{
			string message = null;
			// When the validator returns exactly zero, its message is replaced by the request for
			// a positive number. For any other result, its own message, possibly null, is
			// returned.
			if (RulePameterextendedValidator.ValidateDouble(rp, dhe, out message) == 0.0)
			{
				message = Ac.Mui.Localization.GetString("messageEnterPossitiveNumericValue");
			}
			return message;
		}

		/// <summary>
		/// Custom-join variant. The end type, configuration and join type come from the segment,
		/// Init receives isCustomJoin, and link-to-wall reads the frame's DefaultFrameInfo. Options
		/// are filtered against WallJoinType.L but tagged with the segment's join type.
		/// </summary>
		public void CreateRuleParameters(EndFrameSegment endSegment, Document doc2, TotalFrame frame, BeamTypesCahce beamCache2, Config.ConfigurationType ct2)
		{
			StructuralMaterialType currentStructuralMaterialType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			Init(doc2, beamCache2, ct2, endSegment.ConnectionConfig, currentStructuralMaterialType, endSegment.JoinType, isCustomJoin: true);
			RuleParameterExtended ruleParameterExtended = new RuleParameterExtended();
			ruleParameterExtended.Name = "ruleLeftWallEndType";
			ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionLConnectionOuter");
			ruleParameterExtended.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;
			if (_isInternalLJoin)
			{
				ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionLConnectionInner");
			}
			foreach (FrameEndType item in FrameEndTypeUtils.GetSortedLJoinEnumValues())
			{
				if (FrameEndTypeUtils.IsConfigurationAllowed(item, FramingJoins.JoinTypes.WallJoinType.L, ct, currentStructuralMaterialType))
				{
					ruleParameterExtended.AddKeyValue(Enum.GetName(typeof(FrameEndType), item), OpeningHeaderTypeUtils.GetDescription(item), FrameEndTypeUtils.GenereateFrameEndTag(item, endSegment.JoinType));
				}
			}
			ruleParameterExtended.ValueString = Enum.GetName(typeof(FrameEndType), endSegment.EndType);
			ruleParameterExtended.SetDataType(typeof(string));
			base.RuleParameters.Add(ruleParameterExtended);
			CreateFrameEndOffsetRuleParameters(movePreviousFrameEndPointTrue: false);
			JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance(endSegment.EndType);
			CreateSideStudOffsetRuleParameters(joinTypeInfo, endSegment.EndType);
			CreateBlockRuleParameters(joinTypeInfo, isLeft: true);
			CreateLinkToWallRuleParameters(frame.DefaultFrameInfo, isCustomJoin: false, isFlipHoridzontal: false);
			ruleParameterExtended.ValueString = ruleParameterExtended.ValueString;
		}

		/// <summary>
		/// Senders that are not a RuleParameterExtended are ignored, with no base call. For the
		/// end-type parameter, the new value is parsed and the side stud and blocking visibility is
		/// updated to match.
		/// </summary>
		public override void PropertyChangedMy(object sender, PropertyChangedEventArgs e)
		{
			RuleParameterExtended ruleParameterExtended = sender as RuleParameterExtended;
			if (ruleParameterExtended != null)
			{
				try
				{
					base.PropertyChangedMy(sender, e);
					if (ruleParameterExtended.Name == "ruleLeftWallEndType")
					{
						FrameEndType bb = (FrameEndType)Enum.Parse(typeof(FrameEndType), ruleParameterExtended.GetValueString());
						JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance(bb);
						SetSideStudOffsetRuleParametersVisibility(joinTypeInfo, bb);
						SetBlockingRuleParametersVisibility(joinTypeInfo);
					}
				}
				catch
				{
				}
				// Raised even when the base handling or Enum.Parse threw, because those exceptions
				// are swallowed above.
				if (PropertyChangedHandler2 != null)
				{
					PropertyChangedHandler2(RuleParameters, null);
				}
			}
		}

		/// <summary>
		/// RuleParameters must already hold "ruleLeftWallEndType". First throws if that parameter
		/// is missing and Enum.Parse throws on an unknown name, and neither exception is caught
		/// here.
		/// </summary>
		public void UpdateFromRuleParameters(DefaultWallFrameInfo joinInfo, Document doc)
		{
			UpdateLinkToWallRuleParameters();
			UpdateSideStudOffsetRuleParameters();
			if (_isInternalLJoin)
			{
				joinInfo.LJoinTypeInternal = (FrameEndType)Enum.Parse(typeof(FrameEndType), RuleParameters.First((RuleParameterExtended x) => x.Name == "ruleLeftWallEndType").GetValueString());
			}
			else
			{
				joinInfo.LJoinType = (FrameEndType)Enum.Parse(typeof(FrameEndType), RuleParameters.First((RuleParameterExtended x) => x.Name == "ruleLeftWallEndType").GetValueString());
			}
			if (_isInternalLJoin)
			{
				RotatableConnectionBase lConnectionConfigInternal = joinInfo.LConnectionConfigInternal;
			}
			else
			{
				RotatableConnectionBase lConnectionConfig = joinInfo.LConnectionConfig;
			}
			UpdateFrameEndOffsetRuleParameters();
			UpdateBlockRuleParameters();
		}

		public void UpdateFromRuleParameters(EndFrameSegment endSegment, Document doc)
		{
			UpdateLinkToWallRuleParameters();
			UpdateSideStudOffsetRuleParameters();
			// The end type and the Rotate180 flag are each passed their current segment values,
			// and the results are stored back.
			endSegment.EndType = base.RuleParameters.UpdateEnum("ruleLeftWallEndType", endSegment.EndType);
			// The key carries the group name as a prefix, so for this class it is "L
			// ConnectionsruleRotate180".
			endSegment.Rotate180 = base.RuleParameters.UpdateBoolean(GroupName + "ruleRotate180", endSegment.Rotate180);
			UpdateFrameEndOffsetRuleParameters();
			UpdateBlockRuleParameters();
		}
	}
}
