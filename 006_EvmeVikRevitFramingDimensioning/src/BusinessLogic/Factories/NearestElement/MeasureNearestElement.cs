/*
 * Finds elements near a measured element and attaches them to its measurement info, each with its
 * own measurement strategy. JoinWithNearest resets info.Nearest and goes through
 * GetNearestMeasures. That method builds search transforms from the view's axes, asks the cache
 * manager for candidates, keeps only the group whose location direction matches the configured
 * view type, and passes them to NearElementFiltering.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    public class MeasureNearestElement
    {
        private readonly SystemMeasurementInfoFactoryByConfiguration _hellper;

        private readonly Document _doc;

        private readonly NearElementsCacheManager _nearElementsCacheMngrMngr;

        public MeasureNearestElement(
            SystemMeasurementInfoFactoryByConfiguration hellper,
            NearElementsCacheManager nearElementsCacheMngr)
        {
            _hellper = hellper;
            // The document is read once, here at construction.
            _doc = _hellper._docProvider.Provide();
            _nearElementsCacheMngrMngr = nearElementsCacheMngr;
        }

        /// <summary>
        /// This is an iterator, so nothing runs, not even the reset of info.Nearest, until it is
        /// enumerated. It yields info once if at least one near element was found, and yields
        /// nothing otherwise.
        /// </summary>
        public IEnumerable<MeasurementInfo>
            JoinWithNearest(
                MeasurementInfo info,
                MeasureInfo measureInfo,
                MeasureRule rule)
        {
            // Replaces any earlier nearest data, so each call starts from an empty list.
            info.Nearest = new NearElementMeasureInfo();

            var settings = measureInfo.MeasurementDetails as NearestElementMeasurementDetails;

            var hasAnyByNearestElement = false;
            foreach (var measureAndSide in GetNearestMeasures(info, measureInfo, rule, settings))
            {
                info.Nearest.Near.Add(
                    new NearElementMeasureInfo.MeasurableAndMeasurementStrategy()
                    {
                        Measurable = measureAndSide.Measure,
                        MeasurementStrategy = new NearestSideStrategyPicker().PickStrategy(
                            measureAndSide,
                            settings,
                            measureInfo.NearestElementMeasurementStrategyFactory)
                    });

                hasAnyByNearestElement = true;
            }

            if (hasAnyByNearestElement)
            {
                yield return info;
            }
        }

        private List<MeasureAndSide> GetNearestMeasures(
            MeasurementInfo info, MeasureInfo measureInfo, MeasureRule rule, NearestElementMeasurementDetails settings)
        {
            // Only the first measurable is used as the origin of the search.
            var elementWithFaceMeasure = info.Measurables.FirstOrDefault();
            View _view = _hellper._viewProvider.Provide();
            // The search spreads across the measure direction. A horizontal measure measures along
            // RightDirection and searches along UpDirection; a vertical one swaps them.
            var transforms = new OutlineBoxSearchDirectionsTransforms(_view.RightDirection, _view.UpDirection, 
                                                                      GetSearchDistanceDirection(_view, measureInfo.IsVertical, settings),
                                                                      GetDirectionToMeasureIn(_view, measureInfo.IsVertical, settings));
            var nears = _nearElementsCacheMngrMngr.GetByCategories(elementWithFaceMeasure, settings, transforms);
            var byLoc = _hellper.GroupElementsByLocDir(nears);

            // If the grouping has no entry for the configured view type, the candidate list is
            // emptied and the filter receives nothing.
            if (byLoc.ContainsKey(settings.SearchForNearestViewType))
            {
                nears = byLoc[settings.SearchForNearestViewType].SelectMany(x => x).ToList();
            }
            else
            {
                nears.Clear();
            }

            return new NearElementFiltering(_view, settings, measureInfo.IsVertical).FilterBySettings(nears, elementWithFaceMeasure);
        }

        /// <summary>
        /// Traced for a horizontal measure: OnLeftSide gives [-Right], OnRightSide gives [Right],
        /// and OnNearestSide or OnBothSides give [-Right, Right]. Any other value gives an empty
        /// list.
        /// </summary>
        private List<XYZ> GetDirectionToMeasureIn(View _view, bool _isVertical, NearestElementMeasurementDetails _settings)
        {
            List<XYZ> directionsToMeasureIn = new List<XYZ>();
            var direction = _view.RightDirection;

            if (_isVertical)
            {
                direction = _view.UpDirection;
            }

            switch (_settings.SearchForForNearestSide)
            {
                case SearchForNearestDirection.OnNearestSide:
                case SearchForNearestDirection.OnBothSides:
                    directionsToMeasureIn.Add(direction.Negate());
                    directionsToMeasureIn.Add(direction);
                    break;
                case SearchForNearestDirection.OnLeftSide:
                    directionsToMeasureIn.Add(direction.Negate());
                    break;
                case SearchForNearestDirection.OnRightSide:
                    directionsToMeasureIn.Add(direction);
                    break;
            }

            return directionsToMeasureIn;
        }


        private XYZ GetSearchDistanceDirection(View _view, bool _isVertical, NearestElementMeasurementDetails _settings)
        {
            var searchDistanceDirection = _view.UpDirection;
            if (_isVertical)
            {
                searchDistanceDirection = _view.RightDirection;
            }
            return searchDistanceDirection;
        }


    }
}
