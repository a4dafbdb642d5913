/*
 * Builds the shared insertion data for joining several openings from a list of element pairs. It
 * takes the first pair that has a host element and gathers the current location points of all
 * pairs. It resolves one host face and its normal from the first hosted family instance that
 * yields a face, and picks a level from the average point height. The result bundles these with
 * the host, its document info and the original pairs. It is null when there is no host, no point
 * is found, or any step throws.
 */
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.BimCore.Models.BimObject;
using EvmeVik.Common.CommonInterfaces;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData
{
    public class InitialJoinInfoProvider :
        IInitialJoinInfoProvider,
        IValueProvider<List<ElementPair>, JoinOpeningInsertionData>
    {
        private CoBimCoreManager _docH;
        public InitialJoinInfoProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public JoinOpeningInsertionData Provide(List<ElementPair> elementPairs)
        {
            JoinOpeningInsertionData item = null!;
            try
            {
                // Only the first pair with a non-null host element is used, and every face
                // reference below is resolved against this one host element.
                HostElement hostElement = elementPairs
                    .Where(x => x.HostElement?.oElement != null)
                    .Select(x => x.HostElement).FirstOrDefault();

                if (hostElement != null)
                {
                    List<XYZ> lps = new List<XYZ>();
                    Face face = null!;
                    Reference faceReference = null!;
                    XYZ normal = null!;
                    foreach (ElementPair ePair in elementPairs)
                    {
                        if (ePair != null)
                        {
                            if (ePair.oElement != null)
                            {
                                XYZ lp = ePair.CurrentLP;
                                if (lp != null)
                                {
                                    lps.Add(lp);
                                    // Face, reference and normal come from the first pair that
                                    // yields a face; later pairs only add their location points.
                                    if (face == null)
                                    {
                                        // HostFace is read as if every paired element were a
                                        // face-hosted FamilyInstance; for a host in a linked
                                        // document the reference is converted so it resolves
                                        // inside the link.
                                        faceReference = (ePair.oElement as FamilyInstance).HostFace;
                                        if (hostElement.DocInfo.LinkDocInst != null) { faceReference = faceReference.CreateReferenceInLink(); }
                                        if (faceReference != null)
                                        {
                                            // The face is looked up on the host element, not on
                                            // the paired instance, because the reference points
                                            // into the host's geometry.
                                            Face f = hostElement.oElement.GetGeometryObjectFromReference(faceReference) as Face;
                                            if (normal == null)
                                            {
                                                normal = f.GetNormal();
                                            }
                                            if (f != null)
                                                face = f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without at least one location point no level can be chosen, so the result
                    // stays null.
                    if (!CollectionUtils.IsNullOrEmptyIList(lps))
                    {
                        // The level is picked by the mean Z of all collected points, searched in
                        // the host's document; e.g. points at Z 3.0 and 5.0 give an elevation of
                        // 4.0.
                        Level level = LevelUtils.GetLevelByElevation(lps.Sum(p => p.Z) / lps.Count, false, hostElement.oElement.Document, true);
                        item = new JoinOpeningInsertionData
                        {
                            FaceReference = faceReference,
                            F = face,
                            N = normal,
                            L = level,
                            HostDocInfo = hostElement.DocInfo,
                            Host = new ElementAndDocInstance
                            {
                                E = hostElement.oElement,
                                DocInst = hostElement.DocInfo?.LinkDocInst
                            },
                            Pairs = elementPairs
                        };
                    }
                }
            }
            catch
            {
            }

            // Any exception above is swallowed, so callers must treat null as "no join data"
            // rather than expect an error.
            return item;
        }
    }
}
