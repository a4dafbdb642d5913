/*
 * Gathers the shared parameters of the current document's elements, optionally only for some
 * categories. It collects every element that is not an element type and has a category, then hands
 * them to ElementsSharedParameterProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers.ParameterProviders
{
    /// <summary>
    /// The shared parameters of the document's elements, per category (read from the first
    /// element of each category).
    /// </summary>
    public class DocumentSharedParameterProvider : ISharedParameterProvider
    {
        private readonly IProvider<Document> _documentProvider;

        public DocumentSharedParameterProvider(IProvider<Document> documentProvider)
        {
            _documentProvider = documentProvider;
        }

        /// <summary>
        /// Allows every category id.
        /// </summary>
        public IEnumerable<ParameterWithCategories> Provide() => Provide(c => true);

        /// <summary>
        /// The document is fetched anew on each call, so the result follows whichever document the
        /// provider gives at that moment.
        /// </summary>
        public IEnumerable<ParameterWithCategories> Provide(Func<int, bool> categoryAllower)
        {
            // Element types and elements without a category are dropped. The LINQ filter is
            // deferred, so the collector is read only when the inner provider enumerates the
            // elements.
            IEnumerable<Element> elements = new FilteredElementCollector(_documentProvider.Provide())
                .WhereElementIsNotElementType().Where(e => e.Category != null);
            return new ElementsSharedParameterProvider(elements).Provide(categoryAllower);
        }
    }
}
