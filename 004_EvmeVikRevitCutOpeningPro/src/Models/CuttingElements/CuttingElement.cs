/*
 * Holds the serializable data for one element that cuts through a host, such as a duct or pipe,
 * built from a Revit element and optionally the document it came from. Construction records the
 * element's category and, outside the structural opening categories, its profile shape and MEP
 * system values. Later calls fill in the location line, the bid-grouping parameters and the
 * parameters to copy. The LC curve is derived from LocationLine on demand, except during revision,
 * when the current curve overrides it. Bid-grouping values move between this object and an
 * ElementInfoCS by matching parameter names, in both directions.
 */
namespace EvmeVik.Revit.CutOpeningPro.Models.CuttingElements
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;
	using Autodesk.Revit.DB;
	using EvmeVik.Geometry;
	using EvmeVik.MepUtils;
	using EvmeVik.Utilities;
	using EvmeVik.Revit.Extentions.BIDGUI;
	using EvmeVik.ElementExtentions;
	using EvmeVik.Revit.Extentions.Common.StorageClasses;
	using EvmeVik.Revit.Extentions.MEP.Common;
	using EvmeVik.ElementUtils;
	using EvmeVik.ElementUtils.StorageClasses;
	using EvmeVik.Revit.CutOpeningPro.Enums;
	using EvmeVik.Revit.CutOpeningPro.Models.Borders;
	using EvmeVik.Revit.CutOpeningPro.Models.Categories;
	using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
	using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
	using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders;
	using EvmeVik.Revit.CutOpeningPro.Utils;
	using BidDataBidGroupingConstants = EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder.BidDataBidGroupingConstants;

	/// <summary>
	/// Help class to store info about pipe element
	/// </summary>
	[XmlInclude(typeof(CombinedCuttingElement))]
	public class CuttingElement : HostElement
	{
		public CategoryInfo Category;

		public LinePoints LocationLine;

		public LinePoints LocationLineInHost;

		public LinePoints LocationLineFitting;

		public new string IFC_GUID { get; set; }

		public bool IsIFCElement { get; set; }

		public InsertElementData IFCElementData { get; set; }

		public DimensionsInfo FittingDimentions;

		public XYZPoint FittingLp { get; set; }

        public HermiteSplineLine HermiteSpline;

		/// <summary>
		/// Cached curve behind LC. Once built, it stays until LC is assigned, so a later change to
		/// LocationLine does not reach it.
		/// </summary>
		private Curve _lc;

		/// <summary>
		/// Not serialized, so after deserialization the curve is rebuilt from LocationLine on first
		/// read. While Revision is set and a current curve exists, that curve takes priority over
		/// the cache.
		/// </summary>
		[XmlIgnore]
		public new Curve LC {
			get {
				if (Revision && CurrentLocationLine != null) {
					return CurrentLocationLine;
				}
				if (_lc == null && LocationLine != null) {
					_lc = LocationLine.GetGeometryLine();
				}
				return _lc;
			}
			set {
				_lc = value;
			}
		}

		/// <summary>
		/// Determine cutting element as DuctSystem, FabricationPart and etc.
		/// </summary>
		public ElementCategory ElementCategory { get; set; }

		/// <summary>
		/// Applicable for duct and pipe.
		/// </summary>
		public string SystemClassification { get; set; }

		/// <summary>
		/// Applicable for duct and pipe.
		/// </summary>
		public string SystemTypeName { get; set; }

		/// <summary>
		/// Applicable for duct and pipe.
		/// </summary>
		public string SystemTypeUID { get; set; }

		/// <summary>
		/// Applicable for duct and pipe.
		/// </summary>
		public string SystemName { get; set; }

		/// <summary>
		/// Applicable for duct.
		/// </summary>
		public string ServiceType { get; set; }

		/// <summary>
		/// Applicable for duct.
		/// </summary>
		public double InsulationThickness { get; set; }

		public List<ParameterInfo> BidGroupingParameters;

		public List<ParameterInfo> ExportParameters;

		public List<ParameterInfo> ParametersForCopy;

		/// <summary>
		/// Revision and CurrentLocationLine exist only at runtime and are never written to XML.
		/// </summary>
		[XmlIgnore]
		public bool Revision { get; set; }

		[XmlIgnore]
		public Curve CurrentLocationLine { get; set; }

		public CuttingElementType Type { get; set; }

		public DimensionsInfo Dimensions { get; set; }

		[XmlIgnore]
		public FittingGeometryInfo FittingGeometryInfo { get; set; }

		/// <summary>
		/// A value of -1 means no shape was computed. It stays -1 for the parameterless constructor
		/// and for structural opening categories.
		/// </summary>
		public int ProfileShape = -1;

		#region Constructors
		public CuttingElement() { }

		public CuttingElement(Element el)
			: base(el) {

			Category = new CategoryInfo(el);

			// A null element or category is looked up as -1. Only elements outside the structural
			// opening categories get a shape and MEP system data.
			if (!GlobalParametersOpenings.StructuralOpeningCategories.Contains(el?.Category?.Id.IntegerValue ?? -1)) {
				ProfileShape = (int) HangersManager.GetShape(el, false);
				AssignMepSystemData();
			}
		}

		/// <summary>
		/// Chains to the element constructor first, then records the source document. For a linked
		/// document it also stores the link instance's UniqueId, which feeds GetHashCode.
		/// </summary>
		public CuttingElement(Element el, DocumentInfo pipeDocument) : this(el) {
			DocInfo = pipeDocument;

			if (pipeDocument?.LinkDocInst != null)
			{
				LinkedDocInstancesGUID = pipeDocument.LinkDocInst.UniqueId;
			}
		}
		#endregion

		public void CollectBidGroupingParameters(ElementInfoCS elementInfo) {

			// Each call builds a fresh list, common infos first and then mechanical ones,
			// replacing any earlier list. A parameter whose name matches none of the branches
			// keeps the value the constants gave it.
			BidGroupingParameters = BidDataBidGroupingConstants.GetBidGroupingCommonParameterInfos();
			BidGroupingParameters.AddRange(BidDataBidGroupingConstants.GetBidGroupingMechanicalParameterInfos());

			foreach (var parameter in BidGroupingParameters) {
				if (parameter.Name == "Mark") {
					parameter.Value = elementInfo.Mark;
				} else if (parameter.Name == "Type Mark") {
					parameter.Value = elementInfo.TypeMark;
				} else if (parameter.Name == "Document") {
					parameter.Value = elementInfo.Document;
				} else if (parameter.Name == "Id") {
					parameter.Value = elementInfo.Id.ToString();
				} else if (parameter.Name == "Category") {
					parameter.Value = elementInfo.Category;
				} else if (parameter.Name == "Phase") {
					parameter.Value = elementInfo.Phase;
				} else if (parameter.Name == "Family") {
					parameter.Value = elementInfo.Family;
				} else if (parameter.Name == "Type") {
					parameter.Value = elementInfo.Type;
				} else if (parameter.Name == "Level") {
					parameter.Value = elementInfo.Level;
				} else if (parameter.Name == "System Name") {
					parameter.Value = elementInfo.SystemName;
				} else if (parameter.Name == "System Type") {
					parameter.Value = elementInfo.SystemType;
				}  else if (parameter.Name == "Space Name") {
					parameter.Value = elementInfo.SpaceName;
				} else if (parameter.Name == "Space Number") {
					parameter.Value = elementInfo.SpaceNumber;
				} else if (parameter.Name == "Zone Name") {
					parameter.Value = elementInfo.ZoneName;
				}
			}
		}

		public void CollectAdditionalParametersWhichStartWith() {
			try {
				// Takes only parameters in the model-properties group whose names start with "##".
				// The list is created only when at least one such parameter exists, and any
				// exception is swallowed, so ParametersForCopy can remain null.
				var additionalParameters = oElement.GetParametersInGroupWhichStartWith(GroupTypeId.AdskModelProperties, "##");

				if (!additionalParameters.IsNullOrEmptyIList()) {
					ParametersForCopy = new List<ParameterInfo>();
					foreach (var parameter in additionalParameters) {
						var parInfo = new ParameterInfo(parameter, true);

						// Blank or whitespace values are dropped, so a matching parameter with no
						// value is not copied.
						if (parInfo != null && !string.IsNullOrWhiteSpace(parInfo.Value))
							ParametersForCopy.Add(parInfo);
					}
				}
			} catch {
			}
		}

		/// <summary>
		/// Reverse of CollectBidGroupingParameters. When the list is null or empty, nothing happens
		/// and elementInfo stays unchanged.
		/// </summary>
		public void AssignBidGroupingParametersForElementInfoCS(ElementInfoCS elementInfo) {

			if (!BidGroupingParameters.IsNullOrEmpty()) {

				foreach (var parameter in BidGroupingParameters) {
					if (parameter.Name == "Mark") {
						elementInfo.Mark = parameter.Value;
					} else if (parameter.Name == "Type Mark") {
						elementInfo.TypeMark = parameter.Value;
					} else if (parameter.Name == "Document") {
						elementInfo.Document = parameter.Value;
					} else if (parameter.Name == "Id") {
						int intValue = -1;
						// A non-numeric Id value, for example "abc", falls back to this element's
						// own Id rather than -1.
						if (int.TryParse(parameter.Value, out intValue)) {
							elementInfo.Id = intValue;
						} else {
							elementInfo.Id = this.Id;
						}
					} else if (parameter.Name == "Category") {
						elementInfo.Category = parameter.Value;
					} else if (parameter.Name == "Phase") {
						elementInfo.Phase = parameter.Value;
					} else if (parameter.Name == "Family") {
						elementInfo.Family = parameter.Value;
					} else if (parameter.Name == "Type") {
						elementInfo.Type = parameter.Value;
					} else if (parameter.Name == "Level") {
						elementInfo.Level = parameter.Value;
					} else if (parameter.Name == "System Name") {
						elementInfo.SystemName = parameter.Value;
					} else if (parameter.Name == "System Type") {
						elementInfo.SystemType = parameter.Value;
					} else if (parameter.Name == "Space Name") {
						elementInfo.SpaceName = parameter.Value;
					} else if (parameter.Name == "Space Number") {
						elementInfo.SpaceNumber = parameter.Value;
					} else if (parameter.Name == "Zone Name") {
						elementInfo.ZoneName = parameter.Value;
					}

				}
			}
		}

		/// <summary>
		/// Returns false when there is no underlying element. Otherwise the extension method
		/// decides whether the built-in width and height parameters exist and have values.
		/// </summary>
		public bool HasWHParams() {
			bool hasWHParams = false;

			if (oElement != null) {
				hasWHParams = oElement.HasValidBuiltinWidthAndHeigthParametersWithValuesCheck();
			}

			return hasWHParams;
		}

		#region Methods
		/// <summary>
		/// Fails quietly. If no curve is found or an exception occurs, LocationLine keeps its
		/// previous value.
		/// </summary>
		public void ExtractLocationLine()
		{
			try
			{
				var geometryLine = LocationUtils.GetLocationCurveLine(oElement);

				if (geometryLine != null)
				{
					LocationLine = new LinePoints(geometryLine);
				}
			}
			catch{}
		}

		/// <summary>
		/// Does nothing without an element. SystemTypeName and SystemTypeUID are set only when a
		/// system type is found.
		/// </summary>
		public void AssignMepSystemData() {
			if (oElement != null) {
				SystemClassification = MepSystemUtils.GetSystemClassification(oElement);
				SystemName = MepSystemUtils.GetSystemName(oElement);
				var systemType = MepSystemUtils.GetSystemType(oElement);
				if (systemType != null) {
					SystemTypeName = systemType.Name;
					SystemTypeUID = systemType.UniqueId;
				}

				ServiceType = MepSystemUtils.GetServiceType(oElement);
			}
		}

		/// <summary>
		/// The hash text joins GUID, IFC_GUID, RvtFileName and the link instance id with dashes,
		/// and null parts concatenate as empty. For example, GUID "a", file name "f" and the rest
		/// null give "a--f-".
		/// </summary>
		public override int GetHashCode() {
			return (this.GUID + "-" + this.IFC_GUID + "-" + this.RvtFileName + "-" + LinkedDocInstancesGUID).GetHashCode();
		}
		#endregion
	}
}
