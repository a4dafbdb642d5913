/*
 * Builds the rule parameters that edit a T wall connection and reads them back, from the default
 * wall frame settings or from a custom join's TJoinInfo. A CreateRuleParameters overload calls the
 * base Init, then adds the "ruleTJoinType" choice, limited to types allowed for the current
 * structural material. After that it adds the side stud offset, right-side blocking and flipped
 * link-to-wall parameters derived from the selected type. PropertyChangedMy keeps their visibility
 * in step with the choice, and an UpdateFromRuleParameters overload copies the edits back. Unlike
 * the L join, no frame-end offset parameters are built or read.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.DomainModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
	public class TJoinInfoVM : RotatableConnectionBaseVM
	{
		/// <summary>
		/// Every instance uses the group "T Connections" and T-join studs; there is no internal
		/// variant here.
		/// </summary>
		public TJoinInfoVM(CommonControls.Filtering.Implementations.Persistance.TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator)
			: base(typesFilter, extendEndsEnabled, eventAggregator)
		{
			base.GroupName = "T Connections";
			base.StudsType = StudType.TJoinStud;
		}

		/// <summary>
		/// Fills RuleParameters from the default wall frame, whose TConnectionConfig goes to Init
		/// and whose TJoinType becomes the initial selection.
		/// </summary>
		public void CreateRuleParameters(DefaultFrameInfo dfi, Document doc2, BeamTypesCahce beamCache2, Config.ConfigurationType ct2)
		{
			DefaultWallFrameInfo defaultWallFrame = dfi.DefaultWallFrame;
			StructuralMaterialType currentStructuralMaterialType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			Init(doc2, beamCache2, ct2, defaultWallFrame.TConnectionConfig, currentStructuralMaterialType, FramingJoins.JoinTypes.WallJoinType.T);
			RuleParameterExtended ruleParameterExtended = new RuleParameterExtended();
			ruleParameterExtended.Name = "ruleTJoinType";
			ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionTConnection");
			ruleParameterExtended.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;
			foreach (FramingJoins.JoinTypes.TJoinType item in FramingJoins.JoinTypes.TJoinTypeUtils.GetSortedEnumValues())
			{
				if (FramingJoins.JoinTypes.TJoinTypeUtils.IsConfigurationAllowed(item, currentStructuralMaterialType))
				{
					ruleParameterExtended.AddKeyValue(Enum.GetName(typeof(FramingJoins.JoinTypes.TJoinType), item), OpeningHeaderTypeUtils.GetDescription(item), FrameEndTypeUtils.GenereateFrameEndTag(item, FramingJoins.JoinTypes.WallJoinType.T));
				}
			}
			// An exception while presetting the selection is swallowed, and the remaining
			// parameters are still built.
			try
			{
				ruleParameterExtended.ValueString = Enum.GetName(typeof(FramingJoins.JoinTypes.TJoinType), defaultWallFrame.TJoinType);
			}
			catch
			{
			}
			ruleParameterExtended.SetDataType(typeof(string));
			base.RuleParameters.Add(ruleParameterExtended);
			// Side stud offset gets the localized caption and an empty string argument. Blocking
			// uses isLeft false and link-to-wall uses a horizontal flip, both the opposite of the
			// L join.
			JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance(defaultWallFrame.TJoinType);
			CreateSideStudOffsetRuleParameters(Ac.Mui.Localization.GetString("globalCaptionSideStudOffset"), joinTypeInfo, "");
			CreateBlockRuleParameters(joinTypeInfo, isLeft: false);
			CreateLinkToWallRuleParameters(dfi, isCustomJoin: false, isFlipHoridzontal: true);
			// Reassigns the selection once the dependent parameters exist.
			ruleParameterExtended.ValueString = ruleParameterExtended.ValueString;
		}

		public string Validate(RuleParameterExtended rp)
		{
			string message = null;
			// A zero result from the validator replaces its message with the positive-number
			// prompt. Any other result returns the validator's message unchanged.
			if (RulePameterextendedValidator.ValidateDouble(rp, dhe, out message) == 0.0)
			{
				message = Ac.Mui.Localization.GetString("messageEnterPossitiveNumericValue");
			}
			return message;
		}

		/// <summary>
		/// Link-to-wall and side stud values are written first. If "ruleTJoinType" is missing or
		/// its value does not parse, the exception is swallowed and TJoinType keeps its previous
		/// value, and blocking is still updated afterwards.
		/// </summary>
		public void UpdateFromRuleParameters(DefaultWallFrameInfo joinInfo, Document doc)
		{
			UpdateLinkToWallRuleParameters();
			UpdateSideStudOffsetRuleParameters();
			try
			{
				joinInfo.TJoinType = (FramingJoins.JoinTypes.TJoinType)Enum.Parse(typeof(FramingJoins.JoinTypes.TJoinType), RuleParameters.First((RuleParameterExtended x) => x.Name == "ruleTJoinType").GetValueString());
			}
			catch
			{
			}
			UpdateBlockRuleParameters();
		}

		/// <summary>
		/// Same write-back as the default overload, but it targets the custom join's JoinType.
		/// </summary>
		public void UpdateFromRuleParameters(TJoinInfo tJoinInfooo, Document doc)
		{
			UpdateLinkToWallRuleParameters();
			UpdateSideStudOffsetRuleParameters();
			try
			{
				tJoinInfooo.JoinType = (FramingJoins.JoinTypes.TJoinType)Enum.Parse(typeof(FramingJoins.JoinTypes.TJoinType), RuleParameters.First((RuleParameterExtended x) => x.Name == "ruleTJoinType").GetValueString());
			}
			catch
			{
			}
			UpdateBlockRuleParameters();
		}

		/// <summary>
		/// Custom-join variant. The TJoinInfo supplies the configuration and the selection, Init
		/// receives isCustomJoin, and link-to-wall reads the frame's DefaultFrameInfo.
		/// </summary>
		internal void CreateRuleParameters(TJoinInfo tJoinInfooo, Document doc2, TotalFrame frame, BeamTypesCahce beamCache2, Config.ConfigurationType ct2)
		{
			StructuralMaterialType currentStructuralMaterialType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			Init(doc2, beamCache2, ct2, tJoinInfooo.ConnectionConfig, currentStructuralMaterialType, FramingJoins.JoinTypes.WallJoinType.T, isCustomJoin: true);
			RuleParameterExtended ruleParameterExtended = new RuleParameterExtended();
			ruleParameterExtended.Name = "ruleTJoinType";
			ruleParameterExtended.Caption = "    " + Ac.Mui.Localization.GetString("globalCaptionTConnection");
			ruleParameterExtended.IsVisible = !MigrateFrameEndsAndTToCustomJoins.EnableMigrate;
			foreach (FramingJoins.JoinTypes.TJoinType item in FramingJoins.JoinTypes.TJoinTypeUtils.GetSortedEnumValues())
			{
				if (FramingJoins.JoinTypes.TJoinTypeUtils.IsConfigurationAllowed(item, currentStructuralMaterialType))
				{
					ruleParameterExtended.AddKeyValue(Enum.GetName(typeof(FramingJoins.JoinTypes.TJoinType), item), OpeningHeaderTypeUtils.GetDescription(item), FrameEndTypeUtils.GenereateFrameEndTag(item, FramingJoins.JoinTypes.WallJoinType.T));
				}
			}
			try
			{
				ruleParameterExtended.ValueString = Enum.GetName(typeof(FramingJoins.JoinTypes.TJoinType), tJoinInfooo.JoinType);
			}
			catch
			{
			}
			ruleParameterExtended.SetDataType(typeof(string));
			base.RuleParameters.Add(ruleParameterExtended);
			JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance(tJoinInfooo.JoinType);
			CreateSideStudOffsetRuleParameters(Ac.Mui.Localization.GetString("globalCaptionSideStudOffset"), joinTypeInfo, "");
			CreateBlockRuleParameters(joinTypeInfo, isLeft: false);
			CreateLinkToWallRuleParameters(frame.DefaultFrameInfo, isCustomJoin: false, isFlipHoridzontal: true);
			ruleParameterExtended.ValueString = ruleParameterExtended.ValueString;
		}

		/// <summary>
		/// Senders that are not a RuleParameterExtended are ignored. When the T join type changes,
		/// JoinTypeInfo is derived again and visibility is updated, using the fixed end type
		/// FrameEndType._0Y0X0Z. A parse failure is swallowed, and unlike the L join no secondary
		/// handler is raised.
		/// </summary>
		public override void PropertyChangedMy(object sender, PropertyChangedEventArgs e)
		{
			RuleParameterExtended ruleParameterExtended = sender as RuleParameterExtended;
			if (ruleParameterExtended != null)
			{
				try
				{
					base.PropertyChangedMy(sender, e);
					if (ruleParameterExtended.Name == "ruleTJoinType")
					{
						JoinTypeInfo joinTypeInfo = FramingJoins.Configuration.TJoinConfigurationBase.IsBlockingAndDistance((FramingJoins.JoinTypes.TJoinType)Enum.Parse(typeof(FramingJoins.JoinTypes.TJoinType), ruleParameterExtended.GetValueString()));
						SetSideStudOffsetRuleParametersVisibility(joinTypeInfo, FrameEndType._0Y0X0Z);
						SetBlockingRuleParametersVisibility(joinTypeInfo);
					}
				}
				catch
				{
				}
			}
		}
	}
}
