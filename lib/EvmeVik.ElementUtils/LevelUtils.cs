using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Finds the levels of elements and the levels at, below or above an elevation.
    /// </summary>
    public static class LevelUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The document's levels from lowest to highest.
        /// </summary>
        public static List<Level> GetAllLevels(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
        }

        /// <summary>
        /// The level the element stands on: its own level, else the level its host stands on.
        /// </summary>
        public static Level GetLevel(this Element element)
        {
            if (element == null)
                return null;
            if (element.Document.GetElement(element.LevelId) is Level level)
                return level;
            return element is FamilyInstance instance && instance.Host != null ? GetLevel(instance.Host) : null;
        }

        /// <summary>
        /// The level an element is placed on (as a new instance hosted by it would be).
        /// </summary>
        public static Level Level(Element element)
        {
            return GetLevel(element);
        }

        public static string GetLevelName(Element element)
        {
            Level level = null;
            return GetLevelName(element, ref level);
        }

        /// <summary>
        /// The name of the element's level, the level handed back too; null when it has none.
        /// </summary>
        public static string GetLevelName(Element element, ref Level level)
        {
            level = GetLevel(element);
            return level?.Name;
        }

        public static Level GetLevelByName(Document document, string name)
        {
            return GetLevelByName(document, name, null);
        }

        /// <summary>
        /// The level of this name among the given levels (the document's when none are given).
        /// </summary>
        public static Level GetLevelByName(Document document, string name, List<Level> levels)
        {
            return (levels ?? GetAllLevels(document)).FirstOrDefault(l => l.Name == name);
        }

        /// <summary>
        /// With levelBelow, the highest level at or below the elevation; else the level nearest
        /// it. When no level lies at or below, nearestIfNone takes the nearest one instead.
        /// </summary>
        public static Level GetLevelByElevation(double elevation, bool levelBelow, Document document, bool nearestIfNone)
        {
            var levels = GetAllLevels(document);
            return GetLevelByElevation(elevation, levelBelow, nearestIfNone, ref levels);
        }

        public static Level GetLevelByElevation(double elevation, bool levelBelow, bool nearestIfNone, ref List<Level> levels)
        {
            if (levels == null || levels.Count == 0)
                return null;
            Level nearest = levels.OrderBy(l => Math.Abs(l.Elevation - elevation)).First();
            if (!levelBelow)
                return nearest;
            Level below = levels.Where(l => l.Elevation <= elevation + Tolerance).OrderByDescending(l => l.Elevation).FirstOrDefault();
            return below ?? (nearestIfNone ? nearest : null);
        }

        /// <summary>
        /// The level at or below the elevation, or the nearest level when none is below; the
        /// document's levels when none are given.
        /// </summary>
        public static Level GetLevelByElevationOrNearest(double elevation, bool levelBelow, Document document, List<Level> levels)
        {
            levels = levels ?? GetAllLevels(document);
            return GetLevelByElevation(elevation, levelBelow, true, ref levels);
        }

        /// <summary>
        /// The lowest level above the element's level (above the bottom of its box when it has
        /// no level); the document's levels when none are given.
        /// </summary>
        public static Level GetLevelAbove(Element element, List<Level> levels)
        {
            if (element == null)
                return null;
            levels = levels ?? GetAllLevels(element.Document);
            double? elevation = GetLevel(element)?.Elevation ?? element.get_BoundingBox(null)?.Min.Z;
            if (elevation == null)
                return null;
            return levels.Where(l => l.Elevation > elevation.Value + Tolerance).OrderBy(l => l.Elevation).FirstOrDefault();
        }

        /// <summary>
        /// The host's top constraint (a wall's top level); null when it has none.
        /// </summary>
        public static Level GetLevelAboveByBuiltInParameter(Element host)
        {
            Parameter top = host?.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
            return top == null || !top.HasValue ? null : host.Document.GetElement(top.AsElementId()) as Level;
        }
    }
}
