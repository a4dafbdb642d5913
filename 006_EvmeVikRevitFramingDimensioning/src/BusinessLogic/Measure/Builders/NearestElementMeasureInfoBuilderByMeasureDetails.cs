/*
 * Builds lazily produced MeasureInfo objects for nearest-element measuring: at most two,
 * horizontal then vertical, each only if its details have Measure set. Build prepares a
 * front-in-view feature for the view, plus a direction strategy factory and a nearest-element
 * strategy factory for each axis. GetMeasureInfo attaches the nearest-element factory to the
 * MeasureInfo it creates. Unlike standard measuring, every item gets an empty join strategy.
 * Element grouping comparers are resolved from a repository by id, then by name, and combined with
 * AND.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality.ElementEquality;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs;
using Autodesk.Revit.DB;
using Plane = Autodesk.Revit.DB.Plane;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Builders
{
    public class NearestElementMeasureInfoBuilderByMeasureDetails
    {
        /// <summary>
        /// GetElementGroup reads this field, so GetMeasureInfo expects a Build enumeration for the
        /// same view to have already assigned it.
        /// </summary>
        private ElementIsFrontInViewSmartDimensionsFeature _elementIsFrontInViewSmartDimensionsFeature;
        private readonly IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> _elementGroupRepository;

        public NearestElementMeasureInfoBuilderByMeasureDetails(IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> elementGroupRepository)
        {
            _elementGroupRepository = elementGroupRepository;
        }

        /// <summary>
        /// This is an iterator, so the factories and the feature are created only when the result
        /// is enumerated, once for each enumeration.
        /// </summary>
        public IEnumerable<MeasureInfo> Build(MeasureNearDetailsDetails measureDetails,
            View view,
            MeasureRule rule,
            IEnumerable<DisplayModel> groupingModels,
            Plane levelPlane,
            XYZ rightDirection,
            XYZ upDirection,
            XYZ xDirectionByView,
            XYZ yDirectionByView,
            Line xByView,
            Line yByView)
        {
            _elementIsFrontInViewSmartDimensionsFeature =
                new ElementIsFrontInViewSmartDimensionsFeature(view);

            MeasurementJoinStrategyFactory joinStrategyBuilder = 
                new MeasurementJoinStrategyFactory();
            bool clearEnd = measureDetails.ViewType == ElementViewType.Section;

            // The horizontal factories, this one and nearestElementFactory below, get the view's y
            // direction first, then x, plus the x line; the vertical pair gets x first, then y,
            // plus the y line.
            var factory = new ByDirectionMeasurementStrategyFactory(view,
                rightDirection,
                upDirection,
                yDirectionByView,
                xDirectionByView,
                xByView,
                clearEnd);

            var verticalFactory = new ByDirectionMeasurementStrategyFactory(view,
                rightDirection,
                upDirection,
                xDirectionByView,
                yDirectionByView,
                yByView,
                clearEnd);

            var lengthFactory = new SizeMeasurementStrategyFactory(rule,
                rightDirection,
                upDirection);

            var nearestElementFactory = new NearestElementMeasurementStrategyFactory(view,
                rightDirection,
                upDirection,
                yDirectionByView,
                xDirectionByView,
                xByView,
                clearEnd);

            var nearestElementVerticalFactory = new NearestElementMeasurementStrategyFactory(view,
                rightDirection,
                upDirection,
                xDirectionByView,
                yDirectionByView,
                yByView,
                clearEnd);

            // Each axis pairs its direction factory with the nearest-element factory built from
            // the same arguments.
            if (measureDetails.HorizontalDetails.Measure)
                yield return GetMeasureInfo(measureDetails.HorizontalDetails,
                    groupingModels, joinStrategyBuilder, factory,
                    levelPlane, false, measureDetails.ViewType, view, nearestElementFactory);
            if (measureDetails.VerticalDetails.Measure)
                yield return GetMeasureInfo(measureDetails.VerticalDetails,
                    groupingModels, joinStrategyBuilder, verticalFactory,
                    levelPlane, true, measureDetails.ViewType, view, nearestElementVerticalFactory);
        }

        public MeasureInfo GetMeasureInfo(
            NearestElementMeasurementDetails details,
            IEnumerable<DisplayModel> groupingModels,
            MeasurementJoinStrategyFactory joinStrategyBuilder,
            IFactory<IMeasurementStrategy, MeasurementDetails, ElementViewType> factory,
            Plane levelPlane,
            bool isVertical,
            ElementViewType elementPositionInView,
            View view,
            NearestElementMeasurementStrategyFactory nearestElementFactory)
        {
            // Every nearest-element item uses an empty join strategy rather than one derived from
            // the details or the level plane.
            IMeasurementJoinStrategy joinStrategy = new EmptyMeasurementJoinStrategy();

            // The MeasureInfo carries the nearest-element factory as a property set after
            // construction, next to the direction strategy created for this view type and
            // measurements side.
            return new MeasureInfo(details,
                factory.Create(elementPositionInView, details.MeasurementsSide),
                joinStrategy,
                GetElementGroupingStrategy(groupingModels, _elementGroupRepository),
                elementPositionInView, view, isVertical)
            {
                NearestElementMeasurementStrategyFactory = nearestElementFactory
            };
        }
        private IEqualityComparer<Element> GetElementGroupingStrategy(IEnumerable<DisplayModel> models, IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> repository)
        {
            // Skips models with Id "0" and drops unresolved ones; an empty result becomes a single
            // ElementEmptyEqualityComparer, so the AND composite always has at least one member.
            var equalityComparers = models.Where(m => m.Id != "0")
                .Select(m => GetElementGroup(repository, m.Id, m.Name))
                .Where(v => v != null).ToList();
            if (equalityComparers.Count == 0)
                equalityComparers.Add(new ElementEmptyEqualityComparer());


            return new AndCompositeEqualityComparer<Element>(equalityComparers);
        }

        private IEqualityComparer<Element> GetElementGroup(IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> repository, string id, string name)
        {
            // The id lookup wins; the name scan, case-insensitive under the invariant culture,
            // runs only when the id lookup's Value is null. No match at all gives a null comparer,
            // which the caller filters out.
            var result = ((IGetRepositoryWithId<DisplayModel<ElementComparerModel>>)repository).Get(id).Value ?? repository.Get().FirstOrDefault(v => ((DisplayModel)v).Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));

            // This runs for found and missing models alike, using the current view's feature.
            _elementIsFrontInViewSmartDimensionsFeature.InitIfNeeded(result);

            return result?.Value.ElementComparer;
        }
    }
}
