/*
 * Filter that looks up a Revit parameter for each item and judges that parameter's AsString text
 * with an inner object filter.
 */
using System;
using EvmeVik.Common.Filtering.Interfaces;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters
{
    public class ParameterValueFilter<T> : IFilter<T>
    {
        private IFilter<object> _filter;
        private Func<T,Parameter> _parameterProvider;

        public string Name { get; set; }
        public string Guid { get; set; }

        public ParameterValueFilter(IFilter<object> filter, Func<T,Parameter> parameterProvider)
        {
            _filter = filter;
            _parameterProvider = parameterProvider;
        }
        
        public bool Belongs(T item)
        {
            // Example: if the inner filter tests case-insensitive text equality with "Beam", an
            // item whose parameter reads "beam" passes.
            return _filter.Belongs(_parameterProvider(item).AsString());
        }

        public void Reset()
        {
        }
    }
}
