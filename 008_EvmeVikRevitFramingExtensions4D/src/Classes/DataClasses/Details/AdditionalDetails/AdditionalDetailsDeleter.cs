/*
 * Removes face-hosted family instances tied to a picked element inside one "Delete" transaction,
 * then refreshes the active view. If the picked element is itself face-hosted, the code goes to
 * the family instance that hosts it and deletes the face-hosted instances on that host that share
 * the picked element's type. Otherwise it deletes every face-hosted instance hosted on the picked
 * element.
 */
using Autodesk.Revit.DB;

using System.Linq;
using Autodesk.Revit.UI;

using EvmeVik.ElementUtils;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails
{
    public static class AdditionalDetailsDeleter
    {
        public static void DeleteOnVertical(UIDocument uiDoc, FamilyInstance element) {
            var t = new Transaction(uiDoc.Document, "Delete");
            try {
                t.Start();
                if (HostUtils.GetFamilyHostingBehavior(element.Symbol) == FamilyHostingBehavior.Face) {
                    var host = HostUtils.GetHost(element) as FamilyInstance;
                    // A host that is not a family instance comes back null here, and then nothing
                    // is deleted.
                    if (host != null) {
                        var studs = HostUtils.GetHostedElements(host, ElementInfoCS.GetHostElement, false)
                            .FindAll(x => x is FamilyInstance)
                            .Cast<FamilyInstance>()
                            .ToList()
                            .FindAll(x => HostUtils.GetFamilyHostingBehavior(x.Symbol) == FamilyHostingBehavior.Face)
                            .FindAll(x => x.Symbol.Id == element.Symbol.Id)
                            .Cast<Element>()
                            .ToList();
                        DocumentUtils.DeleteElements(studs, uiDoc.Document);
                    }
                } else {
                    var studs = HostUtils.GetHostedElements(element, ElementInfoCS.GetHostElement, false)
                        .FindAll(x => x is FamilyInstance)
                        .Cast<FamilyInstance>()
                        .ToList()
                        .FindAll(x => HostUtils.GetFamilyHostingBehavior(x.Symbol) == FamilyHostingBehavior.Face)
                        .Cast<Element>()
                        .ToList();
                    DocumentUtils.DeleteElements(studs, uiDoc.Document);
                }
                DocumentRefreshUtils.RefreshActiveView(uiDoc);
            } catch {
            } finally {
                // Commit runs in finally even after a swallowed error, so deletions made before
                // the failure are kept; a failing commit is also ignored.
                try { t.Commit(); } catch { }
            }
        }
    }
}
