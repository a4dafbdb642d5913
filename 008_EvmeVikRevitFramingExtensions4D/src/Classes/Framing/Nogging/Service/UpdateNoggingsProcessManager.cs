using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Bounding;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Nogging.Service
{
    /// <summary>
    /// Refits a frame's horizontal noggings (the horizontal members between its bottom and top
    /// plates) to the openings: a nogging running through an opening is removed.
    /// </summary>
    public class UpdateNoggingsProcessManager
    {
        private readonly FramingUpdater _framingUpdater;

        public UpdateNoggingsProcessManager(FramingUpdater framingUpdater)
        {
            _framingUpdater = framingUpdater;
        }

        /// <summary>
        /// Removes, from the document and the frame, the noggings the filter takes that cross an
        /// opening box (as framed or at real height) or one of the element boxes.
        /// </summary>
        public void UpdateHorizontalNoggings(List<BoundingBoxXYZ> openingBoxes, List<BoundingBoxXYZ> openingBoxesRealHeight,
            List<OrientedBoundingBoxFromElements> boxesFromElements, Func<FamilyInstance, bool> filter)
        {
            var frame = _framingUpdater._frame;
            var doc = _framingUpdater._frameManager.FrameHost.Document;
            var boxes = openingBoxes.Concat(openingBoxesRealHeight).Concat(boxesFromElements.Select(x => x.Box)).ToList();

            var horizontals = frame.GetAllFrameBeams(doc)
                .Where(x => (x.Location as LocationCurve)?.Curve is Line line && Math.Abs(line.Direction.Z) < 1e-9)
                .OrderBy(x => ((LocationCurve)x.Location).Curve.GetEndPoint(0).Z)
                .ToList();
            // The lowest and the highest horizontal members are the plates, not noggings.
            var noggings = horizontals.Skip(1).Take(Math.Max(0, horizontals.Count - 2)).Where(filter);

            foreach (var nogging in noggings.ToList())
            {
                var line = ((LocationCurve)nogging.Location).Curve;
                if (!boxes.Any(box => SegmentCrossesBox(line.GetEndPoint(0), line.GetEndPoint(1), box)))
                    continue;
                frame.FrameBeamIds.Remove(nogging.Id);
                doc.Delete(nogging.Id);
            }
        }

        /// <summary>
        /// True when the segment from a to b has a point inside the box (slab test on each axis).
        /// </summary>
        private static bool SegmentCrossesBox(XYZ a, XYZ b, BoundingBoxXYZ box)
        {
            double t0 = 0, t1 = 1;
            double[] start = { a.X, a.Y, a.Z }, end = { b.X, b.Y, b.Z };
            double[] min = { box.Min.X, box.Min.Y, box.Min.Z }, max = { box.Max.X, box.Max.Y, box.Max.Z };
            for (int i = 0; i < 3; i++)
            {
                var d = end[i] - start[i];
                if (Math.Abs(d) < 1e-12)
                {
                    if (start[i] < min[i] || start[i] > max[i])
                        return false;
                    continue;
                }
                var ta = (min[i] - start[i]) / d;
                var tb = (max[i] - start[i]) / d;
                t0 = Math.Max(t0, Math.Min(ta, tb));
                t1 = Math.Min(t1, Math.Max(ta, tb));
                if (t0 > t1)
                    return false;
            }
            return true;
        }
    }
}
