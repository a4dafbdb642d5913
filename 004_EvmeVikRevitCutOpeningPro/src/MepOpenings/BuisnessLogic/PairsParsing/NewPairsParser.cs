/*
 * Sorts element pairs into result lists for opening insertion. Each pair first passes through the
 * shared pair info filler, which fills geometry or marks exclusions; excluded pairs go to
 * NotSupportedElements. The rest are checked against cached insertion data: valid ones become
 * ValidPairs with their full-intersection flag, and invalid ones take the data's exclusion
 * category and reason and go to IntersectionNotFound or NotSupportedIntersection. A progress
 * counter advances per pair while a progress window is shown.
 */
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Models.Pair.BuisnessLogic;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Intersections;
using EvmeVik.Revit.Extentions.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.OpeningData;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using Ac.Mui;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing
{
    public class NewPairsParser : INewPairsParser
    {                
        
        /// <summary>
        /// Source of the pair info filler and the insertion-data cache used for every pair.
        /// </summary>
        private CoBimCoreManager _coCore;

        public NewPairsParser(CoBimCoreManager coCore)
        {            
            _coCore = coCore;
        }
        
        public PairsParsingResult Provide(List< ElementPair> pairs)
        {            
            PairsParsingResult result = new PairsParsingResult();
            // The counter is sized to the pair count only when a progress window is open;
            // otherwise all progress calls are skipped.
            if (ProgressUtilities.IsShown())
            {
                ProgressUtilities.InitCounter(pairs.Count, true);
            }
            int fileCounter1 = 0;
            foreach (ElementPair pair in pairs)
            {
                if (ProgressUtilities.IsShown())
                {
                    fileCounter1++;                                       
                    ProgressUtilities.IncrementProgressCounter(true);
                    ProgressUtilities.SetComment(string.Format(Localization.GetString("messageAnalyzingInterferencePairs", "Analyzing interference check file pairs : {0}/{1}"), fileCounter1.ToString(), pairs.Count.ToString()), true);
                }
                
                // The filler must run first, since it sets the exclusion fields checked next and
                // the geometry the insertion data is computed from.
                ElementPair p = this._coCore.BimParser.PairInfoFiller.Provide(pair);
                // A pair counts as excluded if either field differs from its not-excluded value.
                bool excludeStatus = p.ExcludeCategory != ExcludeCategory.None || p.ExcludeReason != ExcludeReason.NotExcluded;
                if (excludeStatus)
                {
                    result.NotSupportedElements.Add(p);
                    continue;
                }

                // When this returns null the pair is added to no list, so it is absent from every
                // result collection.
                IOpeningInsertionData data = _coCore.BimParser.InsertionDataCachedProvider.Provide(p);
                if (data != null && data.IsValid())
                {
                    p.FullIntersect = data.FullIntersection;
                    result.ValidPairs.Add(p);
                }
                else if(data != null)
                {
                    p.ExcludeCategory = data.InsertionStatusCategory;
                    p.ExcludeReason = data.InsertionStatus;
                    // Only a missing intersection with the location line gets its own list; every
                    // other invalid status is reported as not supported.
                    if (data.InsertionStatus == ExcludeReason.IntersectionNotFoundForLocationLine)
                    {
                        result.IntersectionNotFound.Add(p);
                    }
                    else
                    {
                        result.NotSupportedIntersection.Add(p);
                    }
                }
            }

            // Clears the comment and switches the progress window to marquee mode after the loop.
            if (ProgressUtilities.IsShown())
            {
                ProgressUtilities.SetComment("", false);
                ProgressUtilities.ProgressMargue();
            }
            return result;
        }
    }
}
