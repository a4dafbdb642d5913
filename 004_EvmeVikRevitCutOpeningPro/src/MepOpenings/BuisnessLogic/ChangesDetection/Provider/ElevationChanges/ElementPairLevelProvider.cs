/*
 * Finds the Level that an opening's elevation is measured from, based on the pair's
 * ElevationSystem. The instance method Provide caches each document's levels on first use and
 * passes them to LevelUtils helpers. The static GetOpeningLevelByElevationConfig takes the same
 * branches without a cache and uses the given document in the shared and default cases. Both
 * return null when no lookup succeeds or an exception is thrown. GetLevelByElementInfoCS, used by
 * both, resolves a level from the opening itself or from its host's level name.
 */
using System;
using System.Collections.Generic;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.Comparers;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ElevationChanges
{
    public class ElementPairLevelProvider
    {
        private CoBimCoreManager _docH;

        /// <summary>
        /// Per-document level lists, matched through DocumentComparision and filled lazily in
        /// Provide, so each document's levels are collected once per provider instance.
        /// </summary>
        private Dictionary<Document, List<Level>> _allLevels;

        public ElementPairLevelProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            _allLevels = new Dictionary<Document, List<Level>>(new DocumentComparision());
        }

        /// <summary>
        /// Получить уровень по настройкам отметок проема
        /// </summary>
        /// <param name="pair"></param> 
        /// <returns></returns>
        public Level Provide(ElementPair pair)
        {
            Level lvl = null;
            try
            {
                if (!_allLevels.ContainsKey(pair.oElement.Document))
                {
                    _allLevels[pair.oElement.Document] = LevelUtils.GetAllLevels(pair.oElement.Document);
                }

                // In Level mode, a level tied to the opening or its host wins. Otherwise the level
                // is chosen from the Z of the bounding box's lower corner after
                // TransformPointByProjectLocation.
                if (pair.ElevationSystem == CalculationSystem.Level)
                {
                    lvl = GetLevelByElementInfoCS(pair, _allLevels[pair.oElement.Document]);
                    if (lvl == null)
                    {
                        var pMin = TransformUtils.TransformPointByProjectLocation(
                            pair.oElement.get_BoundingBox(null).Min, pair.oElement.Document, false);
                        var allLvls = _allLevels[pair.oElement.Document];
                        lvl = LevelUtils.GetLevelByElevation(pMin.Z, true, true, ref allLvls);
                    }
                }
                else if (pair.ElevationSystem == CalculationSystem.LevelAbove)
                {
                    // The host's built-in level-above parameter is tried first, then a search from
                    // the opening; the element-info level is the last resort.
                    lvl = LevelUtils.GetLevelAboveByBuiltInParameter(pair.HostElement.oElement) ?? LevelUtils.GetLevelAbove(pair.oElement, _allLevels[pair.oElement.Document]);
                    if (lvl == null)
                    {
                        lvl = GetLevelByElementInfoCS(pair, _allLevels[pair.oElement.Document]);
                    }
                }
                else if (pair.ElevationSystem == CalculationSystem.Shared)
                {
                    // Shared mode uses the level at or nearest to the elevation that
                    // GetProjectPositionForPoint reports for point (0,0,0) in the hub's document.
                    lvl = LevelUtils.GetLevelByElevationOrNearest(
                        LocationUtils.GetProjectPositionForPoint(_docH.DocH.Doc, new XYZ(0, 0, 0)).Elevation,
                        true, _docH.DocH.Doc, _allLevels[pair.oElement.Document]);
                }
                else
                {
                    // Any other mode uses the level at or nearest to elevation 0.
                    lvl = LevelUtils.GetLevelByElevationOrNearest(
                        0,
                        true, _docH.DocH.Doc, _allLevels[pair.oElement.Document]);
                }
            }
            catch (Exception)
            {
            }

            // Null when every lookup failed or a step threw, for example on a null oElement.
            return lvl;
        }

        /// <summary>
        /// Получить уровень по настройкам отметок проема
        /// </summary>
        /// <param name="pair"></param> 
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Level GetOpeningLevelByElevationConfig(ElementPair pair, Document doc)
        {
            Level lvl = null;
            try
            {
                // Takes the same branches as Provide, but passes null where Provide passes the
                // cached list; levels are read here only in the bounding-box fallback.
                if (pair.ElevationSystem == CalculationSystem.Level)
                {
                    lvl = GetLevelByElementInfoCS(pair, null);
                    if (lvl == null)
                    {
                        var pMin = TransformUtils.TransformPointByProjectLocation(
                            pair.oElement.get_BoundingBox(null).Min, pair.oElement.Document, false);
                        var allLvls = LevelUtils.GetAllLevels(pair.oElement.Document);
                        lvl = LevelUtils.GetLevelByElevation(pMin.Z, true, true, ref allLvls);
                    }
                }
                else if (pair.ElevationSystem == CalculationSystem.LevelAbove)
                {
                    lvl = LevelUtils.GetLevelAboveByBuiltInParameter(pair.HostElement.oElement) ?? LevelUtils.GetLevelAbove(pair.oElement, null);
                    if (lvl == null)
                    {
                        lvl = GetLevelByElementInfoCS(pair, null);
                    }
                }
                else if (pair.ElevationSystem == CalculationSystem.Shared)
                {
                    lvl = LevelUtils.GetLevelByElevationOrNearest(
                        LocationUtils.GetProjectPositionForPoint(doc, new XYZ(0, 0, 0)).Elevation,
                        true, doc, null);
                }
                else
                {
                    lvl = LevelUtils.GetLevelByElevationOrNearest(0,
                        true, doc, null);
                }
            }
            catch (Exception)
            {
            }

            return lvl;
        }

        /// <summary>
        /// Получить уровень по информации
        /// </summary>
        /// <param name="pair"></param>
        /// <param name="allLevels"></param>
        /// <returns></returns>
        public static Level GetLevelByElementInfoCS(ElementPair pair, List<Level> allLevels)
        {
            Level lvl = null;
            // GetLevelName may set lvl through ref, and then no name lookup is needed.
            string lvlName = LevelUtils.GetLevelName(pair.oElement, ref lvl);
            // When the opening gives no level, the host's name replaces the opening's. Example:
            // the opening yields name A without a level and the host yields B, so B is searched.
            // If the host yields no name, no search runs.
            if (lvl == null && pair.HostElement.oElement != null)
            {
                lvlName = LevelUtils.GetLevelName(pair.HostElement.oElement);
            }

            if (lvl == null && !string.IsNullOrEmpty(lvlName))
            {
                // The search runs in the opening's document over the given list, which is null
                // when called from the static method.
                lvl = LevelUtils.GetLevelByName(pair.oElement.Document, lvlName, allLevels);
            }

            return lvl;
        }
    }
}
