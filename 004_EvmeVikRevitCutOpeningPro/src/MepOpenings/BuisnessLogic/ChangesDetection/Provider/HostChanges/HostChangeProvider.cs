/*
 * Detects whether the structural host recorded for an opening pair still matches the element that
 * actually hosts the opening. It returns ChangeHost, NotFoundStructuralHost, or an empty list. A
 * host in the opening's own document is compared through ElementInfoCS.GetHostData. A host in a
 * linked document is resolved through the opening's host face reference via the hub. In any other
 * case, only a missing host element is reported. The recorded host is identified by its GUID,
 * compared with UniqueId, and exceptions give an empty list.
 */
using System.Collections.Generic;
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.HostChanges
{
    /// <summary>
    /// Host checker 
    /// </summary>
    public class HostChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        /// <summary>
        ///     Document hub
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="docH"></param>
        public HostChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        /// <summary>
        /// Proivide result of finding openings element changed
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            // Holds at most one entry, because each path adds a single value.
            var changesList = new List<ElementChangeType>();
            try
            {
                ElementInfoCS ei = null;
                //the opening setted in model doc
                if (item.oElement != null && item.HostElement.DocInfo != null
                    && item.HostElement.DocInfo.LinkDocInst == null)
                {
                    ei = ElementInfoCS.GetHostData(item.oElement);
                    if (ei?.HostElement != null)
                    {
                        // A null recorded GUID also differs from the found UniqueId, so it is
                        // reported as ChangeHost.
                        if (item.HostElement?.GUID != ei.HostElement.UniqueId)
                        {
                            changesList.Add(ElementChangeType.ChangeHost);
                        }
                    }
                    else if (item?.HostElement?.oElement == null)
                    {
                        // Reported only when neither GetHostData nor the pair has a host element;
                        // if the pair holds a host that GetHostData cannot find, nothing is
                        // reported.
                        changesList.Add(ElementChangeType.NotFoundStructuralHost);
                    }
                }
                //the opening setted in linked doc 
                else if (item.oElement != null && item.HostElement.DocInfo != null
                                               && item.HostElement.DocInfo.LinkDocInst != null)
                {
                    ei = ElementInfoCS.GetHostData(item.oElement);
                    if (ei?.HostElement != null)
                    {
                        //if the element has host reference host (such as strukturalnye wall, or strukturalnye floor)
                        if (item.oElement is FamilyInstance opening)
                        {
                            // A host face with a valid LinkedElementId points into a linked
                            // document, so the host is looked up there instead of taken from
                            // GetHostData.
                            if (opening.HostFace != null &&
                                opening.HostFace.LinkedElementId != ElementId.InvalidElementId)
                            {
                                var oS = _docH.DocH.GetElementByLinkedReference(opening.HostFace);
                                if (oS == null)
                                {
                                    // As a fallback, all linked elements for the reference are
                                    // fetched, and the one whose E.UniqueId equals the recorded
                                    // GUID is kept.
                                    var allS =
                                        _docH.DocH.GetAllLinkedElementsByReferenceLinkedElementId(opening.HostFace);
                                    if (!CollectionUtils.IsNullOrEmptyIList(allS))
                                    {
                                        oS = allS.Find(h => h.E.UniqueId == item.HostElement?.GUID);
                                    }
                                }

                                if (oS != null)
                                {
                                    // This can differ only after the direct lookup succeeded,
                                    // because an element from the fallback search already matches
                                    // the recorded GUID.
                                    if (item.HostElement?.GUID != oS.E.UniqueId)
                                    {
                                        changesList.Add(ElementChangeType.ChangeHost);
                                        // Returning here skips the not-found check below.
                                        return changesList;
                                    }
                                }

                                if (oS == null)
                                {
                                    changesList.Add(ElementChangeType.NotFoundStructuralHost);
                                }
                            }
                            else
                            {
                                // Without a linked host face, GetHostData's host is compared with
                                // the recorded GUID; an opening that is not a FamilyInstance gets
                                // no result in this branch.
                                if (item.HostElement?.GUID != ei.HostElement.UniqueId)
                                {
                                    changesList.Add(ElementChangeType.ChangeHost);
                                }
                            }
                        }
                    }
                    else if (item?.HostElement?.oElement == null)
                    {
                        changesList.Add(ElementChangeType.NotFoundStructuralHost);
                    }
                }
                else if (item?.HostElement?.oElement == null)
                {
                    // Reached when oElement or DocInfo is null.
                    changesList.Add(ElementChangeType.NotFoundStructuralHost);
                }
            }
            catch
            {
                // ignored
            }

            return changesList;
        }
    }
}
