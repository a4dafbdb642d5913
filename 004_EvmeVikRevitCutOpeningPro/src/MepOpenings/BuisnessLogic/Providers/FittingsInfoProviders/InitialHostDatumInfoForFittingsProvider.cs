/*
 * Finds, for a host pair cut by fittings, a host normal, a width/height basis taken from one
 * fitting connector, and the host's two opposite faces. Provide gets the cached host datum.
 * DefineWhVectors merges the fitting solids into one centre, moves it into the pair's frame,
 * collects candidate host normals and lets LookupForConnector choose a connector and a normal.
 * LookupFrontBackFaces then builds the faces for that normal. Every step swallows exceptions and
 * returns null or a partly filled list, so callers must read null as "no data".
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.FittingsInfoProviders
{
    using Autodesk.Revit.DB;
    using Contracts;
    using Common.GeometryObjects;
    using Model.ShapesOfHoles;
    using CutOpeningPro.Models.CuttingElements;
    using CutOpeningPro.Models.Pair;
    using HostDatumCalculation;
    using Utilities;
    using OpeningInsertionCalculation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MepUtils.MepExtensionMethods;
    using Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
    using Geometry;
    using Geometry.Extensions;
    using ElementUtils;
    using Revit.Extentions.InsertElements.InsertElements;

    /// <summary>
    /// Carries the chosen connector vectors and host normal together with the host faces; Provide
    /// builds it only when the face list is not empty.
    /// </summary>
    public class InitialHostDatumInfoForFittingsResult
    {
        public WHVectorsSearchResult WhVectorsResult { get; private set; }
        /// <summary>
        /// Holds the face for the host normal first and then the face for its negation, or the
        /// exterior then the interior face for an arc host; an entry is null when the stored value
        /// is not a Face.
        /// </summary>
        public List<Face> FrontBackFaces { get; private set; }
        public InitialHostDatumInfoForFittingsResult(WHVectorsSearchResult whVectorsResult, List<Face> frontBackFaces)
        {
            WhVectorsResult = whVectorsResult;
            FrontBackFaces = frontBackFaces;
        }
    }
    /// <summary>
    /// Pairs the connector chosen by LookupForConnector with the host normal it was matched
    /// against.
    /// </summary>
    public class ConnectorSearchResult
    {
        public Connector C { get; private set; }
        public XYZ HostNormal { get; private set; }
        public ConnectorSearchResult(Connector c, XYZ hostNormal)
        {
            C = c;
            HostNormal = hostNormal;
        }
    }
    public class WHVectorsSearchResult
    {
        public MepCurveWHVectors WhVectors { get; private set; }
        public XYZ HostNormal { get; private set; }
        public WHVectorsSearchResult(MepCurveWHVectors whVectors, XYZ hostNormal)
        {
            WhVectors = whVectors;
            HostNormal = hostNormal;
        }
    }

    public class InitialHostDatumInfoForFittingsProvider
    {
        /// <summary>
        /// Shared manager whose BimParser supplies the cached host datum and the pair transforms
        /// for points and vectors.
        /// </summary>
        private CoBimCoreManager _coCore;

        public InitialHostDatumInfoForFittingsProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// Returns null when there is no host datum, when no connector matches, when the face list
        /// is empty, or when any step throws; the host normal found by DefineWhVectors decides
        /// which faces are built.
        /// </summary>
        public InitialHostDatumInfoForFittingsResult Provide(ElementPairAndCuttingElement args)
        {
            InitialHostDatumInfoForFittingsResult result = null;
            try
            {
                var hostDatum = _coCore.BimParser.HostDatumInfoProviderCached.Provide(args.Pair);
                if(hostDatum is not null)
                {

                    WHVectorsSearchResult exCn = DefineWhVectors(hostDatum, args.Pair, args.CuttingElements);

                    if(exCn is not null)
                    {
                        var frontBackFaces = LookupFrontBackFaces(hostDatum, exCn.HostNormal);
                        if(CollectionUtils.IsNullOrEmptyIList(frontBackFaces) == false)
                        {
                            result = new InitialHostDatumInfoForFittingsResult(exCn, frontBackFaces);
                        }
                    }
                }
            }
            catch (Exception)
            {

                
            }
            return result;
        }

        /// <summary>
        /// Framing hosts and straight host objects use the planes of Bp found by the normal and by
        /// its negation, each turned into a 10000 by 10000 planar face. Other hosts give an empty
        /// list. An exception midway keeps what was already added, so a single face can be
        /// returned.
        /// </summary>
        private List<Face> LookupFrontBackFaces(IHostDatumInfo hostDatum, XYZ hostNormal)
        {
            List<Face> res = new List<Face>();
            try
            {
                if (GlobalParametersOpenings.IsHostStructuralFramingElement(hostDatum.E))
                {
                    res.Add(hostDatum.Bp.FindPlaneByNormal(hostNormal, false).ConvertToPlanarFace(10000, 10000));
                    res.Add(hostDatum.Bp.FindPlaneByNormal(hostNormal.Negate(), false).ConvertToPlanarFace(10000, 10000));
                }
                else
                {
                    if (hostDatum is HostObjectDatumInfo hostObj)
                    {
                        // For an arc location curve hostNormal is not used; the faces come from
                        // the two entries stored under these keys.
                        if(hostObj.LC is Arc)
                        {                            
                            res.Add(hostObj.AdditionalData["ExteriorCurvePlaneNearlyUnbound"] as Face);
                            res.Add(hostObj.AdditionalData["InteriorCurvePlaneNearlyUnbound"] as Face);
                        }
                        else if(hostObj.Vectors?.Normal is not null)
                        {
                            res.Add(hostObj.Bp.FindPlaneByNormal(hostNormal, false).ConvertToPlanarFace(10000, 10000));
                            res.Add(hostObj.Bp.FindPlaneByNormal(hostNormal.Negate(), false).ConvertToPlanarFace(10000, 10000));
                        }
                    }
                }
            }
            catch (Exception)
            {

                
            }
            return res;
        }

        /// <summary>
        /// Only cutting elements that count as fittings take part. The centre of their solids is
        /// moved into the pair's frame before the host normals are computed, because the arc case
        /// measures from the arc centre to this point.
        /// </summary>
        private WHVectorsSearchResult DefineWhVectors(IHostDatumInfo hostDatum, ElementPair pair, List<CuttingElement> cuttingElements)
        {
            WHVectorsSearchResult res = null;

            try
            {
                var cuttingFittings = cuttingElements.FindAll(x => GlobalParametersOpenings.IsFittingCuttingElement(x.oElement)).Select(x => x.oElement).ToList();                
                if(CollectionUtils.IsNullOrEmptyIList(cuttingFittings) == false)
                {
                    XYZ combinedCenter = cuttingFittings.ComputeCenterBySolids();
                    if(combinedCenter is not null)
                    {
                        combinedCenter = _coCore.BimParser.TransformPairPointFunc(pair, combinedCenter);
                        var hostNormals = GetHostNormals(hostDatum, combinedCenter);
                        if(CollectionUtils.IsNullOrEmptyIList(hostNormals) == false)
                        {
                            var connectors = cuttingFittings.GetConnectors();
                            var cnRes = LookupForConnector(pair, connectors, hostNormals);
                            if(cnRes is not null)
                            {
                                // The width/height pair is the connector's BasisX and BasisY, and
                                // BasisVector is its BasisZ. These are read from the connector as
                                // stored, without the pair vector transform used when matching the
                                // host normal.
                                res = new WHVectorsSearchResult(new MepCurveWHVectors(cnRes.C.CoordinateSystem.BasisX, cnRes.C.CoordinateSystem.BasisY)
                                {
                                    BasisVector = cnRes.C.CoordinateSystem.BasisZ,
                                    Connector = cnRes.C
                                }, cnRes.HostNormal);

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

                
            }
            return res;
        }

        /// <summary>
        /// Picks a connector in three passes: first an exact match between a transformed connector
        /// Z axis and a normal, then a match in either direction, then the smallest angle over all
        /// normals. Normals are tried in list order, so for a framing host a width side wins over a
        /// height side when both match.
        /// </summary>
        private ConnectorSearchResult LookupForConnector(ElementPair pair, List<Connector> allConnectors, List<XYZ> normals)
        {
            ConnectorSearchResult res = null;

            try
            {
                XYZ hostNormal = null;
                Connector c = FindConnectorByLoopingNormals(pair, normals, allConnectors);
                if (c is null)
                {
                    // This pass succeeds only on a match the exact pass rejected, such as an
                    // opposite Z axis, so the host normal is the negated transformed Z: Z =
                    // (-1,0,0) matched to n = (1,0,0) gives hostNormal (1,0,0).
                    c = FindConnectorByLoopingNormals(pair, normals, allConnectors, true);
                    if(c is not null)
                    {
                        hostNormal = _coCore.BimParser.TransformPairVecFunc(pair, c.CoordinateSystem.BasisZ).Negate();
                    }
                }

                if (c is null)
                {
                    // Fallback: for each normal take its closest connector and keep the pair with
                    // the smallest angle. The strict comparison keeps the earlier normal on a tie,
                    // and hostNormal is that normal itself.
                    double angle = double.MaxValue;                    
                    foreach (XYZ n in normals)
                    {
                        Connector cnn = FindConnectorBySmallestAngleToNormal(pair, allConnectors, n);
                        if(cnn is not null)
                        {
                            double curAngle = _coCore.BimParser.TransformPairVecFunc(pair, cnn.CoordinateSystem.BasisZ).GetSmallestAngle(n);
                            if (curAngle < angle)
                            {
                                angle = curAngle;
                                c = cnn;
                                hostNormal = n;
                            }
                        }
                    }

                }

                if (c is not null)
                {
                    // Only the exact pass leaves hostNormal unset; there the transformed Z already
                    // equals the matched normal, so it is used in its place.
                    if(hostNormal is null)
                    {
                        hostNormal = _coCore.BimParser.TransformPairVecFunc(pair, c.CoordinateSystem.BasisZ);                        
                    }
                    res = new ConnectorSearchResult(c, hostNormal);
                }
            }
            catch (Exception)
            {

            }
            return res;
        }

        /// <summary>
        /// Scans normals in the outer loop and connectors in the inner loop, returning the first
        /// connector whose transformed Z axis equals a normal. With inAnyDir,
        /// AreEqualInAnyDirection at tolerance 1.0E-04 is tried first. Any exception gives null.
        /// </summary>
        private Connector FindConnectorByLoopingNormals(ElementPair pair, List<XYZ> normals, List<Connector> connectors, bool inAnyDir = false)
        {
            try
            {
                foreach (XYZ n in normals)
                {
                    foreach (var c in connectors)
                    {
                        if (inAnyDir && VectorExtentions.AreEqualInAnyDirection(n, _coCore.BimParser.TransformPairVecFunc(pair, c.CoordinateSystem.BasisZ), 1.0E-04))
                        {
                            return c;
                        }
                        else if (n.AreEqual(_coCore.BimParser.TransformPairVecFunc(pair, c.CoordinateSystem.BasisZ)))
                        {
                            return c;
                        }
                    }
                }
            }
            catch
            {

            }
            return null;
        }

        

        /// <summary>
        /// Returns the connector whose transformed Z axis has the smallest GetSmallestAngle to n.
        /// An empty list gives null, a tie keeps the first connector, and if a later connector
        /// throws, the best one found so far is returned.
        /// </summary>
        private Connector FindConnectorBySmallestAngleToNormal(ElementPair pair, List<Connector> connectors, XYZ n)
        {
            Connector res = null;

            try
            {
                double angle = double.MaxValue;
                foreach (var c in connectors)
                {
                    double curAngle = _coCore.BimParser.TransformPairVecFunc(pair, c.CoordinateSystem.BasisZ).GetSmallestAngle(n);
                    if (curAngle < angle)
                    {
                        angle = curAngle;
                        res = c;
                    }
                }
            }
            catch (Exception)
            {

            }
            return res;
        }

        /// <summary>
        /// A framing host gives four candidates: both side vectors and their negations, width
        /// first. An arc host gives one, and another host object gives its stored normal. Otherwise
        /// the list is empty, which stops DefineWhVectors.
        /// </summary>
        private List<XYZ> GetHostNormals(IHostDatumInfo hostDatum, XYZ combinedCenter)
        {
            List<XYZ> res = new List<XYZ>();

            try
            {
                if (GlobalParametersOpenings.IsHostStructuralFramingElement(hostDatum.E))
                {
                    XYZ widthSide = null;
                    XYZ heigthSide = null;
                    BeamUtils.GetSideVectors(hostDatum.E, out widthSide, out heigthSide);

                    res.Add(widthSide);
                    res.Add(widthSide.Negate());
                    res.Add(heigthSide);
                    res.Add(heigthSide.Negate());
                }
                else
                {
                    if (hostDatum is HostObjectDatumInfo hostObj)
                    {
                        if (hostObj.LC is Arc arc)
                        {
                            // Built by GetVector between the arc centre and the fittings' centre,
                            // so the normal follows the radius through the fittings rather than a
                            // fixed wall side.
                            res.Add(arc.Center.GetVector(combinedCenter));
                        }
                        else if (hostObj.Vectors?.Normal is not null)
                        {
                            res.Add(hostObj.Vectors.Normal);
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return res;
        }
    }
}
