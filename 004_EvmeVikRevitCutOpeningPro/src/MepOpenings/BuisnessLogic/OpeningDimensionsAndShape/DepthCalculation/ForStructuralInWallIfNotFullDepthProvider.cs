/*
 * Works out the opening depth for a beam cutting a wall when the beam does not pass fully through
 * it. It measures how far the beam's cross-section reaches past the insertion face. If that yields
 * no positive depth, it falls back to the host thickness stored in the host datum.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;

public class ForStructuralInWallIfNotFullDepthProvider : IValueProvider<OpeningCreationData, double>
{
    public double Provide(OpeningCreationData item)
    {
        var curve = item.Pair.CuttingElement.LC.Clone();
        // The end that lies on the cutting element's location curve (tolerance 0.001) is taken as
        // the insertion side. Otherwise the opposite point is used, and its face normal is chosen
        // by the same test.
        XYZ insertionPoint = curve.IsOnCurve(item.InsertionData.IntersectionPoint, 0.001) 
            ? item.InsertionData.IntersectionPoint
            : item.InsertionData.IntersectionOppositePoint;

        XYZ insertionFaceNormal = curve.IsOnCurve(item.InsertionData.IntersectionPoint, 0.001)
            ? item.InsertionData.InsertionFace.GetNormal()
            : item.InsertionData.InsertionOppositeFace.GetNormal();

        // A depth of 0 means no result, and the host thickness is used instead.
        double depth = CalculateDepthForNotFullInterference(item.Pair, insertionPoint, insertionFaceNormal);
        if (depth > 0)
        {
            return depth;
        }

        // A null anywhere along this path gives 0.
        return (double)(item?.InsertionData?.HostDatum?.AdditionalData?["HostThickness"] ?? 0d);
    }

    public static double CalculateDepthForNotFullInterference(ElementPair pair, XYZ insertionPoint, XYZ insertionFaceNormal)
    {
        try
        {
            // The location curve must be a Line. For any other curve the cast gives null, the call
            // throws, and the catch returns 0.
            XYZ pointOnLC = ((Curve)((pair.CuttingElement.LC) as Line)).GetNearestPoint(insertionPoint);
            if (pointOnLC != null)
            {
                // Nine section points are sampled around the axis point: the centre, the four
                // mid-edge points at half height and half width, and the four corners built from
                // the height points.
                XYZ pointOnLCHeight = pointOnLC.OffsetPoint(pair.Dimentions.HeightOrOuterDiameter / 2, pair.HeightVector.GetXYZ());
                XYZ pointOnLCHeightOpposite = pointOnLC.OffsetPoint(pair.Dimentions.HeightOrOuterDiameter / 2, pair.HeightVector.GetXYZ().Negate());
                XYZ pointOnLCWidth = pointOnLC.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ());
                XYZ pointOnLCWidthOpposite = pointOnLC.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ().Negate());


                XYZ pointOpositHeightWidth = pointOnLCHeight.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ());
                XYZ pointOpositHeightOppositeWidth = pointOnLCHeight.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ().Negate());
                XYZ pointOpositHeightOppositeWidthOpposite = pointOnLCHeightOpposite.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ());
                XYZ pointOpositHeightOppositeWidthOppositeOpposite = pointOnLCHeightOpposite.OffsetPoint(pair.Dimentions.WidthOrInnerDiameter / 2, pair.WidthVector.GetXYZ().Negate());
                List<XYZ> lstSourcePoints = new() 
                { 
                    pointOnLC, 
                    pointOnLCHeight, 
                    pointOnLCHeightOpposite, 
                    pointOnLCWidth, 
                    pointOnLCWidthOpposite,
                    pointOpositHeightWidth,
                    pointOpositHeightOppositeWidth,
                    pointOpositHeightOppositeWidthOpposite,
                    pointOpositHeightOppositeWidthOppositeOpposite
                };

                Plane planeInsertion = PlaneUtils.NewPlane(insertionFaceNormal, insertionPoint);

                // Points that PlaneUtils reports as in front of the insertion plane by its normal
                // (tolerance 0.017) are dropped. Only points on or behind the plane count toward
                // the depth.
                lstSourcePoints.RemoveAll(x => PlaneUtils.IsPointInFrontOfPlaneByNormal(x, planeInsertion, true, 0.017));

                if(!lstSourcePoints.IsNullOrEmptyIList())
                {
                    // Starting at double.MinValue makes any measured distance replace it. The
                    // depth is the largest distance from a remaining point to the plane. For
                    // example, remaining distances of 0.1, 0.2 and 0.35 give 0.35.
                    double depth = double.MinValue;

                    foreach(var point in lstSourcePoints)
                    {
                        double distance = point.DistanceTo(ProjectionUtils.PointProjectionOnPlane(planeInsertion, point));
                        if (distance.IsMoreOrEqual(depth))
                        {
                            depth = distance;
                        }
                    }

                    return depth;
                }
            }

        }
        catch
        {
        }
        // Reached when every point was dropped or an exception occurred.
        return 0;
    }
}
