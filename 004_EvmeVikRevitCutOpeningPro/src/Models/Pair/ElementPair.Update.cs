/*
 * Finds out how a placed opening element and its cutting and host elements differ from the state
 * stored in the pair, then either records those changes in the pair or pushes the stored state
 * back onto the element. DefineChange runs a set of Check probes (type, MEP system, offsets,
 * dimensions, position, host, form) and DefineChangeTypeByPriority reduces them to a single
 * ElementChangeType, which FindChanges stores in PairStateType. UpdatePair later reads
 * PairStateType and repeats the probes. With undo false it copies the element's current values
 * into the pair fields; with undo true it restores most of them on the element. Joined openings
 * run the cutting-element checks through their SubElementPairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
	public partial class ElementPair : IPair, IEquatable<IPair>
	{

		/// <summary>
		/// Handles changes in a fixed order: MEP system data, type and form, position, dimensions,
		/// offsets, host. Then PairStateType is reset to None. Any exception is swallowed, which
		/// skips the remaining steps, including that reset.
		/// </summary>
		private void UpdatePair(CoBimCoreManager cutDocumentManager, bool undo, bool showMessage)
		{
			try
			{

                ElementChangeType systemClassificationChange = ElementChangeType.None;
                ElementChangeType systemNameChange = ElementChangeType.None;
                ElementChangeType systemTypeNameChange = ElementChangeType.None;

                // update is !undo, so MEP system data is written back only when changes are being
                // accepted; in undo mode this call only compares.
                CheckForMepSystemChange(ref systemClassificationChange, ref systemNameChange, ref systemTypeNameChange, !undo);

				// Compares the stored "Family:Type" text with the element's current one. Unlike
				// DefineChange, an empty stored value counts as a change here.
				ElementChangeType symbolChange = FamilyAndType == ElementInfoUtils.GetFamilyAndTypeName(oElement, true)
					? ElementChangeType.None
					: ElementChangeType.ChangedOpeningType;

				// CheckForm may overwrite tempElementForm through ref with the form it finds; the
				// accept branch then stores that value.
				OpeningShape tempElementForm = CurrentElementForm;
				if (CheckForm(ref tempElementForm) != ElementChangeType.None
					|| symbolChange != ElementChangeType.None)
				{
					if (undo)
					{
						FamilySymbol symbol = null;
						if (!string.IsNullOrWhiteSpace(FamilyAndType))
						{
							// The stored text is split on ':' and used only when it gives exactly
							// two parts, family then type; any other count falls through to the
							// form-based symbol below.
							var details = FamilyAndType.Split(new[] { ":" }, StringSplitOptions.None);

							if (details != null && details.Length == 2)
							{
								// Only Generic Model symbols in the opening's own document are
								// searched.
								var symbols = CollectorUtils.GetFamilySymbolsOfCategory(this.oElement.Document, BuiltInCategory.OST_GenericModel);

								if (!symbols.IsNullOrEmpty())
								{
									symbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(details[1].Trim(), details[0].Trim(), symbols, true);
								}
							}
						}

						// Fallback when the stored type can't be found: the default opening symbol
						// for the stored form in the current project document.
						if (symbol == null)
						{
                            symbol = CutDocumentManager.GetOpeningSymbolByOpeningShape(cutDocumentManager.DocH.CurrentProjectDocument, CurrentElementForm);
						}

						if (symbol != null)
						{
							this.oElement.ChangeTypeId(symbol.Id);
						}
						else
						{
							// The return abandons the rest of the update, so position, dimensions,
							// offsets and host stay untouched and PairStateType keeps its value.
							if (showMessage && !string.IsNullOrWhiteSpace(FamilyAndType))
							{
								EvmeVik.Revit.Extentions.Utilities.MessageBoxUtilities.ShowMessage1(string.Format(Ac.Mui.Localization.GetString("messageCouldNotFindPreviousFamilySymbol"), FamilyAndType), System.Windows.Forms.MessageBoxIcon.Exclamation, true, false);
							}
							return;
						}
					}
					else
					{
						// Accepting makes the element's current type and detected form the new
						// baseline; ElementForm and CurrentElementForm get the same value.
						FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(oElement, true);
						this.ElementForm = tempElementForm;
						CurrentElementForm = tempElementForm;
					}
				}

				XYZ newPoint = new XYZ();
                Curve tempLine = null;
				// CheckPosition fills newPoint and tempLine through ref; the flag tells it whether
				// the pair was already marked as moved by either kind of position change.
				ElementChangeType positionChange = CheckPosition(cutDocumentManager, ref newPoint, PairStateType == ElementChangeType.ChangePosition || PairStateType == ElementChangeType.CuttingElementChangedPosition, ref tempLine);
				if (positionChange == ElementChangeType.ChangePosition)
				{
					if (undo)
					{
						(this.oElement.Location as LocationPoint).Point = this.InsertedPoint.GetXYZ();
					}
					else
					{
						(this.oElement.Location as LocationPoint).Point = newPoint;
						// After the point is set, the element is moved by a zero vector.
						// InsertedPoint is then read back from the element's location rather than
						// taken from newPoint.
						ElementTransformUtils.MoveElement(this.oElement.Document, this.oElement.Id, XYZ.Zero);
						this.InsertedPoint = new XYZPoint((this.oElement.Location as LocationPoint).Point);
                        // The cutting element's line found by CheckPosition is stored as its new
                        // location line.
                        CuttingElement.LocationLine = new LinePoints(tempLine);
					}
				}

				// A move of only the cutting element is applied just when accepting; undo leaves
				// the opening where it is for this case.
				if (!undo && positionChange == ElementChangeType.CuttingElementChangedPosition)
				{
					(this.oElement.Location as LocationPoint).Point = newPoint;
					ElementTransformUtils.MoveElement(this.oElement.Document, this.oElement.Id, XYZ.Zero);
					this.InsertedPoint = new XYZPoint((this.oElement.Location as LocationPoint).Point);
					CuttingElement.LocationLine = new LinePoints(tempLine);
				}

				double newWidth = 0;
				double newHeight = 0;
				double newInsulationThickness = 0;
				DimensionsInfo tempDim = null;
				// newWidth, newHeight and newInsulationThickness receive the detected sizes, and
				// tempDim receives the cutting element's dimensions used below.
				ElementChangeType dimmensionChange = CheckDimenisons(ref newWidth, ref newHeight, ref newInsulationThickness, ref tempDim);
				if (dimmensionChange != ElementChangeType.None)
				{
					// Only a plain ChangeDimension is undone; any other non-None result falls to
					// the else branch and is applied even when undo is true.
					if (undo && dimmensionChange == ElementChangeType.ChangeDimension)
					{
						SetInsertedDimmensions();
					}
					else
					{
						if (this.HostElement.oElement is Wall)
						{
							List<Face> profileFaces = new List<Face>();
							List<XYZ> profilePoints = new List<XYZ>();

                            // For walls, the size is recomputed from the points where the cutting
                            // element's line passes through the wall faces.
                            CommonOpening.FindIntersectionDataByPlanes(this.HostElement.oElement, ref profileFaces, cutDocumentManager.DocH.GetLocationCurveForCuttingElement(this.CuttingElement.oElement) as Autodesk.Revit.DB.Line, ref profilePoints);

							// The recomputation needs exactly two points, one on each side of the
							// wall; otherwise the sizes from CheckDimenisons are kept.
							if (profilePoints?.Count == 2)
							{
								double wallWidth = HostObjectUtilities.GetHostThickness(this.HostElement.oElement);
								double profileWidth = profilePoints[0].DistanceTo(profilePoints[1]);
								// flatWidth is the plan distance between the two points with Z
								// dropped, and maxHeight is their Z difference. For points (0,0,0)
								// and (3,4,1): flatWidth = 5, maxHeight = 1.
								XYZ p1 = new XYZ(profilePoints[0].X, profilePoints[0].Y, 0);
								XYZ p2 = new XYZ(profilePoints[1].X, profilePoints[1].Y, 0);
								double flatWidth = p1.DistanceTo(p2);
								p1 = new XYZ(0, 0, profilePoints[0].Z);
								p2 = new XYZ(0, 0, profilePoints[1].Z);
								double maxHeight = p1.DistanceTo(p2);

								double hForCalculation = 0;

								// hForCalculation is the other leg of a right triangle with
								// hypotenuse flatWidth and leg wallWidth. Example: flatWidth 5,
								// wallWidth 3 gives 4. A pass nearly square to the wall keeps 0,
								// and the sqrt argument is never negative.
								if ((flatWidth - wallWidth) > 0.001)
								{
									hForCalculation = Math.Sqrt(Math.Pow(flatWidth, 2) - Math.Pow(wallWidth, 2));
								}

								// Half of the cutting element's width and height are passed in,
								// together with the skew run, the vertical rise and the wall
								// thickness.
								DimensionsAndShape.GetWHRecalculated(tempDim.WidthOrInnerDiameter / 2, tempDim.HeightOrOuterDiameter / 2, hForCalculation, maxHeight, wallWidth, out double newWd, out double newHg);

								newWidth = newWd;
								newHeight = newHg;
							}
						}
						// OpeningDiameterConst and OpeningHeightConst both take newHeight.
						this.OpeningDiameterConst = newHeight;
						this.OpeningHeightConst = newHeight;
						this.OpeningWidthConst = newWidth;
						this.InsertedDimentions.HeightOrOuterDiameter = newHeight;
						this.InsertedDimentions.WidthOrInnerDiameter = newWidth;
						this.CuttingElement.InsulationThickness = newInsulationThickness;
						if (this.CuttingElement.oElement != null)
						{
							// With the cutting dimensions known, the raw sizes are copied and the
							// pair switches to ByOffset before the inserted dimensions and cut
							// offset are set again.
							if (tempDim != null)
							{
								this.Dimentions.HeightOrOuterDiameter = tempDim.HeightOrOuterDiameter;
								this.Dimentions.WidthOrInnerDiameter = tempDim.WidthOrInnerDiameter;
								this.Dimentions.DimOD = tempDim.DimOD;
								this.InsertedDimentions.DimOD = tempDim.DimOD;

								OpeningDimensionsType = OpeningSizeType.ByOffset;
								SetInsertedDimmensions();
								SetCutOffset();
							}
						}
					}
				}

				// For DefinedSize the offsets are compared against zero, so the starting values
				// are zero too. Values that CheckForCutOffset never reaches then stay zero, or
				// otherwise stay the stored offsets.
				bool definedSizeOffsets = this.OpeningDimensionsType == OpeningSizeType.DefinedSize;
				double newCutOffset = definedSizeOffsets ? 0 : this.CutOffset;
				double newCutAdditionalTopOffset = definedSizeOffsets ? 0 : this.AdditionalTopCutOffset;
				double newCutAdditionalBottomOffset = definedSizeOffsets ? 0 : this.AdditionalBottomCutOffset;
				double newDepthOffset = definedSizeOffsets ? 0 : this.DepthOffset;
				ElementChangeType offsetChange = CheckForCutOffset(ref newCutOffset, ref newCutAdditionalTopOffset, ref newCutAdditionalBottomOffset, ref newDepthOffset);
				if (offsetChange != ElementChangeType.None)
				{
					if (undo)
					{
						// For DefinedSize the stored offsets are zeroed and the type is set to
						// ByOffset just for the SetOffsets call, then put back to DefinedSize.
						if (this.OpeningDimensionsType == OpeningSizeType.DefinedSize)
						{
							this.CutOffset = 0;
							this.AdditionalTopCutOffset = 0;
							this.AdditionalBottomCutOffset = 0;
							this.OpeningDimensionsType = OpeningSizeType.ByOffset;
							SetOffsets();
							this.OpeningDimensionsType = OpeningSizeType.DefinedSize;
						}
						else
						{
							SetOffsets();
						}
					}
					else
					{
						// Accepting any offset edit turns the pair into ByOffset and assigns all
						// four values. Those CheckForCutOffset stopped before keep the values
						// chosen above.
						this.OpeningDimensionsType= OpeningSizeType.ByOffset;
						this.CutOffset = newCutOffset;
						this.AdditionalTopCutOffset = newCutAdditionalTopOffset;
						this.AdditionalBottomCutOffset = newCutAdditionalBottomOffset;
						this.DepthOffset = newDepthOffset;
					}
				}

				ElementInfoCS tempHostObject = null;
				// When the host differs, a new HostElement wraps the detected host and the host
				// shared parameter is written again.
				ElementChangeType hostChange = CheckHost(ref tempHostObject);
				if (hostChange != ElementChangeType.None)
				{
					this.HostElement = new HostElement(tempHostObject.HostElement);
					AssignHostSharedParameter();
				}
				// A final zero move, then PairStateType is set to None to mark the pair as
				// handled.
				ElementTransformUtils.MoveElement(this.oElement.Document, this.oElement.Id, XYZ.Zero);
				PairStateType = ElementChangeType.None;
			}
			catch 
			{
			}
		}

        /// <summary>
        /// Compares the stored system classification, system name and system type name of the
        /// cutting element, or of each sub-pair's cutting element, with the values MepSystemUtils
        /// reads now, and returns the result through the ref flags. With update true, changed data
        /// is also assigned again.
        /// </summary>
        private void CheckForMepSystemChange(ref ElementChangeType systemClassificationChange, ref ElementChangeType systemNameChange, ref ElementChangeType systemTypeNameChange, bool update)
        {
            if(IsJoined)
            {
                bool joinedSytemDataChanged = false;

                // The flags are overwritten for each sub-pair. With update false the loop returns
                // at the first sub-pair that differs, so the flags describe that one.
                foreach(ElementPair elementPair in this.SubElementPairs)
                {
                    if(elementPair.CuttingElement.oElement != null)
                    {
                        systemClassificationChange = (elementPair.CuttingElement.SystemClassification != MepUtils.MepSystemUtils.GetSystemClassification(elementPair.CuttingElement.oElement))
                            ? ElementChangeType.ChangedSystemClassification
                            : ElementChangeType.None;

                        systemNameChange = (elementPair.CuttingElement.SystemName != MepUtils.MepSystemUtils.GetSystemName(elementPair.CuttingElement.oElement))
                            ? ElementChangeType.ChangedSystemName
                            : ElementChangeType.None;

                        systemTypeNameChange = (elementPair.CuttingElement.SystemTypeName != MepUtils.MepSystemUtils.GetSystemTypeName(elementPair.CuttingElement.oElement))
                            ? ElementChangeType.ChangedSystemType
                            : ElementChangeType.None;
                    }

                    if(!update)
                    {
                        if(systemClassificationChange != ElementChangeType.None || 
                            systemNameChange != ElementChangeType.None ||
                            systemTypeNameChange != ElementChangeType.None)
                        {
                            return;
                        }
                    }

                    if(update)
                    {
                        if (systemClassificationChange != ElementChangeType.None ||
                            systemNameChange != ElementChangeType.None ||
                            systemTypeNameChange != ElementChangeType.None)
                        {
                            joinedSytemDataChanged = true;
                            
                            elementPair.CuttingElement.AssignMepSystemData();
                        }
                    }
                }

                // Once any sub-pair was refreshed, the data of all sub-pairs is gathered onto this
                // joined pair and its parameters are written.
                if(joinedSytemDataChanged)
                {
                    ElementPairUtils.CollectMepSystemsData(this.SubElementPairs, this);
                    AssignMepSystemDataParameters();
                }
            }
            else
            {
                // Without a cutting element the flags keep the values the caller passed in.
                if(CuttingElement.oElement != null)
                {
                    systemClassificationChange = (CuttingElement.SystemClassification != MepUtils.MepSystemUtils.GetSystemClassification(CuttingElement.oElement))
                        ? ElementChangeType.ChangedSystemClassification
                        : ElementChangeType.None;

                    systemNameChange = (CuttingElement.SystemName != MepUtils.MepSystemUtils.GetSystemName(CuttingElement.oElement))
                        ? ElementChangeType.ChangedSystemName
                        : ElementChangeType.None;

                    systemTypeNameChange = (CuttingElement.SystemTypeName != MepUtils.MepSystemUtils.GetSystemTypeName(CuttingElement.oElement))
                        ? ElementChangeType.ChangedSystemType
                        : ElementChangeType.None;
                }

                if(update)
                {
                    if (systemClassificationChange != ElementChangeType.None ||
                        systemNameChange != ElementChangeType.None ||
                        systemTypeNameChange != ElementChangeType.None)
                    {
                        CuttingElement.AssignMepSystemData();
                        AssignMepSystemDataParameters();
                    }
                }
            }
        }

		/// <summary>
		/// With no docManager nothing happens and PairStateType keeps its value. A missing opening
		/// element is marked Add.
		/// </summary>
		public void FindChanges(CoBimCoreManager docManager, bool revision)
		{
			if (docManager != null)
			{
				if (this.oElement == null)
				{
					PairStateType = ElementChangeType.Add;
					return;
				}

				PairStateType = DefineChange(docManager, revision);
			}
		}

		/// <summary>
		/// Runs every probe and ranks the results. With revision true it first checks whether the
		/// cutting elements still exist. An exception returns None.
		/// </summary>
		public ElementChangeType DefineChange(CoBimCoreManager docManager, bool revision)
		{
			ElementChangeType changeType = ElementChangeType.None;
			try
			{
				if (this.oElement != null)
				{
					if (revision)
					{
						// For joined openings, Delete or Unjoin ends the check at once; any other
						// result goes on to the normal probes.
						if (IsJoined)
						{
							ElementChangeType joinedChange = DefineIfUnjoinOrDeleteForJoinedOpening();
							if (joinedChange == ElementChangeType.Delete || joinedChange == ElementChangeType.Unjoin)
							{
								return joinedChange;
							}
						}
						else if (CuttingElement.oElement == null)
						{
							return ElementChangeType.Delete;
						}
					}

					// An empty stored type name is not treated as a type change here.
					ElementChangeType symbolChange = !string.IsNullOrWhiteSpace(FamilyAndType) && FamilyAndType != ElementInfoUtils.GetFamilyAndTypeName(oElement, true)
						? ElementChangeType.ChangedOpeningType
						: ElementChangeType.None;

					ElementChangeType systemClassificationChange = ElementChangeType.None;
					ElementChangeType systemNameChange = ElementChangeType.None;
					ElementChangeType systemTypeNameChange = ElementChangeType.None;
					// update false keeps this call a pure comparison with no writes.
					CheckForMepSystemChange(ref systemClassificationChange, ref systemNameChange, ref systemTypeNameChange, false);

					// The starting values are zero, so parameters that CheckForCutOffset doesn't
					// read report zero.
					double newCutOffset = 0;
					double newCutAdditionalTopOffset = 0;
					double newCutAdditionalBottomOffset = 0;
					double newDepthOffset = 0;
					ElementChangeType offsetChange = CheckForCutOffset(ref newCutOffset, ref newCutAdditionalTopOffset, ref newCutAdditionalBottomOffset, ref newDepthOffset);

					double newWidth = 0;
					double newHeight = 0;
					double newInsulationThickness = 0;
					DimensionsInfo tempDim = null;
					ElementChangeType dimmensionChange = CheckDimenisons(ref newWidth, ref newHeight, ref newInsulationThickness, ref tempDim);

					XYZ newPoint = new XYZ();
					Curve tempLine = null;
					ElementChangeType positionChange = CheckPosition(docManager, ref newPoint, revision, ref tempLine);

					ElementInfoCS tempHostObject = null;
					ElementChangeType hostChange = CheckHost(ref tempHostObject);

					ElementChangeType formChange = ElementChangeType.None;
					// Form changes are not checked for joined openings.
					if (!IsJoined)
					{
						OpeningShape tempElementForm = CurrentElementForm;
						formChange = CheckForm(ref tempElementForm);
					}

					changeType = DefineChangeTypeByPriority(symbolChange, systemClassificationChange, systemNameChange, systemTypeNameChange, offsetChange, dimmensionChange, positionChange, hostChange, formChange);
				}
				else if (IsJoined)
				{
					ElementChangeType joinedChange = DefineIfUnjoinOrDeleteForJoinedOpening();
					if (joinedChange == ElementChangeType.Delete || joinedChange == ElementChangeType.Unjoin)
					{
						return joinedChange;
					}
				}
				else
				{
					return ElementChangeType.Delete;
				}
			}
			catch
			{
			}
			return changeType;
		}

		/// <summary>
		/// Delete if every sub-pair lost its cutting element. An empty SubElementPairs also gives
		/// Delete, since All is true on an empty sequence. If only some are missing, each sub-pair
		/// is marked Delete or Add and Unjoin is returned. Otherwise the result is None.
		/// </summary>
		public ElementChangeType DefineIfUnjoinOrDeleteForJoinedOpening()
		{
			if (IsJoined)
			{
				if (this.SubElementPairs.All(pair => pair.CuttingElement.oElement == null))
				{
					return ElementChangeType.Delete;
				}

				if (this.SubElementPairs.Any(pair => pair.CuttingElement.oElement == null))
				{
					foreach (ElementPair elementPair in this.SubElementPairs)
					{
						elementPair.PairStateType = elementPair.CuttingElement.oElement == null
							? ElementChangeType.Delete
							: ElementChangeType.Add;
					}
					return ElementChangeType.Unjoin;
				}
			}
			return ElementChangeType.None;
		}

		/// <summary>
		/// Order of precedence: type, dimensions, position, host, form, offsets, system type name,
		/// system name, classification. Example: a dimension change plus ChangePosition gives
		/// ChangePositionSize, and a form change plus an offset change gives the form change.
		/// </summary>
		public static ElementChangeType DefineChangeTypeByPriority(ElementChangeType openingSymbolChange, ElementChangeType systemClassificationChange, ElementChangeType systemNameChange, ElementChangeType systemTypeNameChange, ElementChangeType offsetChange, ElementChangeType dimmensionChange, ElementChangeType positionChange, ElementChangeType hostChange, ElementChangeType formChange)
		{
			ElementChangeType changeType = ElementChangeType.None;

			if (openingSymbolChange != ElementChangeType.None)
			{
				changeType = openingSymbolChange;
			}
			else if (dimmensionChange != ElementChangeType.None)
			{
				changeType = positionChange != ElementChangeType.None
					? ElementChangeType.ChangePositionSize
					: dimmensionChange;
			}
			else if (positionChange != ElementChangeType.None)
			{
				changeType = positionChange;
			}
			else if (hostChange != ElementChangeType.None)
			{
				changeType = hostChange;
			}
			else if (formChange != ElementChangeType.None)
			{
				changeType = formChange;
			}
			else if (offsetChange != ElementChangeType.None)
			{
				changeType = offsetChange;
			}
			else if (systemTypeNameChange != ElementChangeType.None)
			{
				changeType = systemTypeNameChange;
			}
			else if (systemNameChange != ElementChangeType.None)
			{
				changeType = systemNameChange;
			}
			else if (systemClassificationChange != ElementChangeType.None)
			{
				changeType = systemClassificationChange;
			}

			return changeType;
		}

		/// <summary>
		/// Reads the cut, top, bottom and depth offset parameters from the opening as doubles and
		/// compares each with its stored value, or with 0 under DefinedSize, using a tolerance. A
		/// missing or non-double parameter counts as unchanged and leaves its ref value as passed.
		/// </summary>
		public ElementChangeType CheckForCutOffset(ref double newCutOffset, ref double newCutAdditionalTopOffset, ref double newCutAdditionalBottomOffset, ref double newDepthOffset)
		{
			ElementChangeType offsetChange = ElementChangeType.None;
			try
			{
				if (this.oElement != null)
				{
					bool definedSize = OpeningDimensionsType == OpeningSizeType.DefinedSize;

					Parameter parameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_CutOffset);
					if (parameter != null && parameter.StorageType == StorageType.Double)
					{
						newCutOffset = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
						if (!DoubleUtilities.IsDoublesEqual(definedSize ? 0d : CutOffset, newCutOffset))
						{
							offsetChange = ElementChangeType.ChangeCutOffset;
						}
					}

					// The parameters are checked in a fixed order and checking stops at the first
					// difference. The new* values after that point keep whatever the caller passed
					// in; UpdatePair passes the stored offsets.
					if (offsetChange == ElementChangeType.None)
					{
						parameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);
						if (parameter != null && parameter.StorageType == StorageType.Double)
						{
							newCutAdditionalTopOffset = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
							if (!DoubleUtilities.IsDoublesEqual(definedSize ? 0d : AdditionalTopCutOffset, newCutAdditionalTopOffset))
							{
								offsetChange = ElementChangeType.ChangeCutOffset;
							}
						}
					}

					if (offsetChange == ElementChangeType.None)
					{
						parameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);
						if (parameter != null && parameter.StorageType == StorageType.Double)
						{
							newCutAdditionalBottomOffset = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
							if (!DoubleUtilities.IsDoublesEqual(definedSize ? 0d : AdditionalBottomCutOffset, newCutAdditionalBottomOffset))
							{
								offsetChange = ElementChangeType.ChangeCutOffset;
							}
						}
					}

					if (offsetChange == ElementChangeType.None)
					{
						// The depth offset is read only when all three cut offsets matched.
						parameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_DepthOffset);
						if (parameter != null && parameter.StorageType == StorageType.Double)
						{
							newDepthOffset = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameter);
							if (!DoubleUtilities.IsDoublesEqual(definedSize ? 0d : DepthOffset, newDepthOffset))
							{
								offsetChange = ElementChangeType.ChangeCutOffset;
							}
						}
					}
				}
			}
			catch
			{
			}
			// After an exception, the result detected before the failure is returned.
			return offsetChange;
		}
    }
}
