/*
 * Gathers the distinct parameters of a document's elements of the given categories. Elements are
 * collected through the filter made from the categories and narrowed by the element filter. Each
 * distinct type among them is then read with the type provider, and each element with the instance
 * provider. A parameter is kept once per key built from its instance or type origin, its name and,
 * if asked, a shared parameter's Guid, so type parameters come first in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementExtentions;

namespace EvmeVik.BimCore.Services.Parameters
{
    /// <summary>
    /// The parameters the document's elements of some categories carry: their types'
    /// parameters and, as the instance provider gives them, their own; each parameter once.
    /// </summary>
    public class ParamInfosByCategoriesProvider : IValueProvider<List<BuiltInCategory>, List<ParameterInfo>>
    {
        private readonly DocumentContainer _docH;
        private readonly IValueProvider<List<BuiltInCategory>, ElementFilter> _collectorFilterProvider;
        private readonly IFilter<Element> _elementsFilter;
        private readonly IElementParametersProvider _instanceParametersProvider;
        private readonly IElementParametersProvider _typeParametersProvider;
        private readonly bool _separateSharedParametersFromInstance;

        /// <param name="collectorFilterProvider">The filter the elements are collected by.</param>
        /// <param name="elementsFilter">Which of the collected elements count.</param>
        /// <param name="typeParametersProvider">The parameters read from each type; null for all of them.</param>
        /// <param name="separateSharedParametersFromInstance">Shared parameters kept apart from other
        /// parameters of the same name.</param>
        public ParamInfosByCategoriesProvider(DocumentContainer docH, IValueProvider<List<BuiltInCategory>, ElementFilter> collectorFilterProvider,
            IFilter<Element> elementsFilter, IElementParametersProvider instanceParametersProvider,
            IElementParametersProvider typeParametersProvider, bool separateSharedParametersFromInstance)
        {
            _docH = docH;
            _collectorFilterProvider = collectorFilterProvider;
            _elementsFilter = elementsFilter;
            // The default yields nothing, so without a provider no instance parameters are
            // gathered.
            _instanceParametersProvider = instanceParametersProvider ?? new EmptyElementParametersProvider();
            // The default reads a type element with GetOrderedParameters, the same way an instance
            // is read.
            _typeParametersProvider = typeParametersProvider ?? new ElementInstanceParametersProvider();
            _separateSharedParametersFromInstance = separateSharedParametersFromInstance;
        }

        public List<ParameterInfo> Provide(List<BuiltInCategory> categories)
        {
            var result = new List<ParameterInfo>();
            Document document = _docH?.Doc;
            // Returns before the document is queried.
            if (document == null || categories == null || categories.Count == 0)
                return result;
            var collector = new FilteredElementCollector(document).WhereElementIsNotElementType();
            // A missing provider, or a null filter from it, lets every non-type element of the
            // document through, whatever its category.
            ElementFilter filter = _collectorFilterProvider?.Provide(categories);
            var elements = (filter == null ? collector : collector.WherePasses(filter))
                .Where(e => _elementsFilter == null || _elementsFilter.Belongs(e))
                .ToList();

            var seen = new HashSet<string>();
            void Add(Parameter parameter, bool instance)
            {
                if (parameter?.Definition == null || string.IsNullOrEmpty(parameter.Definition.Name))
                    return;
                // E.g. an instance Mark gives "I|Mark" and a type Mark gives "T|Mark", so both are
                // kept; with separation on, two shared Width parameters with different Guids get
                // different keys and both are kept.
                string key = (instance ? "I|" : "T|") + parameter.Definition.Name +
                             (_separateSharedParametersFromInstance && parameter.IsShared ? "|" + parameter.GUID : "");
                // The first parameter with a key wins, and later ones with the same key are
                // dropped.
                if (seen.Add(key))
                    result.Add(new ParameterInfo(parameter, false) { Instance = instance });
            }

            // Types that do not resolve are dropped, and elements sharing a type are grouped by
            // Id, so each type is read once.
            foreach (Element type in elements.Select(e => document.GetElement(e.GetTypeId())).Where(t => t != null).GroupBy(t => t.Id).Select(g => g.First()))
                foreach (Parameter parameter in _typeParametersProvider.Provide(type))
                    Add(parameter, false);
            foreach (Element element in elements)
                foreach (Parameter parameter in _instanceParametersProvider.Provide(element))
                    Add(parameter, true);
            return result;
        }
    }
}
