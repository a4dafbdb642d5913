/*
 * Computes where and how an opening is placed in a structural framing host that a cutting
 * element's location curve passes through. The curve is moved into the host symbol's geometry
 * space and intersected with the host datum's faces. The code keeps only planar hits, decides
 * whether the curve crosses the full depth, and picks the pair of opposite faces that lie farthest
 * apart. From that pair it derives the insertion face, reference, points, host thickness and
 * width/height vectors. Each rejection is recorded as an exclude category and reason on the
 * returned data instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using EvmeVik.Utilities.GenericUtils;

using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.CutOpeningPro.Enums;
    

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers
{
    public class StructuralFramingInsertionDataProvider : HostObjectInsertionCalculation.IInsertionDataProvider
    {
        private readonly CoBimCoreManager _docH;
        private readonly IValueProvider<ElementPair, IHostDatumInfo> _hostDatumProvider;

        public StructuralFramingInsertionDataProvider(CoBimCoreManager docH,
            IValueProvider<ElementPair, IHostDatumInfo> hostDatumProvider)
        {
            _docH = docH;
            _hostDatumProvider = hostDatumProvider;
        }
        public IOpeningInsertionData Provide(ElementPair item)
        {
            IOpeningInsertionData data = new OpeningInsertionData();
            try
            {
                // Only a StructuralColumnDatumInfo datum is handled here; any other result,
                // including null, ends as CouldNotParseHostElementGeometry.
                if (_hostDatumProvider.Provide(item) is StructuralColumnDatumInfo structuralFramingDatum)
                {
                    var structuralFramingTransform = structuralFramingDatum.SymbolGeometryTransform;

                    var curve = item.CuttingElement.LC.Clone();

                    // The faces are expressed in the symbol geometry's coordinates, so the curve
                    // is mapped by the inverse transform rather than transforming every face.
                    curve = curve.CreateTransformed(structuralFramingTransform.Inverse);

                    List<Tuple<FaceInfo, List<XYZ>>> intersections =
                        FaceInfo.FindIntersections(curve, structuralFramingDatum.Faces, false);

                    // If nothing is found, the search is retried with the third argument set to
                    // true.
                    if (CollectionUtils.IsNullOrEmptyIList(intersections))
                    {
                        intersections = FaceInfo.FindIntersections(curve, structuralFramingDatum.Faces, true);
                    }

                    if (intersections.Count > 0)
                    {
                        // The pair is rejected only when every hit is cylindrical; mixed hits go
                        // on with the cylindrical ones removed.
                        if (intersections.All(i => i.Item1.F is CylindricalFace)) // direct cylindrical face intersection with referenced face
                        {
                            data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                            data.InsertionStatus = ExcludeReason.IntersectingCylindrical;
                        }
                        else
                        {
                            
                            intersections.RemoveAll(x => !(x.Item1.F is PlanarFace));

                            // A single planar hit means the curve stops inside the host. The curve
                            // is lengthened at both ends by 100 and searched again, and faces not
                            // yet present (compared by GUID) are added so an opposite face can be
                            // found.
                            if (intersections.Count == 1) //face not found -cuting on parts
                            {
                                data.FullIntersection = false; 
                                var planarFaces = FaceInfo.FindIntersections(curve.Clone().LenthenCurve(100d, 100d), structuralFramingDatum.Faces, true);

                                planarFaces.RemoveAll(x => !(x.Item1.F is PlanarFace));

                                foreach (var intersection in planarFaces)
                                {
                                    if (!intersections.Any(x => x.Item1.GUID == intersection.Item1.GUID))
                                    {
                                        intersections.Add(intersection);
                                    }
                                }
                            }
                            else
                            {
                                // For non-beam cutters with several hits, the largest
                                // opposite-face distance is measured before and after adding faces
                                // hit by the lengthened curve. For example, 0.3 before and 0.5
                                // after means the curve misses part of the depth, so
                                // FullIntersection becomes false.
                                if (item.CuttingElement.ElementCategory != ElementCategory.Beams && intersections.Count > 1)
                                {
                                    double min = FindDistanceBetweenIntersectingFaces(intersections);
                                    
                                    var planarFaces = FaceInfo.FindIntersections(curve.Clone().LenthenCurve(100d, 100d), structuralFramingDatum.Faces, true);
                                    planarFaces.RemoveAll(x => !(x.Item1.F is PlanarFace));
                                    
                                    foreach (var intersection in planarFaces)
                                    {
                                        if (intersections.Any(x => x.Item1.GUID == intersection.Item1.GUID))
                                        {
                                            continue;
                                        }
                                        intersections.Add(intersection);
                                    }

                                    if (FindDistanceBetweenIntersectingFaces(intersections) > min)
                                    {
                                        data.FullIntersection = false;
                                    }

                                }
                            }


                            if (intersections.Count > 1)
                            {
                                // Starting from double.MinValue lets the first opposite pair found
                                // always win the comparison.
                                double thicknessOOmax = double.MinValue;
                                Tuple<FaceInfo, XYZ> firstIntersect = null;
                                Tuple<FaceInfo, XYZ> secondIntersect = null;
                                foreach (var intersection in intersections)
                                {
                                    // Opposite faces are planar hits whose normal equals this
                                    // face's normal negated, as tested by IsVectorsEqual.
                                    var oppositeFaces = intersections.FindAll(x =>
                                        x.Item1.F is PlanarFace &&
                                        x.Item1.N.Negate().IsVectorsEqual(intersection.Item1.N));

                                    if (oppositeFaces.Count > 0)
                                    {
                                        // Sorting by plane distance and taking the last entry
                                        // selects the farthest opposite face. With front at 0 and
                                        // back faces at 0.3 and 0.5, the pair spans 0.5.
                                        oppositeFaces = oppositeFaces.OrderBy(x =>
                                            intersection.Item1.P.GetDistanceBetweenPlanes(x.Item1.P)).ToList();

                                        var thicknessOO =
                                            intersection.Item1.P.GetDistanceBetweenPlanes(oppositeFaces.Last().Item1.P);

                                        if (thicknessOO > thicknessOOmax)
                                        {
                                            thicknessOOmax = thicknessOO;
                                            // Only the first intersection point of each face is
                                            // kept as that face's hit.
                                            firstIntersect =
                                                Tuple.Create(intersection.Item1, intersection.Item2.First());
                                            secondIntersect = Tuple.Create(oppositeFaces.Last().Item1,
                                                oppositeFaces.Last().Item2.First());
                                        }
                                    }
                                }

                                // The insertion face needs a reference R, so if only the opposite
                                // face has one, the two are swapped.
                                if (firstIntersect != null && firstIntersect.Item1.R == null &&
                                    secondIntersect.Item1.R != null)
                                {
                                    SwapUtills.Swap(ref firstIntersect, ref secondIntersect);
                                }

                                if (firstIntersect != null && firstIntersect.Item1.R != null && secondIntersect != null)
                                {
                                    data.InsertionFace = firstIntersect.Item1.F;
                                    data.InsertionReference = firstIntersect.Item1.R;
                                    data.IntersectionPoint = firstIntersect.Item2;
                                    data.InsertionOppositeFace = secondIntersect.Item1.F;
                                    data.IntersectionOppositePoint = secondIntersect.Item2;
                                    
                                    // The chosen pair's distance is passed on as the host
                                    // thickness.
                                    data.AdditionalData["HostThickness"] = thicknessOOmax;

                                    var opposingFaceNormal = data.InsertionFace.GetNormal();
                                    
                                    Exception ex = null;
                                    // The plane passes through the insertion point on the
                                    // insertion face and is normal to that face. On failure the
                                    // plane is null and ex may hold the cause.
                                    var ip = PlaneUtils.NewPlane(opposingFaceNormal, data.IntersectionPoint, true, ref ex);

                                    if (ip != null)
                                    {

                                        // Exported openings keep the point already stored on the
                                        // pair instead of having it recomputed.
                                        if (item.OpeningStatus == OpeningType.Exported)
                                        {
                                            data.InsertionPoint = item.InsertedPoint.GetXYZ();
                                        }
                                        else
                                        {
                                            // The midpoint between the two face hits is projected
                                            // back onto the insertion face plane, centring the
                                            // point along the face while keeping it on the face.
                                            data.InsertionPoint = ip.Project(firstIntersect.Item2.GetMiddlePoint(secondIntersect.Item2));
                                        }

                                        data.InsertionPointNormal = opposingFaceNormal;

                                        // The width vector is brought into symbol space, like the
                                        // curve, and flattened onto the insertion plane.
                                        data.WVonHost = structuralFramingTransform.Inverse.OfVector(item.WHV.WidthVector).GetVectorOnPlane(ip);

                                        // Rotating the width vector a quarter turn about the face
                                        // normal gives a height vector that lies in the same plane
                                        // and is perpendicular to it.
                                        var rotationTransform =
                                            Transform.CreateRotationAtPoint(opposingFaceNormal, Math.PI / 2, data.InsertionPoint);

                                        data.HVonHost = rotationTransform.OfVector(data.WVonHost);

                                        var wn = structuralFramingTransform.Inverse.OfVector(item.WHV.WidthVector);
                                        var hn = structuralFramingTransform.Inverse.OfVector(item.WHV.HeigthVector);
                                        
                                        // A temporary pair carries only the symbol-space width and
                                        // height vectors into the correction call, so item's own
                                        // vectors stay unchanged.
                                        ElementPair newItem = new ElementPair
                                        {
                                            WHV = new MepCurveWHVectors(wn,hn)
                                        };

                                        WHProvider.CorrectWHVectorsOnHost(data, newItem);
                                        
                                        data.HostDatum = structuralFramingDatum;
                                    }
                                    else
                                    {
                                        // An exception with this HResult, or one whose message
                                        // mentions lying outside of Revit, is reported as
                                        // OutOfRevitBounds; any other failure is
                                        // UnexpectedErrorOccured.
                                        if (ex?.HResult == -2146233088 ||
                                            (!string.IsNullOrWhiteSpace(ex?.Message) &&
                                             ex.Message.Contains("point lies outside of Revit")))
                                        {
                                            data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                            data.InsertionStatus = ExcludeReason.OutOfRevitBounds;
                                        }
                                        else
                                        {
                                            data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                            data.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
                                        }
                                    }
                                }
                                else if (firstIntersect != null && firstIntersect.Item1?.R is null)
                                {
                                    data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                    data.InsertionStatus = ExcludeReason.CouldNotParseHostElementGeometry;
                                }
                                else
                                {
                                    data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                    data.InsertionStatus = ExcludeReason.IntersectionNotFoundForLocationLine;
                                }

                            }
                            else
                            {
                                data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                data.InsertionStatus = ExcludeReason.IntersectionNotFoundForLocationLine;
                            }
                        }
                    }
                    else
                    {
                        data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                        data.InsertionStatus = ExcludeReason.IntersectionNotFoundForLocationLine;
                    }
                }
                else
                {
                    data.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                    data.InsertionStatus = ExcludeReason.CouldNotParseHostElementGeometry;
                }
            }
            catch (Exception)
            {
                data.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
            }

            return data;
        }

        /// <summary>
        /// Returns the largest distance between any face and its farthest opposite planar face,
        /// using the same pairing rule as Provide. The result stays double.MinValue when no
        /// opposite pair exists.
        /// </summary>
        private double FindDistanceBetweenIntersectingFaces(List<Tuple<FaceInfo, List<XYZ>>> intersections)
        {
            double thicknessOOmax = Double.MinValue;
            foreach (var intersection in intersections)
            {
                var oppositeFaces = intersections.FindAll(x =>
                    x.Item1.F is PlanarFace &&
                    x.Item1.N.Negate().IsVectorsEqual(intersection.Item1.N));

                if (oppositeFaces.Count > 0)
                {
                    oppositeFaces = oppositeFaces.OrderBy(x =>
                        intersection.Item1.P.GetDistanceBetweenPlanes(x.Item1.P)).ToList();

                    var thicknessOO =
                        intersection.Item1.P.GetDistanceBetweenPlanes(oppositeFaces.Last().Item1.P);

                    if (thicknessOO > thicknessOOmax)
                    {
                        thicknessOOmax = thicknessOO;

                        Tuple.Create(intersection.Item1, intersection.Item2.First());
                        Tuple.Create(oppositeFaces.Last().Item1,
                            oppositeFaces.Last().Item2.First());
                    }
                }
            }

            return thicknessOOmax;
        }
        
        /// <summary>
        /// The null-conditional chain passes null to the global check when the item or its host
        /// element is missing.
        /// </summary>
        public static bool IsStructuralFraming(ElementPair item)
        {
            return GlobalParametersOpenings.IsHostStructuralFramingElement(item?.HostElement?.oElement);
        }
    }
}
