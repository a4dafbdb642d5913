using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    /// <summary>
    /// Sorts the elements a configuration measures in the view: by how they lie in it, then by
    /// the direction of their location lines.
    /// </summary>
    public class SystemMeasurementInfoFactoryByConfiguration
    {
        public readonly IProvider<Document> _docProvider;
        public readonly IProvider<View> _viewProvider;

        public SystemMeasurementInfoFactoryByConfiguration(IProvider<Document> docProvider, IProvider<View> viewProvider)
        {
            _docProvider = docProvider;
            _viewProvider = viewProvider;
        }

        /// <summary>
        /// The elements by how they lie in the view, each kind in groups of parallel location
        /// lines (elements without one form a group of their own).
        /// </summary>
        public Dictionary<ElementViewType, List<List<ElementWithFaceMeasure>>> GroupElementsByLocDir(IEnumerable<ElementWithFaceMeasure> elements)
        {
            View view = _viewProvider.Provide();
            var parallel = new ParallelVectorEqualityComparer();
            return elements.GroupBy(e => ElementMeasurerGeneric.GetViewType(e.Element, view))
                .ToDictionary(g => g.Key, g => g
                    .GroupBy(e => e.Element.Instance.Location is LocationCurve location && location.Curve is Line line
                        ? e.Element.TransformVectorFromLinkedIfNeeded(line.Direction) : XYZ.Zero, new ZeroOrParallel(parallel))
                    .Select(d => d.ToList()).ToList());
        }

        /// <summary>
        /// A nested element's topmost parent and the nested elements measured with it.
        /// </summary>
        public class NestedElementData
        {
            public ElementOrLinkedElement MostParentElement { get; set; }

            public List<ElementOrLinkedElement> NestedElements { get; set; }
        }

        private class ZeroOrParallel : IEqualityComparer<XYZ>
        {
            private readonly IEqualityComparer<XYZ> _parallel;

            public ZeroOrParallel(IEqualityComparer<XYZ> parallel)
            {
                _parallel = parallel;
            }

            public bool Equals(XYZ x, XYZ y) => x.IsZeroLength() || y.IsZeroLength() ? x.IsZeroLength() && y.IsZeroLength() : _parallel.Equals(x, y);

            public int GetHashCode(XYZ vector) => vector.IsZeroLength() ? 0 : _parallel.GetHashCode(vector);
        }
    }
}
