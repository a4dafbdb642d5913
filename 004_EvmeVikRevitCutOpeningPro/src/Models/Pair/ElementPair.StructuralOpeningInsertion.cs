/*
 * Keeps an opening family instance in a host wall in line with a cutting element: it places,
 * resizes, moves, re-hosts or deletes the opening. InsertStructuralOpening gets candidate walls
 * from ModelDataAnalyzerOld and a type from GetOpeningSymbol, then creates each instance in its
 * own SubTransaction and records InsertedPoint and InsertedDimentions. UpdateStructuralPair
 * branches on PairStateType: delete states remove the opening, and other states go to
 * UpdateStructuralOpening, which calls FixPosition or FixDimension, or deletes and reinserts on a
 * host change. Failures are mostly swallowed and show up only as null or false. A Revit
 * SubTransaction can start only inside an open transaction, so the insertion path must be called
 * within one.
 */
using System;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
    public partial class ElementPair : IPair, IEquatable<IPair>
    {
        /// <summary>
        /// Places openings for this pair only in the wall whose UniqueId matches the host GUID (on a
        /// host change, in the walls the cutting element stands in when that host is not one). It
        /// returns the last instance created, or null when the symbol is null, the link instance
        /// can't be found, no wall qualifies or every step fails. Exceptions are swallowed, so null
        /// is the only failure signal.
        /// </summary>
        public FamilyInstance InsertStructuralOpening(ModelDataAnalyzerOld mda, FamilySymbol openingFs, ref string lastSymbol)
        {
            // Holds the result of the most recent placement attempt, so with several walls the
            // last one processed decides what is returned.
            FamilyInstance insertedFamilyInstance = null;
            if (openingFs != null)
            {
                try
                {
                    Instance rvtLinkInstance = null;


                    // A non-blank LinkedDocInstancesGUID marks a cutting element from a linked
                    // model, so its link instance is looked up and the method returns null if it
                    // is missing. Otherwise rvtLinkInstance stays null and is passed on as null to
                    // the wall search.
                    if (!string.IsNullOrWhiteSpace(CuttingElement.LinkedDocInstancesGUID))
                    {
                        rvtLinkInstance =
                            mda.DocManager.DocH.GetRVTInstanceForCuttingElement(this) as Instance;
                        if (rvtLinkInstance == null)
                        {
                            return null;
                        }
                    }


                    // Each candidate carries Element, Point and AdditionalData, and the loop below
                    // reads AdditionalData as an XYZ.
                    var validWalls = ModelDataAnalyzerOld.FindValidWallsForCuttingWindow(mda.DocManager.DocH.CurrentProjectDocument,
                        CuttingElement.oElement, rvtLinkInstance,
                        mda.StructuralOpeningsInsertionConfig.InsertionSettings);
                    // UniqueId is lower-cased before comparing, so the match works only if
                    // HostElement.GUID is stored in lower case. Every wall other than the pair's
                    // own host is dropped, unless on a host change the cutting element no longer
                    // stands in that host: then the walls it stands in now are kept.
                    if (this.PairStateType != ElementChangeType.ChangeHost
                        || validWalls?.Exists(x => x.Element.UniqueId.ToLower() == this.HostElement.GUID) == true)
                        validWalls?.RemoveAll(x => x.Element.UniqueId.ToLower() != this.HostElement.GUID);
                    // A null or empty list skips the loop, so the method returns null.
                    if (!CollectionUtils.IsNullOrEmptyIList(validWalls))
                        foreach (var validWall in validWalls)
                        {
                            try
                            {
                                // The placement point takes X and Y from the candidate's Point and
                                // Z from AdditionalData. For example, Point (10, 5, 0) and
                                // AdditionalData (2, 3, 4) give (10, 5, 4). If AdditionalData is
                                // not an XYZ, the resulting exception is caught below and that
                                // wall is skipped.
                                var getZFromwindowCoord = new XYZ(validWall.Point.X,
                                    validWall.Point.Y, (validWall.AdditionalData as XYZ).Z);


                                // These are placeholders that GetOpeningSymbol overwrites through
                                // ref. It resets them to 1 and then fills them with the cutting
                                // element's measured size.
                                double wOpening = 1;
                                double hOpening = 1;

                                // lastSymbol is forwarded by ref into type creation, so any value
                                // written there reaches this method's caller.
                                var actualSymbol = GetOpeningSymbol(mda.DocManager.DocH.CurrentProjectDocument,
                                    CuttingElement.oElement,
                                    openingFs, ref lastSymbol, ref wOpening,
                                    ref hOpening
                                );

                                // When no symbol can be found or created, the wall is skipped
                                // without creating anything.
                                if (actualSymbol != null)
                                    try
                                    {
                                        // A sub-transaction per wall means a failed placement
                                        // rolls back only that wall's changes. Instances committed
                                        // for earlier walls and the outer transaction are left
                                        // intact.
                                        var subtrans =
                                            new SubTransaction(mda.DocManager.DocH
                                                .CurrentProjectDocument);
                                        subtrans.Start();

                                        try
                                        {
                                            insertedFamilyInstance = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils
                                                .NewFamilyInstance(mda.DocManager.DocH.CurrentProjectDocument,
                                                    getZFromwindowCoord, actualSymbol, validWall.Element,
                                                    LevelUtils.Level(validWall.Element), StructuralType.NonStructural);
                                            try
                                            {
                                                // If the zero move or the location assignment
                                                // throws, the sub-transaction is rolled back and the
                                                // result is cleared, so no half-placed instance is
                                                // returned.
                                                TransformationUtils.MoveElement(insertedFamilyInstance, XYZ.Zero, true);

                                                ((insertedFamilyInstance.Location as LocationPoint)).Point =
                                                    getZFromwindowCoord;
                                                subtrans.Commit();
                                            }
                                            catch
                                            {
                                                subtrans.RollBack();
                                                insertedFamilyInstance = null;
                                            }
                                        }
                                        catch
                                        {
                                            // This guard rolls back only a sub-transaction that is
                                            // still running, so the rollback call is not made on
                                            // one that was never started or has already ended.
                                            if (subtrans.HasStarted() && !subtrans.HasEnded())
                                                subtrans.RollBack();
                                        }

                                        // A rollback after creation clears the variable, so
                                        // only a committed instance is handled here.
                                        if (insertedFamilyInstance != null)
                                        {
                                            try
                                            {
                                                // The zero move and the regeneration run before the
                                                // facing is handled. The two flipFacing calls leave
                                                // the orientation where it was, and
                                                // FlipFacingIfNeeded then decides against the wall.
                                                // Errors here are ignored so the size parameters
                                                // below are still written.
                                                TransformationUtils.MoveElement(insertedFamilyInstance, XYZ.Zero, true);
                                                mda.DocManager.DocH.RegenerateDocument();

                                                insertedFamilyInstance.flipFacing();
                                                insertedFamilyInstance.flipFacing();
                                                
                                                
                                                StructuralOpeningUtils.FlipFacingIfNeeded(insertedFamilyInstance, 
                                                       validWall.Element as Wall);
                                            }
                                            catch
                                            {
                                                // ignored
                                            }

                                            // Nominal and rough height and width all receive the
                                            // measured size, and the success flags returned by
                                            // SetParameterValue are not checked here.
                                            ParameterUtilsAc.SetParameterValue(insertedFamilyInstance,
                                                BuiltInParameter.FAMILY_HEIGHT_PARAM,
                                                hOpening);
                                            ParameterUtilsAc.SetParameterValue(insertedFamilyInstance,
                                                BuiltInParameter.FAMILY_WIDTH_PARAM,
                                                wOpening);
                                            ParameterUtilsAc.SetParameterValue(insertedFamilyInstance,
                                                BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM,
                                                hOpening);
                                            ParameterUtilsAc.SetParameterValue(insertedFamilyInstance,
                                                BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM,
                                                wOpening);


                                            // The stored point is the full AdditionalData point,
                                            // not the combined placement point used for the
                                            // instance location.
                                            this.InsertedPoint = new XYZPoint(validWall.AdditionalData as XYZ);
                                            this.InsertedDimentions = new DimensionsInfo()
                                                {HeightOrOuterDiameter = hOpening, WidthOrInnerDiameter = wOpening};

                                            TransformationUtils.MoveElement(insertedFamilyInstance, XYZ.Zero, true);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // ignored
                                    }
                            }
                            catch (Exception e)
                            {
                                //ignored
                            }
                        }
                }
                catch (Exception e)
                {
                    
                }
            }

            return insertedFamilyInstance;
                    }                                  

        /// <summary>
        /// The cutting element is measured into width and height, and then a type is picked in this
        /// order. openingFs is used as is when IsDimensionsTypeParam is false or its dimensions
        /// already equal the element's. Otherwise a matching type in the same family is searched
        /// for, and a new type is created only when that search finds nothing.
        /// </summary>
        public static FamilySymbol GetOpeningSymbol(Document doc, Element existingOpening, FamilySymbol openingFs,
            ref string lastSymbol, ref double width, ref double heigth)
        {
            width = 1.0;
            heigth = 1.0;

            // The size is read in the cutting element's own document, which for a linked element
            // is not doc, where types are searched and created.
            StructuralOpeningUtils.GetDimensions(existingOpening, ref width, ref heigth, existingOpening.Document, true);

            FamilySymbol finalSymbol = null;

            if (!StructuralOpeningUtils.IsDimensionsTypeParam(openingFs))

            {
                finalSymbol = openingFs;
            }
            else if (StructuralOpeningUtils.IsDimensionsEqual(openingFs, existingOpening))
            {
                finalSymbol = openingFs;
            }
            else
            {
           finalSymbol = StructuralOpeningUtils.FindFamilySymbolInFamily(openingFs.Family, width, heigth, doc);
            }

            // The creation fallback can itself return null, and callers treat null as no usable
            // symbol.
            if (finalSymbol == null)
            {
                finalSymbol = StructuralOpeningUtils.CreateNewType(doc, openingFs, null, ref lastSymbol, existingOpening,
                    width, heigth);
            }

            return finalSymbol;
        }

        /// <summary>
        /// Расчитывает и проставляет офсет
        /// </summary>
        /// <param name="opening"></param>
        public void CalculateAndSetBottomOffset(Element opening)
        {
            // The method returns without changes when the opening is null, has no location point,
            // has no "Bottom Offset" parameter, or when the host wall yields no curve or midpoint.
            if (opening != null)
            {
                var point = LocationUtils.GetLocationPointPoint(opening);
                if (point == null) return;

                var offsetParam = ParameterUtilsAc.GetMultiLanguageParameter(opening,
                    "Bottom Offset");
                if (offsetParam == null) return;


                var curve = WallUtilities.GetLocationCurveByBaseOffset(this.HostElement.oElement as Wall);
                if (curve is null) return;

                
                var wallPoint = CurveUtils.GetMiddlePointOfCurve(curve);

                if (wallPoint is null)
                return;
                    
                // An offset is written only when the opening is strictly above the curve's
                // midpoint. At equal height or lower, the parameter is left unchanged.
                if(wallPoint.Z >= point.Z)
                    return;
                
                // Copying the opening's X and Y onto the midpoint makes the distance purely
                // vertical. For example, a midpoint at Z 0 and an opening at (3, 4, 2.5) give an
                // offset of 2.5.
                wallPoint = new XYZ(point.X, point.Y, wallPoint.Z);
                
                ParameterUtilsAc.SetParameterValue(offsetParam,
                    wallPoint.DistanceTo(point));
            }
        }


        /// <summary>
        /// This overload takes the size from the caller instead of measuring an element, and it
        /// compares that size with the symbol's own dimension values using IsDoublesEqual. It uses
        /// the API-based search and CreateNewTypeOfPredefinedWH, which fills finalSymbol by ref,
        /// and has no lastSymbol.
        /// </summary>
        public static FamilySymbol GetOpeningSymbol(Document doc, FamilySymbol openingFs, double width, double heigth)
        {
           
            
            FamilySymbol finalSymbol = null;
            if (!StructuralOpeningUtils.IsDimensionsTypeParam(openingFs))

            {
                finalSymbol = openingFs;
            }
            else
            {
                double symbolWidth = 0;
                double symbolHeigth = 0;
                StructuralOpeningUtils.GetDimensionsSymbolDimensions(openingFs, ref symbolWidth, ref symbolHeigth);
                if (DoubleUtilities.IsDoublesEqual(width,symbolWidth) && DoubleUtilities.IsDoublesEqual(heigth,symbolHeigth))
                {
                    finalSymbol = openingFs;
                }
                else
                {
                    finalSymbol = StructuralOpeningUtils.FindFamilySymbolInFamilyByApi(openingFs.Family, width, heigth, doc);
                   

                }
               
            }
            

            if (finalSymbol == null)
            {
                StructuralOpeningUtils.CreateNewTypeOfPredefinedWH(doc, openingFs, width, heigth, ref finalSymbol);
            }

            return finalSymbol;
        }

        #region Update

        /// <summary>
        /// A missing cutting element or any of the three deletion states removes the opening and
        /// sets the state to Delete. All other states go to UpdateStructuralOpening.
        /// </summary>
        private void UpdateStructuralPair(ModelDataAnalyzerOld mda)
        {
            if (this.CuttingElement.oElement == null
                || this.PairStateType == ElementChangeType.Delete
                || this.PairStateType == ElementChangeType.DeletedLinkedWindow
                || this.PairStateType == ElementChangeType.DeletedLinkedFileInstance)
            {
                DocumentUtils.DeleteElement(this.oElement);
                this.PairStateType = ElementChangeType.Delete;
            }
            else
            {
                UpdateStructuralOpening(mda);
            }
        }

        private void UpdateStructuralOpening(
            ModelDataAnalyzerOld mda)
        {
            try
            {
                // For ChangePositionSize the dimensions are fixed before the position. States
                // without a case here cause no change, and the bool results of both fixes are
                // discarded.
                switch (this.PairStateType)
                {
                    case ElementChangeType.ChangePosition:
                        this.FixPosition(mda.DocManager);
                        break;
                    case ElementChangeType.ChangeDimension:
                        this.FixDimension(this.oElement, this.CuttingElement.oElement);
                        break;
                    case ElementChangeType.ChangePositionSize:
                        this.FixDimension(this.oElement, this.CuttingElement.oElement);
                        this.FixPosition(mda.DocManager);
                        break;
                    case ElementChangeType.ChangeHost:
                        // The symbol is read before the opening is deleted so the reinsertion can
                        // reuse it. If oElement is not a FamilyInstance, the cast yields null,
                        // Symbol throws, and the outer catch ends the update.
                        var oFamilySymbol = ((this.oElement as FamilyInstance).Symbol);
                        if (oFamilySymbol != null)
                        {
                            DocumentUtils.DeleteElement(this.oElement);
                            this.oElement = null;
                            try
                            {
                                // This is a throwaway holder for the ref lastSymbol parameter, and
                                // its value is not used afterwards.
                                string ss = "";
                                this.oElement = this.InsertStructuralOpening(mda, oFamilySymbol, ref ss);
                                if (this.oElement != null)
                                {
                                    // On success the pair's GUID, family and type name, and Id are
                                    // refreshed from the new instance. On failure oElement stays
                                    // null while these fields keep their old values.
                                    this.GUID = this.oElement.UniqueId;
                                    this.FamilyAndType =
                                        this.oElement.GetFamilyAndTypeName(true);

                                    this.Id = oElement.Id.IntegerValue;
                                  

                                    var ssd =
                                        oElement
                                            .GetHostData();

                                    // HostElement is replaced only when the new instance reports a
                                    // host and the current HostElement still has an element.
                                    if (ssd != null && ssd.HostElement != null &&
                                        this.HostElement.oElement != null)
                                    {
                                        this.HostElement = new HostElement(ssd.HostElement);
                                    }
                                }
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        break;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The cutting element's location is mapped through the link instance's transform into the
        /// host document when it comes from a link. If the link instance is not found, the state
        /// becomes DeletedLinkedFileInstance, but the method continues with the untransformed
        /// point.
        /// </summary>
        private bool FixPosition(CoBimCoreManager cutDocumentManager)
        {
            bool isFixedPosition = false;
            try
            {
                Instance rvtLinkInstance = null;


                if (!string.IsNullOrWhiteSpace(this.CuttingElement.LinkedDocInstancesGUID))
                {
                    rvtLinkInstance =
                        cutDocumentManager.DocH.GetRVTInstanceForCuttingElement(this) as Instance;
                    if (rvtLinkInstance == null)
                    {
                        this.PairStateType = ElementChangeType.DeletedLinkedFileInstance;

                    }
                }

                var prefferedPosition = this.CuttingElement.oElement.GetLocationPointPoint();
                var prefferedPositionGetPointFromInstance = rvtLinkInstance == null
                    ? prefferedPosition
                    : rvtLinkInstance.GetTransform().OfPoint(prefferedPosition);


                // The opening is moved only when IsValidPosition rejects the current placement,
                // and the method returns true only if MoveElement then reports success.
                if (!StructuralOpeningUtils.IsValidPosition(this.oElement, prefferedPositionGetPointFromInstance,
                    this.HostElement.oElement as Wall, out var validPosition))

                {
                    if (TransformationUtils.MoveElement(this.oElement, validPosition, true))
                    {
                        isFixedPosition = true;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return isFixedPosition;
        }

        /// <summary>
        /// The window (cutting element) and the opening are both measured in the opening's
        /// document. When the opening's type does not carry the dimension parameters, six instance
        /// parameters are written. Success needs at least one height write and at least one width
        /// write to succeed.
        /// </summary>
        private bool FixDimension(Element opening, Element window)
        {
            double wOperner = 0;
            double hOperner = 0;
            StructuralOpeningUtils.GetDimensions(window, ref wOperner, ref hOperner, opening.Document, true);


            double wOpening = 0;
            double hOpening = 0;

            StructuralOpeningUtils.GetDimensions(opening, ref wOpening, ref hOpening, opening.Document, true);

            if (!StructuralOpeningUtils.IsDimensionsTypeParam((opening as FamilyInstance).Symbol))
            {
                var source = (opening as FamilyInstance).Symbol;


#pragma warning disable CA1416 // Проверка совместимости платформы

                bool isSuccsessH =
                    ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.FAMILY_HEIGHT_PARAM,
                        hOperner);

                bool isSuccsessW = ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.FAMILY_WIDTH_PARAM,
                    wOperner);

                bool isSuccsessH1 =
                    ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM,
                        hOperner);

                bool isSuccsessW1 = ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM,
                    wOperner);

                bool isSuccsessH2 =
                    ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.DOOR_HEIGHT,
                        hOperner);

                bool isSuccsessW2 = ParameterUtilsAc.SetParameterValue(opening, BuiltInParameter.DOOR_WIDTH,
                    wOperner);
#pragma warning restore CA1416 // Проверка совместимости платформы

                return (isSuccsessH | isSuccsessH1 | isSuccsessH2) && (isSuccsessW | isSuccsessW1 | isSuccsessW2);
            }

            // For a type-driven opening, matching sizes mean there is nothing to do. Otherwise a
            // type with the window's size is looked up in the family or created, and the instance
            // is switched to it.
            if (DoubleUtilities.IsDoublesEqual(wOperner, wOpening) &&
                DoubleUtilities.IsDoublesEqual(hOperner, hOpening))
                return true;

            //пытаемся найти существующий тип
            FamilySymbol newNeedSymbol =
                StructuralOpeningUtils.FindFamilySymbolInFamily((opening as FamilyInstance).Symbol.Family, wOperner,
                    hOperner, opening.Document);

            //если не нашли создаем новый тип
            if (newNeedSymbol == null)
            {
                string ss = "";
                newNeedSymbol = StructuralOpeningUtils.CreateNewType(opening.Document,
                    (opening as FamilyInstance)?.Symbol, null, ref ss, window, wOperner, hOperner);
            }


            if (newNeedSymbol != null)
            {
                try
                {
                    // The method returns false when no type could be found or created, or when
                    // regeneration or the type change throws.
                    opening.Document.Regenerate();

                    ((opening as FamilyInstance)).ChangeTypeId(
                        (newNeedSymbol).Id);
                    return true;
                }
                catch
                {
                    // ignored
                }
            }

            return false;
        }

        #endregion
    }
}
