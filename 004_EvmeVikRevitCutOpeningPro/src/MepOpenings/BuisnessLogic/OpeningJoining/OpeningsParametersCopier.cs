/*
 * Fills the parameters of a newly joined opening from the sub-openings it replaces. Copy takes the
 * largest cut offset, depth, depth offset, and additional top and bottom cut offsets across the
 * sub-pairs. It writes each one to the joined element's parameter and, except depth, to the pair
 * itself. It then takes the category and the common export parameters, merges marking values and
 * MEP system data, and finally runs the pair's own assignment steps against the document.
 */
using EvmeVik.Common.ValueCopier;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Comparers;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining
{
    public class  OpeningsParametersCopier : IValueCopier<List<ElementPair>, ElementPair>
    {
        private CoBimCoreManager _docH;

        public OpeningsParametersCopier(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public bool Copy(List<ElementPair> pairs, ElementPair pair)
        {
            var cutOffsetParameter = EvmeVik.ElementUtils.ParameterUtilsAc.GetMultiLanguageParameter(pair.oElement, EvmeVik.Revit.CutOpeningPro.GlobalParametersOpenings.ParameterName_CutOffset);

            // Each value is the maximum over the sub-pairs; for example, cut offsets 10, 25 and 15
            // give 25.
            var maxCutOffset = pairs.Max(x => x.CutOffset);
            EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(cutOffsetParameter, maxCutOffset);
            pair.CutOffset = maxCutOffset;

            var depthParameter = EvmeVik.ElementUtils.ParameterUtilsAc.GetMultiLanguageParameter(pair.oElement, EvmeVik.Revit.CutOpeningPro.GlobalParametersOpenings.ParameterName_Depth);

            var maxDepth = pairs.Max(x => x.Depth);
            EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(depthParameter, maxDepth);

            var depthOffsetParameter = EvmeVik.ElementUtils.ParameterUtilsAc.GetMultiLanguageParameter(pair.oElement, EvmeVik.Revit.CutOpeningPro.GlobalParametersOpenings.ParameterName_DepthOffset);

            var maxDepthOffset = pairs.Max(x => x.DepthOffset);
            EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(depthOffsetParameter, maxDepthOffset);
            pair.DepthOffset = maxDepthOffset;

            var parameterTopOffset = EvmeVik.ElementUtils.ParameterUtilsAc.GetMultiLanguageParameter(pair.oElement, EvmeVik.Revit.CutOpeningPro.GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);

            var maxTopOffset = pairs.Max(x => x.AdditionalTopCutOffset);
            EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(parameterTopOffset, maxTopOffset);
            pair.AdditionalTopCutOffset = maxTopOffset;

            var parameterBottomOffset = EvmeVik.ElementUtils.ParameterUtilsAc.GetMultiLanguageParameter(pair.oElement, EvmeVik.Revit.CutOpeningPro.GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);

            var maxBottomOffset = pairs.Max(x => x.AdditionalBottomCutOffset);
            EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(parameterBottomOffset, maxBottomOffset);
            pair.AdditionalBottomCutOffset = maxBottomOffset;

            // The category name and the processing config name come from the first sub-pair, so
            // the list must be non-empty.
            pair.CuttingElement.CutCategoryName = pairs[0].CuttingElement.CutCategoryName;
            pair.CuttingElement.ExportParameters = ElementPairUtils.GetCommonExportParameters(pairs);

            var markingValues = new List<string>();

            // Collects each distinct marking value once. With marks A, A and C, the joined mark
            // has two entries separated by a comma and a space.
            foreach (var subP in pairs)
            {
                if (markingValues.All(x => x != subP.MarkingValue))
                {
                    markingValues.Add(subP.MarkingValue);
                }
            }

            if (!markingValues.IsNullOrEmptyIList())
            {
                markingValues.Sort(new AlphanumComparatorFast<string>(false));
                pair.MarkingValue = string.Join(", ", markingValues);
            }

            pair.ProcessedByConfigName = pairs[0].ProcessedByConfigName;
            ElementPairUtils.CollectMepSystemsData(pairs, pair);
            ElementPairUtils.DefineElevetionCalculationSystemAndTypeBySubPairs(pair, pairs);
            // The export parameters gathered above are written to the element before the per-pair
            // assignment steps run.
            CutDocumentManager.WriteParamsToElement(pair.oElement, pair.CuttingElement.ExportParameters);

            // These steps run in order. The regeneration after shape and marking lets the schedule
            // level and the elevation be computed from the updated model. An exception stops the
            // remaining steps without being reported.
            try
            {
                pair.AssignShapeValue(_docH.DocH.UiApp);
                pair.AssignMarkingValue(_docH.DocH.UiApp);

                _docH.DocH.RegenerateDocument();

                pair.SetScheduleLevelForOpening(_docH.DocH.UiApp);

                string reason = string.Empty;
                pair.CalculateElevation(_docH.DocH.UiApp, out reason, false);

                pair.AssignDateCreated(_docH.DocH.UiApp);
                pair.AssignUserName(_docH.DocH.UiApp);

                pair.AssignShapeValue(_docH.DocH.UiApp);
                pair.AssignHostSharedParameter();
                pair.AssignConfigName(_docH.DocH.UiApp);
                pair.AssignMepSystemDataParameters();
                pair.CopyHostParameters();
            }
            catch
            {
            }
            // The result is true whether or not the assignment steps succeeded.
            return true;
        }
    }
}
