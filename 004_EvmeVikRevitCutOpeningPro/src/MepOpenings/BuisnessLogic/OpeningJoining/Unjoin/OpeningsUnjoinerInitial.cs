/*
 * Unjoins joined openings one at a time through JoineryUtils.UnjoinOpenings, with optional
 * elevation recalculation. Construct forwards the stored document manager and flag to the public
 * static method.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.OpeningUtils;
using EvmeVik.Utilities;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin
{
    public class OpeningsUnjoinerInitial : IFactory<List<ElementPair>, List<ElementPair>>
    {
        private CoBimCoreManager _docH;
        private bool _recalculateElevation;

        public OpeningsUnjoinerInitial(CoBimCoreManager docH, bool recalculateElevation)
        {
            _docH = docH;
            _recalculateElevation = recalculateElevation;
        }

        public List<ElementPair> Construct(List<ElementPair> selectedOpeningPairs)
        {
            return UnjoinOpeningsWithElevationReaclaculation(selectedOpeningPairs, _docH, _recalculateElevation);
        }

        public static List<ElementPair> UnjoinOpeningsWithElevationReaclaculation(List<ElementPair> selectedOpeningPairs, CoBimCoreManager docManager, bool recalculateElevation)
        {
            List<ElementPair> unjoinedPairs = new List<ElementPair>();

            foreach (var openingPair in selectedOpeningPairs)
            {
                // Each joined pair is unjoined in its own call, so its result is checked
                // separately from the others.
                var newPairs = JoineryUtils.UnjoinOpenings(docManager, new List<ElementPair>() { openingPair });

                if (!newPairs.IsNullOrEmpty())
                {
                    // Regenerates before reading the new instances, so elevation is computed
                    // against the updated model.
                    docManager.DocH.RegenerateDocument();
                    if (!newPairs.IsNullOrEmpty())
                    {
                        var insertedParis = new List<ElementPair>();

                        foreach (var item in newPairs)
                        {
                            // Only pairs that received an element are kept, and their elevation is
                            // recalculated when the flag is set.
                            if (item?.oElement != null)
                            {
                                if (recalculateElevation)
                                {
                                    item.CalculateElevation(docManager.DocH.UiApp, false);
                                }

                                insertedParis.Add(item);
                            }
                        }

                        // A joined pair contributes only when at least two of its sub-openings got
                        // an element; with just one, nothing is added. The joined pair itself is
                        // never part of the result.
                        if (!insertedParis.IsNullOrEmpty() && insertedParis.Count > 1)
                        {
                            unjoinedPairs.AddRange(insertedParis);
                        }
                    }
                }
            }
            return unjoinedPairs;
        }
    }
}
