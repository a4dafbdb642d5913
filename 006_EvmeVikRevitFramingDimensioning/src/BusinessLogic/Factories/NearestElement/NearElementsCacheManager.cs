using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    /// <summary>
    /// Finds the elements of the categories searched for that stand beside a measured element in
    /// the directions measured in, no further across than the searching distance; the elements of
    /// each set of categories are read from the document once.
    /// </summary>
    public class NearElementsCacheManager
    {
        private readonly Document _document;
        private readonly Func<Element, ICollection<FaceAndTransfom>> _facesProvider;
        private readonly Dictionary<string, List<Element>> _byCategories = new Dictionary<string, List<Element>>();

        public NearElementsCacheManager(Document document, Func<Element, ICollection<FaceAndTransfom>> facesProvider)
        {
            _document = document;
            _facesProvider = facesProvider;
        }

        public List<ElementWithFaceMeasure> GetByCategories(ElementWithFaceMeasure element, NearestElementMeasurementDetails settings,
            OutlineBoxSearchDirectionsTransforms transforms)
        {
            BoundingBoxXYZ box = element.Element.Instance.get_BoundingBox(null);
            return Elements(settings.SearchForNearCategories)
                .Where(e => e.Id != element.Element.Instance.Id && IsBeside(box, e.get_BoundingBox(null), settings.SearchingDistance, transforms))
                .Select(e => new ElementWithFaceMeasure(new ElementOrLinkedElement(e, _document), _facesProvider, transforms.RightDirection, transforms.UpDirection, true))
                .ToList();
        }

        private List<Element> Elements(List<BuiltInCategory> categories)
        {
            string key = string.Join(",", categories.OrderBy(c => c));
            if (!_byCategories.TryGetValue(key, out List<Element> elements))
                _byCategories[key] = elements = categories.Count == 0 ? new List<Element>()
                    : new FilteredElementCollector(_document).WherePasses(new ElementMulticategoryFilter(categories)).WhereElementIsNotElementType().ToList();
            return elements;
        }

        /// <summary>
        /// The other box lies past this one in a direction measured in, and overlaps it across,
        /// widened by the searching distance.
        /// </summary>
        private static bool IsBeside(BoundingBoxXYZ box, BoundingBoxXYZ other, double distance, OutlineBoxSearchDirectionsTransforms transforms)
        {
            if (other == null)
                return false;
            (double min, double max) Span(BoundingBoxXYZ b, XYZ d) => (Math.Min(b.Min.DotProduct(d), b.Max.DotProduct(d)), Math.Max(b.Min.DotProduct(d), b.Max.DotProduct(d)));
            var across = Span(box, transforms.SearchDistanceDirection);
            var otherAcross = Span(other, transforms.SearchDistanceDirection);
            if (otherAcross.max < across.min - distance || otherAcross.min > across.max + distance)
                return false;
            return transforms.DirectionsToMeasureIn.Any(d => Span(other, d).min >= Span(box, d).max - 1e-9);
        }
    }
}
