/*
 * Detects and applies changes to a two-connector MEP accessory (the damper) paired with a
 * structural host. DefineDamperChange runs its checks in a fixed order: connected curves, host
 * presence, identity of the connected curves, mapped type, position and size. A terminal result
 * sets PairStateType and stops; other results are collected in ChangeTypes. UpdateType,
 * UpdateDamperSize and UpdatePosition each work inside a SubTransaction. On success each removes
 * its own entry from ChangeTypes and sets PairStateType to None once the list is empty; on failure
 * it marks the pair invalid and rolls back.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.DampersUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Revit.Extentions.MEP;
using EvmeVik.Revit.Extentions.MEP.Common;
using EvmeVik.Revit.Extentions.MEP.DuctAccesories;
using EvmeVik.Utilities;
using InsertElements = EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using System;
using System.Collections.Generic;
using System.Linq;
using static EvmeVik.Geometry.LineUtils;
using static EvmeVik.Geometry.LocationUtils;
using static EvmeVik.Geometry.PointUtils;
using static EvmeVik.MepUtils.ConnectorUtils;
using static Autodesk.Revit.DB.ElementTransformUtils;
using static EvmeVik.ElementUtils.ElementInfoUtils;
using static EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair;

public partial class ElementPair : IPair
{
	/// <summary>
	/// Stops at the first terminal outcome. INVALID or NotConnected can come from the curve
	/// identity check, InvalidChangeType or Delete from the type check, INVALID from the position
	/// check and Delete from the size check. Any other non-None result is appended to ChangeTypes.
	/// A missing element, or any exception, marks the pair Delete.
	/// </summary>
	public void DefineDamperChange(CoBimCoreManager docManager, MappingInfo mappingConfig)
	{
		try
		{
			if (oElement != null)
			{
				// The damper must resolve to exactly one curve on each side; zero, one or three
				// curves all count as NotConnected.
				List<MEPCurve> list = DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(oElement);
				if (CollectionUtils.IsNullOrEmptyIList(list) || list.Count != 2)
				{
					PairStateType = ElementChangeType.NotConnected;
					return;
				}
				if (HostElement == null || HostElement.oElement == null)
				{
					PairStateType = ElementChangeType.NotFoundStructuralHost;
					return;
				}
				// ChangedConnectedElements is only recorded, so the remaining checks still run.
				ElementChangeType elementChangeType = CheckIfDamperIsConnectedToSameMEPCurves(list);
				if (elementChangeType != ElementChangeType.None)
				{
					if (elementChangeType == ElementChangeType.INVALID || elementChangeType == ElementChangeType.NotConnected)
					{
						PairStateType = elementChangeType;
						return;
					}
					ChangeTypes.Add(elementChangeType);
				}
				FamilySymbol newFamilySymbol = null;
				ElementChangeType elementChangeType2 = CheckType(docManager.DocH.CurrentProjectDocument, mappingConfig, list, ref newFamilySymbol);
				if (elementChangeType2 != ElementChangeType.None)
				{
					if (elementChangeType2 == ElementChangeType.InvalidChangeType || elementChangeType2 == ElementChangeType.Delete)
					{
						PairStateType = elementChangeType2;
						return;
					}
					ChangeTypes.Add(elementChangeType2);
				}
				ElementChangeType elementChangeType3 = CheckDamperPosition(docManager);
				if (elementChangeType3 != ElementChangeType.None)
				{
					if (elementChangeType3 == ElementChangeType.INVALID)
					{
						PairStateType = elementChangeType3;
						return;
					}
					ChangeTypes.Add(elementChangeType3);
				}
				ElementChangeType elementChangeType4 = CheckForDamperSizeChange(list);
				if (elementChangeType4 != ElementChangeType.None)
				{
					if (elementChangeType4 == ElementChangeType.Delete)
					{
						PairStateType = ElementChangeType.Delete;
						return;
					}
					ChangeTypes.Add(elementChangeType4);
				}
				// ChangeTypes is not cleared here, so a Delete left in it before this call still
				// overrides everything collected now.
				if (ChangeTypes.Any((ElementChangeType x) => x == ElementChangeType.Delete))
				{
					PairStateType = ElementChangeType.Delete;
				}
				else if (ChangeTypes.Count > 1)
				{
					// None entries are stripped only when there are several entries; a single
					// entry is left as it is.
					ChangeTypes.RemoveAll((ElementChangeType x) => x == ElementChangeType.None);
					if (ChangeTypes.Count > 1)
					{
						ReorderChangeTypes();
					}
				}
			}
			else
			{
				PairStateType = ElementChangeType.Delete;
			}
		}
		catch
		{
			PairStateType = ElementChangeType.Delete;
		}
	}

	/// <summary>
	/// Moves at most one entry to the front, chosen by priority ChangePosition, then ChangedType,
	/// then ChangeDimension; the rest keep their order. Example: [ChangeDimension, ChangedType,
	/// ChangePosition] becomes [ChangePosition, ChangeDimension, ChangedType]. Duplicates of the
	/// chosen type collapse to one entry.
	/// </summary>
	private void ReorderChangeTypes()
	{
		List<ElementChangeType> list = new List<ElementChangeType>();
		if (ChangeTypes.Contains(ElementChangeType.ChangePosition))
		{
			list.Add(ElementChangeType.ChangePosition);
			ChangeTypes.RemoveAll((ElementChangeType x) => x == ElementChangeType.ChangePosition);
		}
		else if (ChangeTypes.Contains(ElementChangeType.ChangedType))
		{
			list.Add(ElementChangeType.ChangedType);
			ChangeTypes.RemoveAll((ElementChangeType x) => x == ElementChangeType.ChangedType);
		}
		else if (ChangeTypes.Contains(ElementChangeType.ChangeDimension))
		{
			list.Add(ElementChangeType.ChangeDimension);
			ChangeTypes.RemoveAll((ElementChangeType x) => x == ElementChangeType.ChangeDimension);
		}
		if (ChangeTypes.Count != 0)
		{
			list.AddRange(ChangeTypes);
		}
		ChangeTypes = list;
	}

	/// <summary>
	/// Reports ChangedConnectedElements when either curve's UniqueId is missing from the GUIDs of
	/// CuttingElements. A non-empty list of the wrong size gives INVALID, and a null or empty list
	/// gives NotConnected. Exceptions are swallowed and return whatever was set before them,
	/// usually None.
	/// </summary>
	public ElementChangeType CheckIfDamperIsConnectedToSameMEPCurves(List<MEPCurve> connectedCurves)
	{
		ElementChangeType result = ElementChangeType.None;
		try
		{
			if (!CollectionUtils.IsNullOrEmptyIList(connectedCurves) && connectedCurves.Count == 2)
			{
				foreach (MEPCurve connected in connectedCurves)
				{
					if (!CuttingElements.Any((CuttingElement x) => x.GUID == ((Element)connected).UniqueId))
					{
						result = ElementChangeType.ChangedConnectedElements;
					}
				}
			}
			else
			{
				result = ((!CollectionUtils.IsNullOrEmptyIList(connectedCurves)) ? ElementChangeType.INVALID : ElementChangeType.NotConnected);
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Compares each curve's profile shape with the stored CuttingElement.ProfileShape. If the
	/// shape differs, the mapping for the new shape decides between ChangedType and
	/// InvalidChangeType, and the loop stops. If the shape matches, a mapped symbol whose type or
	/// family name differs from the current one gives ChangedType. The result is never reset to
	/// None, so a later curve can only overwrite an earlier result with another change. Exceptions
	/// give Delete.
	/// </summary>
	private ElementChangeType CheckType(Document doc, MappingInfo mappingConfig, List<MEPCurve> connectedElements, ref FamilySymbol newFamilySymbol)
	{
		ElementChangeType result = ElementChangeType.None;
		try
		{
			if (!CollectionUtils.IsNullOrEmptyIList(connectedElements))
			{
				foreach (Element connectedElement in connectedElements)
				{
					if (!(connectedElement is MEPCurve))
					{
						continue;
					}
					// The shape enum is cast to int so it can be compared with ProfileShape and
					// passed to the mapping lookup.
					int num = (int)HangersManager.GetShape(connectedElement);
					if (num != CuttingElement.ProfileShape)
					{
						FamilySymbol familySymbolByConfig = mappingConfig.GetFamilySymbolByConfig(doc, HostElement.oElement, num);
						if (familySymbolByConfig != null)
						{
							result = ElementChangeType.ChangedType;
							newFamilySymbol = familySymbolByConfig;
							break;
						}
						result = ElementChangeType.InvalidChangeType;
						break;
					}
					FamilySymbol familySymbolByConfig2 = mappingConfig.GetFamilySymbolByConfig(doc, HostElement.oElement, num);
					if (familySymbolByConfig2 == null)
					{
						result = ElementChangeType.InvalidChangeType;
					}
					else if (((Element)familySymbolByConfig2).Name != ((Element)((oElement as FamilyInstance).Symbol)).Name || ((Element)familySymbolByConfig2.Family).Name != ((Element)(oElement as FamilyInstance).Symbol.Family).Name)
					{
						result = ElementChangeType.ChangedType;
						newFamilySymbol = familySymbolByConfig2;
					}
				}
			}
		}
		catch
		{
			result = ElementChangeType.Delete;
		}
		return result;
	}

	/// <summary>
	/// Changes the damper to the type chosen by CheckType, but only after a trial placement shows
	/// that the new type fits between the existing curves.
	/// </summary>
	public void UpdateType(MappingInfo mappingInfo)
	{
		SubTransaction subTransaction = null;
		try
		{
			List<MEPCurve> list = DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(oElement);
			if (CollectionUtils.IsNullOrEmptyIList(list) || list.Count != 2)
			{
				return;
			}
			List<MEPCurve> connectedPipes = DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(oElement);
			FamilySymbol newDamperType = null;
			// An unmapped shape or a failed trial fit marks InvalidChangeType before the model is
			// touched.
			if (CheckType(oElement.Document, mappingInfo, list, ref newDamperType) == ElementChangeType.InvalidChangeType || !CheckIfNewTypeDamperWillFitInSamePlace(oElement.Document, newDamperType, oElement, connectedPipes))
			{
				PairStateType = ElementChangeType.InvalidChangeType;
				return;
			}
			subTransaction = new SubTransaction(oElement.Document);
			subTransaction.Start();
			bool excepted = false;
			// The backing field is passed by reference, so GUID, FamilyAndType and Id are re-read
			// from oElement afterwards.
			ElementId elementId = ElementInfoUtils.ChangeTypeId(ref _oElement, ((Element)newDamperType).Id, ref excepted);
			if (!excepted && elementId != null && elementId != ElementId.InvalidElementId)
			{
				if (ChangeTypes.Contains(ElementChangeType.ChangedType))
				{
					ChangeTypes.Remove(ElementChangeType.ChangedType);
				}
				GUID = oElement.UniqueId;
				FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(oElement, true);
				Id = oElement.Id.IntegerValue;
				// PairStateType is cleared only when no other change types are pending; otherwise
				// it keeps its current value.
				if (CollectionUtils.IsNullOrEmptyIList(ChangeTypes))
				{
					PairStateType = ElementChangeType.None;
				}
				subTransaction.Commit();
			}
			else
			{
				PairStateType = ElementChangeType.InvalidChangeType;
				subTransaction.RollBack();
			}
		}
		catch
		{
			if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
			{
				subTransaction.RollBack();
			}
			PairStateType = ElementChangeType.InvalidChangeType;
		}
	}

	/// <summary>
	/// Compares the largest connector on the two curves with the damper's own connectors. With no
	/// largest connector the result stays None. A damper with no connectors, or an exception, gives
	/// Delete.
	/// </summary>
	private ElementChangeType CheckForDamperSizeChange(List<MEPCurve> connectedElements)
	{
		ElementChangeType result = ElementChangeType.None;
		try
		{
			Connector connector = ConnectorUtils.GetBiggestConnectorForSizeFromMepCurves(connectedElements);
			if (connector != null)
			{
				List<Connector> connectors = ConnectorUtils.GetConnectors(oElement);
				if (!CollectionUtils.IsNullOrEmptyIList(connectors))
				{
					if (!ConnectorUtils.AreDimentionsEqualByMepCurveConnector(connector, connectors))
					{
						result = ElementChangeType.ChangeDimension;
					}
				}
				else
				{
					result = ElementChangeType.Delete;
				}
			}
		}
		catch
		{
			result = ElementChangeType.Delete;
		}
		return result;
	}

	/// <summary>
	/// Resizes the damper's connectors to match the largest connector on the attached curves. The
	/// sizing call returning true is the only way to succeed.
	/// </summary>
	public void UpdateDamperSize(Document doc)
	{
		bool flag = false;
		SubTransaction subTransaction = null;
		// A null document skips all work, so the pair ends as INVALID without any subtransaction.
		if (doc != null)
		{
			subTransaction = new SubTransaction(doc);
			subTransaction.Start();
			try
			{
				List<MEPCurve> list = DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(oElement);
				if (!CollectionUtils.IsNullOrEmptyIList(list))
				{
					List<Connector> connectors = ConnectorUtils.GetConnectors(oElement);
					if (!CollectionUtils.IsNullOrEmptyIList(connectors))
					{
						Connector biggestConnectorForSizeFromMepCurves = ConnectorUtils.GetBiggestConnectorForSizeFromMepCurves(list);
						if (biggestConnectorForSizeFromMepCurves != null)
						{
							try
							{
								if (ConnectorUtils.SetDimmensionsByMepCurveConnector(biggestConnectorForSizeFromMepCurves, connectors))
								{
									flag = true;
									if (ChangeTypes.Contains(ElementChangeType.ChangeDimension))
									{
										ChangeTypes.Remove(ElementChangeType.ChangeDimension);
									}
								}
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		// Every failure path, including the swallowed exceptions above, ends here as INVALID with
		// the resize rolled back.
		if (!flag)
		{
			PairStateType = ElementChangeType.INVALID;
			if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
			{
				subTransaction.RollBack();
			}
			return;
		}
		if (CollectionUtils.IsNullOrEmptyIList(ChangeTypes))
		{
			PairStateType = ElementChangeType.None;
		}
		if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
		{
			subTransaction.Commit();
		}
	}

	/// <summary>
	/// Works in two stages. First, if the damper's own location point no longer equals the stored
	/// InsertedPoint, the damper itself has moved. Otherwise the connector-to-connector axis is
	/// lengthened and intersected with the host's planes. The mean of those intersection points is
	/// where the damper should sit, so a difference means the host has moved.
	/// </summary>
	public ElementChangeType CheckDamperPosition(CoBimCoreManager docManager)
	{
		ElementChangeType result = ElementChangeType.None;
		try
		{
			if (oElement != null)
			{
				if (!LocationUtils.GetLocationPointPoint(oElement).IsTwoPointsEqual(InsertedPoint.GetXYZ()))
				{
					result = ElementChangeType.ChangePosition;
					return result;
				}
				Line lineBetweenTwoConnector = ConnectorUtils.GetLineBetweenTwoConnector(oElement);
				if (lineBetweenTwoConnector != null)
				{
					Line line = lineBetweenTwoConnector.LengthenLine();
					List<XYZ> intersections = new List<XYZ>();
					CommonOpening.FindIntersectionDataByPlanes(docManager.DocH.UiApp, HostElement.oElement, line, ref intersections);
					XYZ meanPoint = intersections.GetMeanPoint();
					// No intersections give no mean point, which means the axis no longer crosses
					// the host.
					if (meanPoint == null)
					{
						result = ElementChangeType.INVALID;
					}
					else if (!meanPoint.IsTwoPointsEqual(InsertedPoint.GetXYZ()))
					{
						result = ElementChangeType.ChangePosition;
					}
				}
				else
				{
					result = ElementChangeType.INVALID;
				}
			}
		}
		catch
		{
			result = ElementChangeType.INVALID;
		}
		return result;
	}

	/// <summary>
	/// Recomputes the target point the same way as CheckDamperPosition and moves the damper by the
	/// vector from its location to that point. Example: location (0,0,0) and target (1,0,0) give a
	/// move of (1,0,0). Any unmet condition leaves flag false, so the move is rolled back and the
	/// pair becomes INVALID.
	/// </summary>
	public void UpdatePosition(UIApplication uiApp)
	{
		bool flag = false;
		SubTransaction subTransaction = null;
		try
		{
			subTransaction = new SubTransaction(uiApp.ActiveUIDocument.Document);
			subTransaction.Start();
			if (oElement != null && oElement.Id != ElementId.InvalidElementId)
			{
				Line lineBetweenTwoConnector = ConnectorUtils.GetLineBetweenTwoConnector(oElement);
				if (lineBetweenTwoConnector != null)
				{
					Line line = lineBetweenTwoConnector.LengthenLine();
					List<XYZ> intersections = new List<XYZ>();
					CommonOpening.FindIntersectionDataByPlanes(uiApp, HostElement.oElement, line, ref intersections);
					XYZ meanPoint = intersections.GetMeanPoint();
					XYZ locationPointPoint = LocationUtils.GetLocationPointPoint(oElement);
					double num = meanPoint.DistanceTo(locationPointPoint);
					// A distance at or above the short-curve tolerance needs a real move. A
					// smaller one is treated as already in place, and only InsertedPoint is
					// refreshed.
					if (num > uiApp.Application.ShortCurveTolerance || DoubleUtilities.IsDoublesEqual(num, uiApp.Application.ShortCurveTolerance))
					{
						List<Connector> connectors = ConnectorUtils.GetConnectors(oElement);
						if (!CollectionUtils.IsNullOrEmptyIList(connectors))
						{
							// The connector nearest the target marks the side the damper moves
							// toward. The first MEPCurve found on that side must contain the
							// target on its lengthened axis.
							Connector connectorNearest = ConnectorUtils.GetConnectorNearest(connectors, meanPoint);
							if (connectorNearest != null)
							{
								List<Element> mepCurveAndIntermediateFittingForConnector = DamperUtils.GetMepCurveAndIntermediateFittingForConnector(connectorNearest);
								if (!CollectionUtils.IsNullOrEmptyIList(mepCurveAndIntermediateFittingForConnector) && mepCurveAndIntermediateFittingForConnector.Any((Element x) => x is MEPCurve))
								{
									Element element = mepCurveAndIntermediateFittingForConnector.Find((Element x) => x is MEPCurve);
									if (element != null)
									{
										Line locationCurveLine = element.GetLocationCurveLine();
										Line line2 = locationCurveLine.LengthenLine();
										if (locationCurveLine != null && CurveUtils.IsOnCurve(line2, meanPoint))
										{
											XYZ xYZ = meanPoint - locationPointPoint;
											XYZ insertOriginPoint = (meanPoint - locationPointPoint).Normalize();
											double num2 = 0d;
											// When the first element on that side is a fitting,
											// its connector-to-connector length is added to the
											// clearance the curve must keep.
											if (mepCurveAndIntermediateFittingForConnector[0] is FamilyInstance)
											{
												Line lineBetweenTwoConnector2 = ConnectorUtils.GetLineBetweenTwoConnector(mepCurveAndIntermediateFittingForConnector[0]);
												if (lineBetweenTwoConnector2 != null && lineBetweenTwoConnector2.IsBound)
												{
													num2 = lineBetweenTwoConnector2.Length;
												}
											}
											// The minimum distance is half the damper's connector
											// spacing plus any fitting length. Example: connectors
											// 0.8 apart and a 0.3 fitting give 0.4 + 0.3 = 0.7.
											double minDistanceFromAxisToPoint = connectors[0].Origin.DistanceTo(connectors[1].Origin) / 2.0 + num2;
											// The damper is moved only if the curve keeps that
											// clearance beyond the target along the move
											// direction.
											if (EvmeVik.Revit.Extentions.MEP.DuctAccesories.Utilities.CheckIfPipeWillStillHaveSomeDistanceAfterDamperMove(locationCurveLine, meanPoint, insertOriginPoint, minDistanceFromAxisToPoint))
											{
												MoveElement(oElement.Document, oElement.Id, xYZ);
												// Storing the target point means a later
												// CheckDamperPosition finds no difference.
												InsertedPoint = new XYZPoint(meanPoint);
												if (ChangeTypes.Contains(ElementChangeType.ChangePosition))
												{
													ChangeTypes.Remove(ElementChangeType.ChangePosition);
												}
												flag = true;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						InsertedPoint = new XYZPoint(locationPointPoint);
						if (ChangeTypes.Contains(ElementChangeType.ChangePosition))
						{
							ChangeTypes.Remove(ElementChangeType.ChangePosition);
						}
						flag = true;
					}
				}
			}
		}
		catch
		{
			flag = false;
		}
		if (!flag)
		{
			PairStateType = ElementChangeType.INVALID;
			if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
			{
				subTransaction.RollBack();
			}
			return;
		}
		if (CollectionUtils.IsNullOrEmptyIList(ChangeTypes))
		{
			PairStateType = ElementChangeType.None;
		}
		if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
		{
			subTransaction.Commit();
		}
	}

	/// <summary>
	/// Places a trial instance of the candidate type at the current damper location. It corrects
	/// the instance's position, rotates it to the first curve's width and height vectors and the
	/// overall direction, and sizes it from that curve's connector. The subtransaction is always
	/// rolled back, so the trial instance never stays in the model.
	/// </summary>
	private bool CheckIfNewTypeDamperWillFitInSamePlace(Document doc, FamilySymbol newDamperType, Element damperWithChange, List<MEPCurve> connectedPipes)
	{
		bool flag = true;
		SubTransaction subTransaction = new SubTransaction(doc);
		subTransaction.Start();
		try
		{
			Line lineFromMepCurves = GetLineFromMepCurves(connectedPipes);
			InsertElements.MepCurveWHVectors mepCurveWHVectors = InsertElements.MepCurveWidthHeightVectors.GetMepCurveWHVectorsByPositiveDirection(connectedPipes[0]);
			XYZ locationPointPoint = damperWithChange.GetLocationPointPoint();
			FamilyInstance element = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(doc, locationPointPoint, newDamperType, StructuralType.NonStructural);
			// Regenerates so the new instance's location and connectors are current before they
			// are corrected and rotated.
			doc.Regenerate();
			EvmeVik.Revit.Extentions.MEP.DuctAccesories.Utilities.CorrectPosition(doc, element, locationPointPoint);
			EvmeVik.Revit.Extentions.MEP.DuctAccesories.Utilities.RotateAccesoryByMepCurveVectors(doc, element, locationPointPoint, mepCurveWHVectors, lineFromMepCurves.Direction);
			ConnectorUtils.SetDimentionsByMepCurveConnector(element, mepCurveWHVectors.Connector);
			if (!ChekIfNewDamperWillFitBetweenCurrentPipes(element, lineFromMepCurves))
			{
				flag = false;
			}
		}
		catch
		{
			flag = false;
		}
		if (subTransaction != null && subTransaction.GetStatus() == TransactionStatus.Started)
		{
			subTransaction.RollBack();
		}
		return flag;
	}

	/// <summary>
	/// Every connector must lie on the combined line and be at least 0.001 from both of its ends;
	/// one failing connector gives false. Example: on a line from (0,0,0) to (10,0,0), a connector
	/// at (10,0,0) fails. Exceptions leave the result true.
	/// </summary>
	private bool ChekIfNewDamperWillFitBetweenCurrentPipes(FamilyInstance damperElement, Line generalLine)
	{
		bool result = true;
		try
		{
			List<Connector> connectors = damperElement.GetConnectors();
			foreach (Connector item in connectors)
			{
				if (!CurveUtils.IsOnCurve(generalLine, item.Origin) || !(item.Origin.DistanceTo(CurveUtils.GetEndPoint(generalLine, 0)) >= 0.001) || !(item.Origin.DistanceTo(CurveUtils.GetEndPoint(generalLine, 1)) >= 0.001))
				{
					result = false;
					break;
				}
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Collects both end points of every curve, takes the point farthest from the first one, then
	/// the point farthest from that. The bound line between them spans the outer ends. Example:
	/// (0,0,0)-(4,0,0) and (5,0,0)-(9,0,0) give the line from (9,0,0) to (0,0,0).
	/// </summary>
	private Line GetLineFromMepCurves(List<MEPCurve> connectedPipes)
	{
		Line result = null;
		try
		{
			List<XYZ> list = new List<XYZ>();
			foreach (Element connectedPipe in connectedPipes)
			{
				Curve locationCurveCurve = connectedPipe.GetLocationCurveCurve();
				if (locationCurveCurve != null)
				{
					list.Add(CurveUtils.GetEndPoint(locationCurveCurve, 0));
					list.Add(CurveUtils.GetEndPoint(locationCurveCurve, 1));
				}
			}
			// Returns null when no curve has a location curve or when an exception occurs.
			if (list.Count > 0)
			{
				XYZ mostDistantPoint = list.GetMostDistantPoint(list[0]);
				if (mostDistantPoint != null)
				{
					XYZ mostDistantPoint2 = list.GetMostDistantPoint(mostDistantPoint);
					if (mostDistantPoint2 != null)
					{
						result = mostDistantPoint.NewLineBound(mostDistantPoint2);
					}
				}
			}
		}
		catch
		{
		}
		return result;
	}
}
