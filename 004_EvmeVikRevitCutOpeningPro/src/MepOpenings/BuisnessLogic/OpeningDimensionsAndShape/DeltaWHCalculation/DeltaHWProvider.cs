/*
 * Works out, for an opening, how far the two intersection points lie apart along the host's width
 * and height side vectors. These values are returned as DeltaWH.W and DeltaWH.H. A side vector
 * that is null leaves its delta at 0.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using Autodesk.Revit.DB;
using System;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DeltaWHCalculation;

public class DeltaHWProvider : IValueProvider<OpeningCreationData, DeltaWH>
{
    public DeltaWH Provide(OpeningCreationData item)
    {
        var result = new DeltaWH();
        var insertionPlane = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal, item.InsertionData.IntersectionPoint);
        if (item.InsertionData.WVonHost != null)
        {
            result.W = CalculateDelta(item.InsertionData.WVonHost, item.InsertionData.IntersectionPoint, item.InsertionData.IntersectionOppositePoint);
        }
        if (item.InsertionData.HVonHost != null)
        {
            result.H = CalculateDelta(item.InsertionData.HVonHost, item.InsertionData.IntersectionPoint, item.InsertionData.IntersectionOppositePoint);
        }
        return result;
    }

    /// <summary>
    /// Makes a plane through point with sideVectorOnHost as its normal and measures how far each
    /// point lies from it, returning the larger distance. The plane passes through point, so
    /// point's own distance is zero up to rounding, and the result is the offset of pointOpposite
    /// along the side vector. Example: point (0,0,0), pointOpposite (0.3,1,0), side vector (1,0,0)
    /// gives 0 and 0.3, so the result is 0.3. If any argument is null, the result is 0.
    /// </summary>
    public static double CalculateDelta(XYZ sideVectorOnHost, XYZ point, XYZ pointOpposite)
    {
        if(sideVectorOnHost != null && point != null && pointOpposite != null)
        {
            Plane sidePlane = PlaneUtils.NewPlane(sideVectorOnHost, point);
            var pointProj = ProjectionUtils.PointProjectionOnPlane(sidePlane, point);
            var pointOppriteProj = ProjectionUtils.PointProjectionOnPlane(sidePlane, pointOpposite);
            double deltaW = pointProj.DistanceTo(point);
            double deltaWO = pointOppriteProj.DistanceTo(pointOpposite);

            return Math.Max(deltaW, deltaWO);
        }
        return 0;
    }
}

/// <summary>
/// Holds the width and height deltas. Both default to 0.
/// </summary>
public class DeltaWH
{
    public double W { get; set; }
    public double H { get; set; }
}
