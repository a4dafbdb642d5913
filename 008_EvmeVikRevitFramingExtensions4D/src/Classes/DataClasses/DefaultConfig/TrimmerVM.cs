/*
 * Static helpers for trimmer stud settings: they assign a custom trimmer type to a
 * SingleTrimmerStudManager and fill the position choices of a trimmer parameter.
 */
using EvmeVik.ElementExtentions.StorageClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Trimmer;
using EvmeVik.Revit.FramingExtensions4D.Frame.FrameElements.Opening;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
	public class TrimmerVM
	{
		public static readonly string GroupNameConst = "Trimmer Studs";

		/// <summary>
		/// Order matters here. The type and preassembled flag are set first, then a main-right
		/// trimmer copies its right custom type onto the left. Only after that is the analyzer
		/// initialized with the frame's layer width and FrameV, so it sees the final left type.
		/// </summary>
		public static void UpdateTrimmerManager(SingleTrimmerStudManager trimmerManager, CustomTrimmerType customTrimmerType, Document doc, TotalFrame frame, bool isPreassembled = false, bool isMainRight = false)
		{
			SetCustomTrimmerManager(trimmerManager, customTrimmerType, isPreassembled);
			if (isMainRight)
			{
				trimmerManager.CustomTrimmerType.CustomTypeLeft = trimmerManager.CustomTrimmerType.CustomTypeRight;
			}
			trimmerManager.InitCustomTypeAnalyzer(frame.GetCurrentLayerWidth(), doc, frame.CommonWallFrameInfo.FrameV);
		}

		/// <summary>
		/// Sets only the type and the preassembled flag; initializing the analyzer is left to
		/// UpdateTrimmerManager.
		/// </summary>
		public static void SetCustomTrimmerManager(SingleTrimmerStudManager trimmerManager, CustomTrimmerType customTrimmerType, bool isPreassembled = false)
		{
			trimmerManager.CustomTrimmerType = customTrimmerType;
			trimmerManager.IsPreassembled = isPreassembled;
		}

		/// <summary>
		/// Options are added in a fixed order: bottom frame to top frame, to header, then to sill.
		/// The first two are dropped when their exclude flags are set, and sill is always offered,
		/// so with both flags true only sill remains. The selection is then set to the enum name of
		/// selectedrimmerPossition.
		/// </summary>
		public static void FillSecondRowTrimmePossitionValidOptions(RuleParameterExtended openingTrimmerType, TrimmerType selectedrimmerPossition, bool excludeBottomFrameToTopFrame = false, bool excludeBottomFrameToHeader = false)
		{
			List<KeyValue> list = new List<KeyValue>();
			if (!excludeBottomFrameToTopFrame)
			{
				list.Add(new KeyValue(Enum.GetName(typeof(TrimmerType), TrimmerType.BottomFrameToTopFrame), OpeningHeaderTypeUtils.GetDescription(TrimmerType.BottomFrameToTopFrame)));
			}
			if (!excludeBottomFrameToHeader)
			{
				list.Add(new KeyValue(Enum.GetName(typeof(TrimmerType), TrimmerType.BottomFrameToHeader), OpeningHeaderTypeUtils.GetDescription(TrimmerType.BottomFrameToHeader)));
			}
			list.Add(new KeyValue(Enum.GetName(typeof(TrimmerType), TrimmerType.BottomFrameToSill), OpeningHeaderTypeUtils.GetDescription(TrimmerType.BottomFrameToSill)));
			openingTrimmerType.KeyValues = null;
			openingTrimmerType.KeyValues = list;
			openingTrimmerType.ValueString = Enum.GetName(typeof(TrimmerType), selectedrimmerPossition);
		}
	}
}
