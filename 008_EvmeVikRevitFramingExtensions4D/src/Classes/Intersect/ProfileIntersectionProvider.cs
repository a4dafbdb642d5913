/*
 * Finds where a line through a start point, pushed with the datum plane's PushPointsOnPlane and
 * running along a given direction, crosses the profile curves passed to the IntersectManager base.
 * The extreme crossings along that direction become the start and end points, each pushed onto the
 * plane again.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Intersect
{
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using EvmeVik.Geometry;
    using EvmeVik.Geometry.Comparers;
    using Profile;

    public class ProfileIntersectionProvider : IntersectManager, IProfileIntersectionProvider
    {
        private FrameDatumPlane _plane;

        public FrameDatumPlane ProfilePlane
        {
            get => _plane;
            set => _plane = value;
        }

        public ProfileIntersectionProvider(CurveArray profile, FrameDatumPlane plane)
            : base(profile, plane)
        {
            _plane = plane;
        }

        public void ProvideIntersection(Document doc, XYZ lineStartPoint, XYZ frameBottomToTopDirection,
            out XYZ startPoint, out XYZ endPoint)
        {
            // Both outputs stay null when nothing is hit or any step throws, so callers must check
            // them.
            startPoint = null;
            endPoint = null;

            try
            {
                Line elLine = LineUtils.NewLineUnbound(
                    _plane.PushPointsOnPlane(lineStartPoint), frameBottomToTopDirection);

                List<XYZ> intPoints = Intersect(
                    elLine, 0d);

                if (intPoints != null && intPoints.Count > 0)
                {
                    // Orders hits along the frame direction, so First and Last are the extreme
                    // crossings; a single hit gives equal start and end points.
                    XYZ_ByDirectionComparer dc = new XYZ_ByDirectionComparer(frameBottomToTopDirection);
                    intPoints.Sort(dc);

                    startPoint = intPoints.First();
                    endPoint = intPoints.Last();

                    startPoint = _plane.PushPointsOnPlane(startPoint);
                    endPoint = _plane.PushPointsOnPlane(endPoint);
                }
            }
            catch
            {
                // ignore
            }
        }
    }
}
