/*
 * Turns the user's selection in the active document into the matching stored pairs. It takes the
 * current selection, or asks for a pick when nothing is selected, and maps each element id to that
 * element's UniqueId. It keeps the pairs whose GUID is among those UniqueIds, and only those pairs
 * are handed to the BIM parser to collect their elements.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.Services.Providers
{
    /// <summary>
    /// The stored pairs whose openings the user selected: the current selection, or, when nothing
    /// is selected, the elements the user picks. The pairs get their elements from the model.
    /// </summary>
    public class OpeningsFromSelectionProvider
    {
        private readonly List<ElementPair> _existingPairs;

        private readonly CoBimCoreManager _bimCore;

        public OpeningsFromSelectionProvider(List<ElementPair> existingPairs, CoBimCoreManager bimCore)
        {
            _existingPairs = existingPairs;
            _bimCore = bimCore;
        }

        public List<ElementPair> Provide()
        {
            UIDocument uiDoc = _bimCore.DocH.UiApp.ActiveUIDocument;
            List<ElementId> ids = uiDoc.Selection.GetElementIds().ToList();
            if (ids.Count == 0)
            {
                try
                {
                    // Cancelling the pick ends quietly with an empty list rather than an
                    // exception.
                    ids = uiDoc.Selection.PickObjects(ObjectType.Element, null, Ac.Mui.Localization.GetString("messageSelectOpenings", "Select openings")).Select(x => x.ElementId).ToList();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return new List<ElementPair>();
                }
            }
            // Ids that no longer resolve to an element are dropped, and the set makes each pair's
            // lookup cheap.
            HashSet<string> uniqueIds = new HashSet<string>(ids.Select(x => uiDoc.Document.GetElement(x)).Where(x => x != null).Select(x => x.UniqueId));
            // A pair matches only when its GUID equals an element's UniqueId; pairs without a GUID
            // never match.
            List<ElementPair> selected = _existingPairs.FindAll(x => x.GUID != null && uniqueIds.Contains(x.GUID));
            if (selected.Count > 0)
            {
                // Skipped when nothing matched, so no parser work is done for an empty result.
                _bimCore.BimParser.CollectElementsForElementPairs(selected, false);
            }
            return selected;
        }
    }
}
