using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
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
            var boxes = openingBoxes.Concat(openingBoxesRealHeight).Concat(boxesFromElements.Select(x => x.Box))
                .Select(x => new OrientedXYZBox(Transform.Identity, x.Min, x.Max)).ToList();

            var horizontals = frame.GetAllFrameBeams(doc)
                .Where(x => (x.Location as LocationCurve)?.Curve is Line line && Math.Abs(line.Direction.Z) < 1e-9)
                .OrderBy(x => ((LocationCurve)x.Location).Curve.GetEndPoint(0).Z)
                .ToList();
            // The lowest and the highest horizontal members are the plates, not noggings.
            var noggings = horizontals.Skip(1).Take(Math.Max(0, horizontals.Count - 2)).Where(filter);

            foreach (var nogging in noggings.ToList())
            {
                if (!OrientedXyzBoxUtils.IsLineIntersectingBoxes((Line)((LocationCurve)nogging.Location).Curve, boxes, true))
                    continue;
                frame.FrameBeamIds.Remove(nogging.Id);
                doc.Delete(nogging.Id);
            }
        }
    }
}
