/*
 * Gathers the non-type, categorized elements in a provided view and can add elements of linked
 * models. Host elements come from a view-scoped collector. When the app-domain setting marks a
 * truss tool run, they are narrowed to unsplit elements with volume. Each element is paired with
 * the view's document. Linked elements come from LinkedElementsInViewCollector, which exports the
 * document's active view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.BimCore.Structures;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.PartUtilities;
using EvmeVik.ElementExtentions;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using Autodesk.Revit.UI;
using EvmeVik.CollectionExtensions;

namespace EvmeVik.Revit.FramingDimensioning.Common.Selectors
{
    public class ElementsSelectorFromView : IValueProvider<bool, IEnumerable<ElementOrLinkedElement>>
    {
        public static bool IsTrussTool;
        private IProvider<View> _viewProvider;
         
        public ElementsSelectorFromView(IProvider<View> viewProvider) => _viewProvider = viewProvider;


        private IEnumerable<ElementOrLinkedElement> Get()
        {
            // The view provider is queried on every call, so the view may differ between calls.
            var _view = _viewProvider.Provide();

          // Scoping the collector to the view id keeps only elements in that view; elements
          // without a category are dropped.
          var elems= new FilteredElementCollector(_view.Document, _view.Id)
                .WhereElementIsNotElementType()
                .Where(e => e.Category is not null);
           
            // The setting is compared as text and must be exactly "true" for the extra filter to
            // apply.
            if (ConfigAppDomain.GetValue("IsTrussTool", "false") == "true")
            {
               elems= elems.Where(x => x.IsNonZeroVolume() && !x.IsElementPartAndIsPartSplitted());
            }
            return elems.Select(x => new ElementOrLinkedElement(x, _view.Document));
        }        
        private IEnumerable<ElementOrLinkedElement> Provide() => Get();

        public IEnumerable<ElementOrLinkedElement> Provide(bool includeFromLinkedModels)
        {
            var elements = Provide();
            if (includeFromLinkedModels)
            {
                // Any failure while adding linked elements is swallowed, leaving only host
                // elements. The host query is deferred, so its errors surface later, when the
                // caller enumerates outside this try.
                try
                {
                    var _view = _viewProvider.Provide();
                    var linkedInstances = _view.Document.GetLinkedDocumentsInstances().WhereNotNullCastExt<RevitLinkInstance>();
                    foreach (var linkInstance in linkedInstances)
                    {
                        // The collector exports the whole view, not one link, so the set is
                        // appended once for the first loaded link.
                        if (linkInstance.GetLinkDocument() is not null)
                        {
                            // The collector reads the document's active view rather than _view, so
                            // linked results reflect whichever view is active.
                            var linkedElements = new LinkedElementsInViewCollector(new UIDocument(_view.Document)).GetVisibleElements();
                            elements = elements.Concat(linkedElements);
                            break;
                        }
                    }
                }
                catch
                {

                }
            }
            return elements;
        }
    }
}
