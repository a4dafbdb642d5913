using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.PartUtilities;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing
{
    /// <summary>
    /// What a split part's pieces take from the connections at the part's ends.
    /// </summary>
    public static class PartSplitter
    {
        /// <summary>
        /// Which lines a part is cut with first.
        /// </summary>
        public enum SplitPriorityMode
        {
            VerticaFirst,
            HorizontalFirst,
        }

        /// <summary>
        /// The last pieces of the part (the part itself when it was not divided) at its start and
        /// at its end get the build-in-place flag of the connection there; a piece reaching both
        /// ends is built in place when either connection says so.
        /// </summary>
        public static void SetBuildInPlaceForSplitterPart(Part part, XYZ starToEndDirection, PartConnectionSettings startConnectionSettings,
            PartConnectionSettings endConnectionSettings, PartJoinInfo partJoinInfo)
        {
            var pieces = part.GetAllParts().Where(x => !x.IsElementPartAndIsPartSplitted()).ToList();
            if (pieces.Count == 0)
                pieces.Add(part);

            var positions = pieces.ToDictionary(x => x, x => Position(x, starToEndDirection));
            var atStart = pieces.OrderBy(x => positions[x]).First();
            var atEnd = pieces.OrderByDescending(x => positions[x]).First();
            var flags = new Dictionary<Part, bool>();
            flags[atStart] = startConnectionSettings?.BuildInPlace == true;
            flags[atEnd] = (atEnd == atStart && flags[atStart]) || endConnectionSettings?.BuildInPlace == true;

            foreach (var item in flags)
                item.Key.LookupParameter(GLOBAL_PARAMETERS.BUILD_IN_PLACE)?.Set(item.Value ? 1 : 0);
        }

        private static double Position(Part part, XYZ direction)
        {
            var box = part.get_BoundingBox(null);
            return box == null ? 0 : ((box.Min + box.Max) / 2).DotProduct(direction);
        }
    }
}
