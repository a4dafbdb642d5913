/*
 * Presents one V join's settings as rule parameters and copies edits back, following the same
 * steps as the free-end view model. The end-type parameter, keyed "ruleVJoinType", is built hidden
 * and stores plain enum names. Before the blocking info decides side-stud offset visibility, it is
 * marked as a V join, both when parameters are created and when the end type changes. The
 * frame-end offset and link-to-wall parameters are created with their extra flag set to true. A
 * CreateRuleParameters overload must run before the update methods, which look parameters up by
 * name.
 */
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.Configuration;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins
{
	public class VJoinInfoWPF : RotatableConnectionBaseVM
	{
		/// <summary>
		/// The default V is always replaced, because the only constructor assigns the passed join
		/// type.
		/// </summary>
		readonly WallJoinType _vJoinType = WallJoinType.V;
		
		public VJoinInfoWPF(WallJoinType vJoinType, TypesFilter typesFilter, bool extendEndsEnabled, IEventAggregator eventAggregator) : base(typesFilter, extendEndsEnabled, eventAggregator)
		{
			_vJoinType = vJoinType;
			GroupName = "V Connections";
			StudsType = StudType.VJoinStud;
			TAG = vJoinType.ToString();
		}
		
		/// <summary>
		/// Init runs first with the V connection config; then the end type, frame-end offsets,
		/// side-stud offsets and link-to-wall parameters are added in that order.
		/// </summary>
		public void CreateRuleParameters(DefaultFrameInfo defaultFrameInfo, Document doc2, BeamTypesCahce beamCache2, ConfigurationType ct2)
		{
			var joinInfo = defaultFrameInfo.DefaultWallFrame;
			RotatableConnectionBase rtcb = joinInfo.GetVConnectionConfig(_vJoinType);

			StructuralMaterialType structuralType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			Init(doc2, beamCache2, ct2, rtcb, structuralType, _vJoinType);

			var rp = new RuleParameterExtended();
			rp.Name = "ruleVJoinType";
			rp.Caption = "    " + WallJoinTypeUtils.GetVJoinCaption(_vJoinType);
			// Lists only the end types allowed for this join, the material and the base field ct;
			// keys are the enum names unchanged.
			foreach (FrameEndType eValue in Enum.GetValues(typeof(FrameEndType)))
			{
				if (FrameEndTypeUtils.IsConfigurationAllowed(eValue, _vJoinType, ct, structuralType))
				{
					rp.AddKeyValue(Enum.GetName(typeof(FrameEndType), eValue), OpeningHeaderTypeUtils.GetDescription(eValue), FrameEndTypeUtils.GenereateFrameEndTag(eValue, _vJoinType));
				}
			}
			// There is no guard here: an end type without a name makes GetName return null, and
			// that null is stored as the value.
			rp.ValueString = Enum.GetName(typeof(FrameEndType), joinInfo.GetFrameEndType(_vJoinType));
			rp.SetDataType(typeof(string));
			rp.IsVisible = false;
			_ruleParameters.Add(rp);

			CreateFrameEndOffsetRuleParameters(true);

			FrameEndType wallType = joinInfo.GetFrameEndType(_vJoinType);
			var prelimResultInfo = TJoinConfigurationBase.IsBlockingAndDistance(wallType);
			// IsVJoin is set before the info is used, here and in PropertyChangedMy, so creation
			// and later visibility changes see the same flag.
			prelimResultInfo.IsVJoin = true;
			CreateSideStudOffsetRuleParameters(prelimResultInfo, wallType);

			CreateLinkToWallRuleParameters(defaultFrameInfo, true);
			// Reassigning the same value once the dependents exist lets the setter's handling of a
			// selection run again with them present.
			rp.ValueString = rp.ValueString;
		}
		
		/// <summary>
		/// Same build for one end segment, using the segment's own config and end type; the
		/// link-to-wall parameters still come from the frame's default info.
		/// </summary>
		public void CreateRuleParameters(EndFrameSegment endSegment, Document doc2, TotalFrame frame, BeamTypesCahce beamCache2, ConfigurationType ct2)
		{
			StructuralMaterialType structuralType = GLOBAL_STATE.GetCurrentStructuralMaterialType();
			Init(doc2, beamCache2, ct2, endSegment.ConnectionConfig, structuralType, _vJoinType, true);

			var rp = new RuleParameterExtended();
			rp.Name = "ruleVJoinType";
			rp.Caption = "    " + WallJoinTypeUtils.GetVJoinCaption(_vJoinType);

			foreach (FrameEndType eValue in Enum.GetValues(typeof(FrameEndType)))
			{
				if (FrameEndTypeUtils.IsConfigurationAllowed(eValue, _vJoinType, ct, structuralType))
				{
					rp.AddKeyValue(Enum.GetName(typeof(FrameEndType), eValue), OpeningHeaderTypeUtils.GetDescription(eValue), FrameEndTypeUtils.GenereateFrameEndTag(eValue, _vJoinType));
				}
			}
			rp.ValueString = Enum.GetName(typeof(FrameEndType), endSegment.EndType);
			rp.SetDataType(typeof(string));
			rp.IsVisible = false;
			_ruleParameters.Add(rp);

			CreateFrameEndOffsetRuleParameters(true);
			FrameEndType wallType = endSegment.EndType;
			var prelimResultInfo = TJoinConfigurationBase.IsBlockingAndDistance(wallType);
			prelimResultInfo.IsVJoin = true;
			CreateSideStudOffsetRuleParameters(prelimResultInfo, wallType);
			CreateLinkToWallRuleParameters(frame.DefaultFrameInfo, true);

			rp.ValueString = rp.ValueString;
		}
		
		/// <summary>
		/// Because of the inner try, a missing or unparsable end type still lets the frame-end
		/// offsets be written; the outer catch covers the other update steps.
		/// </summary>
		public void UpdateFromRuleParameters(DefaultWallFrameInfo joinInfo, Document doc)
		{
			try
			{
				UpdateLinkToWallRuleParameters();

				UpdateSideStudOffsetRuleParameters();
			
				try
				{
					FrameEndType resultJoinType =
						(FrameEndType)Enum.Parse(typeof(FrameEndType), _ruleParameters.ToList().Find(x => x.Name == "ruleVJoinType").GetValueString());
					joinInfo.SetFrameEndType(_vJoinType, resultJoinType);
				}
				catch
				{
				}
				
				UpdateFrameEndOffsetRuleParameters();

			}
			catch (Exception ex) { }
		}
		
		/// <summary>
		/// Unlike the overload above, nothing is caught here, so a missing parameter or bad value
		/// throws to the caller before EndType and the frame-end offsets are updated.
		/// </summary>
		public void UpdateFromRuleParameters(EndFrameSegment endSegment, Document doc)
		{
			UpdateLinkToWallRuleParameters();
			UpdateSideStudOffsetRuleParameters();
			endSegment.EndType = (FrameEndType)Enum.Parse(typeof(FrameEndType), _ruleParameters.ToList().Find(x => x.Name == "ruleVJoinType").GetValueString());

			UpdateFrameEndOffsetRuleParameters();
		}
		
		/// <summary>
		/// Recomputes side-stud offset visibility whenever the hidden end-type parameter changes;
		/// errors are swallowed.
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
						if (emitter.Name == "ruleVJoinType")
                        {
							FrameEndType end = (FrameEndType)Enum.Parse(typeof(FrameEndType), emitter.GetValueString());
							var prelimResu = TJoinConfigurationBase.IsBlockingAndDistance(end);
							prelimResu.IsVJoin = true;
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
