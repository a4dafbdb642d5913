/*
 * Serves as a pick filter that accepts elements whose location line, seen along the common normal
 * of the two directions, would cross the unbounded extension of a reference line.
 * GetVirtualIntersectionOnLine returns that point, or null when the element has no location line,
 * the lines are parallel within 0.0001, or any step throws.
 */
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails {
    public class LineBasedElementVirtuallyIntersectingLine : ISelectionFilter {
        private readonly Line _line;
        public LineBasedElementVirtuallyIntersectingLine(Line line) {
            _line = line;
        }

        public bool AllowElement(Element elem) {
            try {
                return GetVirtualIntersectionOnLine(elem, _line) != null;
            } catch {
            }
            return false;
        }

        public static XYZ GetVirtualIntersectionOnLine(Element elem, Line line) {
            XYZ intersection = null;

            try {
                var elLine = EvmeVik.Geometry.LocationUtils.GetLocationCurveLine(elem);
                if (elLine != null) {
                    if (EvmeVik.Geometry.VectorUtils.IsParallel(elLine.Direction, line.Direction, 0.0001) == false) {
                        // The plane's normal is the cross product of the two directions and its
                        // origin is the reference line's start point, so the plane contains the
                        // reference line and is parallel to the element line. Projecting the
                        // element line into it makes the two lines coplanar, so they can meet.
                        var elLineProjected = EvmeVik.Geometry.ProjectionUtils.LineProjectationOnPlane(Plane.CreateByNormalAndOrigin(line.Direction.CrossProduct(elLine.Direction).Normalize(), line.GetEndPoint(0)), elLine);
                        intersection = EvmeVik.Geometry.IntersectionUtils.GetLinesIntersectionPoint(EvmeVik.Geometry.LineUtils.MakeLineUnbound(line), EvmeVik.Geometry.LineUtils.MakeLineUnbound(elLineProjected));
                    }
                }
            } catch {
            }
            return intersection;
        }


        public bool AllowReference(Reference reference, XYZ position) {
            // No reference is ever accepted, so only whole elements can be picked.
            return false;
        }
    }
}
