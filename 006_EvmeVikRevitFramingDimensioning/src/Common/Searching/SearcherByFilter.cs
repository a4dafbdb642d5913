/*
 * Searcher over elements with face measures that keeps the items whose underlying Revit element
 * instance the persisted types filter allows. The Where is deferred, so the filter is consulted
 * only during enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching
{
    public class SearcherByFilter:ISearcher<ElementWithFaceMeasure>
    {
        private TypesFilterInstance _filter;
        
        public SearcherByFilter(TypesFilterInstance filter)
        {
            _filter = filter;
        }

        public IEnumerable<ElementWithFaceMeasure> Search(IEnumerable<ElementWithFaceMeasure> items)
        {
            return items.Where(x => _filter.AllowElement(x.Element.Instance));
        }
    }
}
