/*
 * Replaces several openings with one rectangular opening that covers them all. The factory wires
 * together a fallback symbol provider, the insertion data chain, the placer and the parameter
 * copier. JoinOpenings first chooses a family symbol, then computes the insertion data while the
 * originals still exist. Inside a sub-transaction it deletes the originals, places the new
 * instance, fills in the new ElementPair, resets the old pairs and nests them as sub-pairs, then
 * copies parameters and depth and commits. If anything throws, it rolls back and points the old
 * pairs at their restored elements.
 */
using EvmeVik.Common.ValueCopier;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join
{
    public class OpeningsJoinerFactory : IFactory<IOpeningsJoiner>
    {
        private CoBimCoreManager _docH;

        public OpeningsJoinerFactory(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public IOpeningsJoiner Construct()
        {
            // Used only when no suitable symbol can be derived from the openings being joined.
            IValueProvider<Document, FamilySymbol> symbolProvider = new Services.Providers.OpeningSymbolProvider();
            IValueProvider<List<ElementPair>, JoinOpeningInsertionData> infoProvider = new EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionInfoProviderFactory(_docH).Construct();
            IValueCopier<List<ElementPair>, ElementPair> parCopier = new OpeningsParametersCopier(_docH);
            IValueProvider<JoinOpeningInsertionData, Autodesk.Revit.DB.FamilyInstance> newOpeningPlacer = new OpeningPlace.JoinedOpeningPlacer(_docH);
            return new OpeningsJoiner(_docH, symbolProvider, infoProvider, newOpeningPlacer, parCopier);
        }
    }

    public class OpeningsJoiner : IOpeningsJoiner, IValueProvider<List<ElementPair>, ElementPair>
    {
        private CoBimCoreManager _coCore;
        private IValueProvider<Document, FamilySymbol> _newOpeningSymbolProvider;
        private IValueProvider<JoinOpeningInsertionData, GeometryAnalyzer.Models.BoundaryPoints> _joinedOpeningBoundaryProvider;
        private IValueProvider<List<ElementPair>, JoinOpeningInsertionData> _insertionInfoProvider;
        private IValueProvider<JoinOpeningInsertionData, Autodesk.Revit.DB.FamilyInstance> _openingPlacer;
        private IValueCopier<List<ElementPair>, ElementPair> _parametersCopier;

        public OpeningsJoiner(
            CoBimCoreManager coCore,
            IValueProvider<Document, FamilySymbol> newOpeningSymbolProvider,
            IValueProvider<List<ElementPair>, JoinOpeningInsertionData> insertionInfoProvider,
            IValueProvider<JoinOpeningInsertionData, Autodesk.Revit.DB.FamilyInstance> openingPlacer,
            IValueCopier<List<ElementPair>, ElementPair> parametersCopier)
        {
            _coCore = coCore;
            _newOpeningSymbolProvider = newOpeningSymbolProvider;
            _insertionInfoProvider = insertionInfoProvider;
            _openingPlacer = openingPlacer;
            _parametersCopier = parametersCopier;
        }

        public ElementPair Provide(List<ElementPair> openings)
        {
            return JoinOpenings(openings);
        }

        private ElementPair JoinOpenings(List<ElementPair> openingPairs)
        {
            ElementPair newOpening = null;
            // The input pairs' openings before their reset below, given back when the join is
            // rolled back.
            var resetOpenings = new List<Tuple<ElementPair, string, int>>();
            try
            {
                Autodesk.Revit.DB.FamilySymbol fs = null;
                try
                {
                    // Prefers reusing the symbol of any input opening whose family-and-type text
                    // contains "rectangular", compared case-insensitively.
                    fs = (openingPairs.Find(x => x.FamilyAndType.ToLower().Contains("rectangular"))?.oElement as FamilyInstance)?.Symbol;
                    if (fs == null)
                    {
                        // Otherwise it expects "Family : Type" text from the first pair and looks
                        // up a rectangular counterpart. First it replaces "Round" with
                        // "Rectangular" in the type name only, then in both the family and the
                        // type names. The category is taken from the first opening. Text that does
                        // not split into exactly two parts skips this lookup.
                        string[] famAndType = openingPairs[0].FamilyAndType.Split(':');
                        if (famAndType.Length == 2)
                        {
                            fs = CutDocumentManager.GetOpeningSymbolFamilyAndTypeAndCategory(_coCore.DocH.Doc, famAndType[0].Trim(), famAndType[1].Trim().Replace("Round", "Rectangular"), (BuiltInCategory) openingPairs[0].oElement.Category.Id.IntegerValue);
                            if (fs == null)
                            {
                                fs = CutDocumentManager.GetOpeningSymbolFamilyAndTypeAndCategory(_coCore.DocH.Doc, famAndType[0].Trim().Replace("Round", "Rectangular"), famAndType[1].Trim().Replace("Round", "Rectangular"), (BuiltInCategory)openingPairs[0].oElement.Category.Id.IntegerValue);
                            }
                        }
                    }
                }
                catch 
                { }
                // A failed or thrown lookup above leaves fs null, so the fallback provider is
                // used.
                if (fs == null)
                {
                    fs = _newOpeningSymbolProvider.Provide(_coCore.DocH.Doc);
                }

                if (fs != null)
                {
                    // Computed before anything is deleted, because it reads the existing openings'
                    // geometry and parameters.
                    JoinOpeningInsertionData insertionInfo = _insertionInfoProvider?.Provide(openingPairs);
                    if (insertionInfo != null)
                    {
                        insertionInfo.FS = fs;
                        // Deleting and placing share one sub-transaction, so both can be undone
                        // together when placement fails.
                        _coCore.DocH.StartSubTransaction();

                        // The originals are deleted, and the document is regenerated, before the
                        // placer runs, so placement sees the document without them.
                        DocumentUtils.DeleteElements(openingPairs.Select(x => x.oElement).ToList(), _coCore.DocH.Doc);
                        _coCore.DocH.RegenerateDocument();
                        FamilyInstance newOpeningInstance = _openingPlacer?.Provide(insertionInfo);

                        if (newOpeningInstance != null)
                        {
                            newOpening = new ElementPair(newOpeningInstance, insertionInfo.Host);

                            newOpening.PairStateType = ElementChangeType.None;

                            newOpening.oElement = newOpeningInstance;
                            newOpening.GUID = newOpeningInstance.UniqueId;
                            newOpening.FamilyAndType = newOpeningInstance.GetFamilyAndTypeName(true);
                            newOpening.Id = newOpeningInstance.Id.IntegerValue;

                            newOpening.WidthVector = new XYZPoint(insertionInfo.Boundary.LeftToRightV);
                            newOpening.HeightVector = new XYZPoint(insertionInfo.Boundary.BottomToTop);
                            newOpening.Dimentions = new CutOpeningPro.Models.Dimensions.DimensionsInfo();
                            newOpening.Dimentions.HeightOrOuterDiameter = insertionInfo.Boundary.H;
                            newOpening.Dimentions.WidthOrInnerDiameter = insertionInfo.Boundary.W;
                            newOpening.InsertedDimentions = newOpening.Dimentions;
                            newOpening.CalculatedInsertPoint = new XYZPoint(insertionInfo.Point);
                            newOpening.InsertedPoint = new XYZPoint(newOpeningInstance.GetLocationPointPoint());
                            // The location line runs through the new opening's location point
                            // along the unit cross product of its facing and hand orientations. It
                            // is then passed to LengthenLine with 20 for each end.
                            XYZ p1 = newOpeningInstance.GetLocationPointPoint();
                            XYZ p2 = p1 + (newOpeningInstance.FacingOrientation.GetCrossProduct(newOpeningInstance.HandOrientation).Normalize()) * 1;
                            LineUtils.LengthenLine(ref p1, ref p2, 20, 20);
                            Autodesk.Revit.DB.Curve line = p1.NewLine(p2, true);
                            newOpening.CuttingElement.LocationLine = new LinePoints(line.GetEndPoint(0), line.GetEndPoint(1));
                            // When the first pair's host comes from a linked document, the same
                            // line is also converted into host coordinates through the parser's
                            // transform function.
                            if (openingPairs[0].HostElement.DocInfo?.LinkDocInst != null)
                            {
                                Autodesk.Revit.DB.Curve inHostLine = _coCore.BimParser.TransformPairLcFunc.Invoke(openingPairs[0], line);
                                newOpening.CuttingElement.LocationLineInHost = new LinePoints(inHostLine.GetEndPoint(0), inHostLine.GetEndPoint(1));
                            }

                            newOpening.ElementForm = Enums.OpeningShape.Rectangle;

                            // Each pair's GUID and Id are recorded before ResetOpening clears
                            // them, so the catch block can restore them.
                            openingPairs.ForEach(x =>
                            {
                                resetOpenings.Add(Tuple.Create(x, x.GUID, x.Id));
                                x.ResetOpening();
                            });

                            newOpening.SubElementPairs = new List<ElementPair>();

                            // Pairs that are already joined contribute their sub-pairs instead of
                            // themselves, which keeps nesting one level deep. For example, joining
                            // A (with sub-pairs a1 and a2) and B gives the sub-pairs a1, a2 and B.
                            foreach (ElementPair openingPair in openingPairs)
                            {
                                if (openingPair.SubElementPairs.IsNullOrEmptyIList())
                                {
                                    newOpening.SubElementPairs.Add(openingPair);
                                }
                                else
                                {
                                    openingPair.SubElementPairs.ForEach(x => newOpening.SubElementPairs.Add(x));
                                }
                            }


                            _parametersCopier?.Copy(openingPairs, newOpening);
                            // A non-zero joined boundary depth is written to the new instance.
                            // Otherwise only the recorded depth is set, to the largest input
                            // depth; for example, depths 0.3 and 0.5 record 0.5.
                            if (!DoubleUtilities.IsDoublesEqual(0, insertionInfo.Boundary.Depth))
                            {
                                ParameterUtilsAc.GetMultiLanguageParameter(
                                    newOpening.oElement, GlobalParametersOpenings.ParameterName_Depth)
                                    .SetParameterValue(insertionInfo.Boundary.Depth);
                                newOpening.InsertedDimentions.Depth = insertionInfo.Boundary.Depth;
                            }
                            else
                            {
                                newOpening.InsertedDimentions.Depth = openingPairs.Max(x => x.Depth);
                            }
                            _coCore.DocH.CommitSubTransaction();
                        }
                        else
                        {
                            // No instance was placed, so the rollback restores the deleted
                            // originals and the method returns null.
                            _coCore.DocH.CommitSubTransaction(isRoleBackPerformed: true);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Rolls back the deletion and placement and returns null, even when the failure
                // happened after the new instance was placed.
                _coCore.DocH.CommitSubTransaction(isRoleBackPerformed: true);
                newOpening = null;
                // The rollback restores the deleted input openings, so the reset pairs point at
                // them again.
                resetOpenings.ForEach(x =>
                {
                    x.Item1.GUID = x.Item2;
                    x.Item1.Id = x.Item3;
                    x.Item1.oElement = _coCore.DocH.Doc.GetElement(x.Item2);
                });
            }
            return newOpening;
        }
    }
}
