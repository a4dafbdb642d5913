/*
 * Finds the insertion plane for openings in a wall whose location curve is an arc. It picks the
 * exterior or interior cylindrical face that the item's face lies on and takes the middle of the
 * openings' insertion-side points. It then casts a radial line from the arc centre through that
 * middle point. The plane passes through the first point where this line meets the face, with the
 * radial direction as its normal. Hosts that are not arc walls, faces on neither side, missing
 * intersections and exceptions all give null.
 */
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;
using EvmeVik.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.InsertionPlaneProvider
{
    public class ArcWallPlaneProvider : IInsertionPlaneProvider
    {
        private CoBimCoreManager _docH;

        public ArcWallPlaneProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public Plane Provide(JoinOpeningInsertionData item)
        {
            Plane plane = null;
            try
            {
                if (item.Host.E is Wall &&
                    item.Host.E.GetLocationCurveCurve() is Arc)
                {
                    plane = CalculatePlaneForArcWall(item);
                }
            }
            catch { }
            return plane;
        }

        private Plane CalculatePlaneForArcWall(JoinOpeningInsertionData item)
        {
            Plane plane = null;
            try
            {
                var exterior = WallUtilities.GetWallExteriorCylindricalFacePlane(item.Host.E as Wall);
                var interior = WallUtilities.GetWallInteriorCylindricalFacePlane(item.Host.E as Wall);
                Curve curve = null;
                CylindricalFace validCylFace = null;
                // Exterior is tested first, so a face lying on both sides is treated as exterior.
                // The location curve is then taken from the same side as the matched face.
                if (FaceUtils.IsOnFace(exterior, item.F))
                {
                    validCylFace = exterior;
                    curve = WallUtilities.GetWallExteriorLocationCurve(item.Host.E as Wall);
                }
                else if (FaceUtils.IsOnFace(interior, item.F))
                {
                    validCylFace = interior;
                    curve = WallUtilities.GetWallInteriorLocationCurve(item.Host.E as Wall);
                }
                if (validCylFace != null)
                {
                    var insertionBoundaryPoint = CalculateOpeningBoundaryPointsMidlePoint(item.OpeningsBoundaryPoints);
                    var center = (curve as Arc).Center;
                    // The centre is lifted to the height of the middle point so the radial vector
                    // is horizontal. For example, centre (0,0,0) and middle point (3,4,5) give
                    // centre (0,0,5) and a vector along (3,4,0).
                    center = new XYZ(center.X, center.Y,
                        insertionBoundaryPoint.Z);

                    var widtVector = VectorUtils.GetVector(center, insertionBoundaryPoint);
                    // The line is unbound, so it can meet the face on either side of the centre;
                    // only the first intersection returned is used.
                    var line = LineUtils.NewLineUnbound(center, widtVector);
                    var points = IntersectionUtils.FindIntersectionMethod(line, validCylFace);
                    if (!points.IsNullOrEmptyIList())
                    {
                        plane = PlaneUtils.NewPlane(widtVector, points[0]);
                    }
                }
            }
            catch { }
            return plane;
        }

        /// <summary>
        /// Duplicates are removed before the middle point is taken, so a point shared by several
        /// openings counts once.
        /// </summary>
        public XYZ CalculateOpeningBoundaryPointsMidlePoint(List<OpeningBoundaryPoints> boundaryPoints)
        {
            return boundaryPoints
                .SelectMany(x => x.InsertionSide.AllPoints)
                .ToList()
                .GetDistinctPoints()
                .GetMiddlePoint();
        }
    }
}
