using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Bounding
{
    /// <summary>
    /// The boxes of a frame host's openings (the doors and windows it hosts), as the framing
    /// steps keep their members out of them.
    /// </summary>
    public static class FrameBoxes
    {
        /// <summary>
        /// The boxes of the openings as they are.
        /// </summary>
        public static List<BoundingBoxXYZ> GetRealOpeningBoxes(WallFramingManager frameManager)
        {
            var host = frameManager.FrameHost.DirectFrameHost;
            return new FilteredElementCollector(host.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(x => x.Host != null && x.Host.Id == host.Id && x.Category != null
                    && (x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors || x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows))
                .Select(x => x.get_BoundingBox(null))
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// The real opening boxes, also kept on the manager as the bounds join studs must stay out of.
        /// </summary>
        public static List<BoundingBoxXYZ> GetRealOpeningBoxesAndSetProtectionBounds(WallFramingManager frameManager)
        {
            var boxes = GetRealOpeningBoxes(frameManager);
            frameManager.ProtectionBounds = boxes;
            return boxes;
        }

        /// <summary>
        /// The openings' boxes over the host's whole height: no stud of a join stands anywhere in
        /// the width of an opening, also not above or below it.
        /// </summary>
        public static List<BoundingBoxXYZ> GetOpeningBoxes(WallFramingManager frameManager, List<BoundingBoxXYZ> realOpeningBoxes)
        {
            var hostBox = frameManager.FrameHost.DirectFrameHost.get_BoundingBox(null);
            if (hostBox == null)
                return realOpeningBoxes;

            return realOpeningBoxes.Select(x => new BoundingBoxXYZ
            {
                Min = new XYZ(x.Min.X, x.Min.Y, hostBox.Min.Z),
                Max = new XYZ(x.Max.X, x.Max.Y, hostBox.Max.Z),
            }).ToList();
        }

        /// <summary>
        /// The openings' boxes at their real height. They are taken from the openings' bounding
        /// boxes, not from their solids, so isSolidUsed is false.
        /// </summary>
        public static List<BoundingBoxXYZ> GetOpeningBoxesRealHeight(WallFramingManager frameManager, out bool isSolidUsed)
        {
            isSolidUsed = false;
            return GetRealOpeningBoxes(frameManager);
        }

        /// <summary>
        /// True when the point lies in the box (its faces included).
        /// </summary>
        public static bool Contains(BoundingBoxXYZ box, XYZ point)
        {
            const double tolerance = 1e-9;
            return point.X >= box.Min.X - tolerance && point.X <= box.Max.X + tolerance
                && point.Y >= box.Min.Y - tolerance && point.Y <= box.Max.Y + tolerance
                && point.Z >= box.Min.Z - tolerance && point.Z <= box.Max.Z + tolerance;
        }
    }
}
