/*
 * Turns a rule's measure details into MeasureInfo objects, produced lazily, one for each enabled
 * direction in the order horizontal, vertical, length. Build sets up a front-in-view feature for
 * the view and one measurement strategy factory per direction. Each yielded item combines a
 * measurement strategy, a join strategy and an element grouping comparer. Grouping comparers come
 * from a repository of comparer models, looked up by id and then by name. GetElementGroup reads
 * the feature field that Build assigns, so the private helpers only work inside a Build
 * enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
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
    public class MeasureInfoBuilderByMeasureDetails
    {
        /// <summary>
        /// Build assigns this when its enumeration starts, and GetElementGroup reads it, so each
        /// lookup initialises the feature for the current build's view.
        /// </summary>
        private ElementIsFrontInViewSmartDimensionsFeature _elementIsFrontInViewSmartDimensionsFeature;

        private readonly IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> _elementGroupRepository;

        public MeasureInfoBuilderByMeasureDetails(IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> elementGroupRepository)
        {
            _elementGroupRepository = elementGroupRepository;
        }

        /// <summary>
        /// Because this is an iterator, nothing below runs until the caller enumerates the result,
        /// and each enumeration creates fresh factories and a fresh feature; the sequence is empty
        /// when no detail has Measure set.
        /// </summary>
        public IEnumerable<MeasureInfo> Build(
            MeasureDetails measureDetails,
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

            MeasurementJoinStrategyFactory joinStrategyBuilder = new MeasurementJoinStrategyFactory();
            // Only section tabs set clearEnd; every other view type passes false to both direction
            // factories.
            bool clearEnd =
                measureDetails.ViewType == ElementViewType.Section;

            // The horizontal factory gets the view's y direction before its x direction plus the x
            // line, while the vertical factory below gets the pair swapped plus the y line.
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

            if (measureDetails.HorizontalDetails.Measure)
                yield return GetMeasureInfo(measureDetails.HorizontalDetails,
                    groupingModels, joinStrategyBuilder, factory,
                    levelPlane, false, measureDetails.ViewType, view);
            if (measureDetails.VerticalDetails.Measure)
                yield return GetMeasureInfo(measureDetails.VerticalDetails,
                    groupingModels, joinStrategyBuilder, verticalFactory,
                    levelPlane, true, measureDetails.ViewType, view);
            // For length the vertical flag is derived from geometry: if the right direction is
            // parallel to the level plane's YVec, the length dimension is treated as vertical,
            // otherwise as horizontal.
            if (measureDetails.LengthDetails.Measure)
                yield return GetMeasureInfo(measureDetails.LengthDetails,
                    groupingModels, joinStrategyBuilder, lengthFactory,
                    levelPlane,
                    rightDirection.IsParallel(levelPlane.YVec),
                    measureDetails.ViewType, view);
        }

        private MeasureInfo GetMeasureInfo(
            MeasurementDetails details,
            IEnumerable<DisplayModel> groupingModels,
            MeasurementJoinStrategyFactory joinStrategyBuilder,
            IFactory<IMeasurementStrategy, MeasurementDetails, ElementViewType> factory,
            Plane levelPlane,
            bool isVertical,
            ElementViewType elementPositionInView, View view)
        {
            // The join strategy and grouping comparer are rebuilt for every yielded item, so the
            // repository lookups repeat once per enabled direction.
            var joinStrategy =
                joinStrategyBuilder.StandardJoinByDetails(details, levelPlane, isVertical);

            return new MeasureInfo(details,
                factory.Create(elementPositionInView, details.MeasurementsSide),
                joinStrategy,
                GetElementGroupingStrategy(groupingModels, _elementGroupRepository),
                elementPositionInView, view, isVertical);
        }

        private IEqualityComparer<Element> GetElementGroupingStrategy(IEnumerable<DisplayModel> models, IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> repository)
        {
            // Models with Id "0" are skipped and models that resolve to no comparer are dropped;
            // if nothing is left, a single ElementEmptyEqualityComparer is added so the AND
            // composite never gets an empty list.
            var equalityComparers = models.Where(m => m.Id != "0")
                .Select(m => GetElementGroup(repository, m.Id, m.Name))
                .Where(v => v != null).ToList();
            if (equalityComparers.Count == 0)
                equalityComparers.Add(new ElementEmptyEqualityComparer());


            return new AndCompositeEqualityComparer<Element>(equalityComparers);
        }

        private IEqualityComparer<Element> GetElementGroup(IGetRepositoryWithCategoryAndId<DisplayModel<ElementComparerModel>> repository, string id, string name)
        {
            // The id lookup comes first; only when its Value is null is every model scanned for a
            // case-insensitive name match, so id missing but name "Beams" still finds "beams". If
            // both fail, result is null.
            var result = ((IGetRepositoryWithId<DisplayModel<ElementComparerModel>>)repository).Get(id).Value ?? repository.Get().FirstOrDefault(v => ((DisplayModel)v).Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));

            // This call runs with the found model, or with null when nothing matched.
            _elementIsFrontInViewSmartDimensionsFeature.InitIfNeeded(result);

            return result?.Value.ElementComparer;
        }
    }
}
