/*
 * For exported openings, compares the parameter values recorded in the exported-openings XML with
 * the values currently on the opening element, and reports at most one IdentityDataParameterValue.
 * Approval parameters taken from the cutting element are checked first, unless the setting to
 * clear approval parameters is on. Only when they show no difference are the remaining XML
 * parameters checked: those that are neither reserved dimension names nor copied from the cutting
 * element. Any exception leaves the result empty.
 */
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ParametetValuesChanges
{
    public class ParameterValueChangeProvider : IChangesProvider,
                                                IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        CoBimCoreManager _docH;
        /// <summary>
        /// Parameter names treated as dimensions; XML parameters with these names are left out of
        /// the second comparison.
        /// </summary>
        List<string> _reservedDimensionsNames;
        /// <summary>
        /// Built-in parameters that are not compared for a pair whose state is Add.
        /// </summary>
        private readonly List<BuiltInParameter> _reservedBuiltInParamsFoePrimaryXmlCheck;
        private readonly ConfigurationVM _config;

        public ParameterValueChangeProvider(CoBimCoreManager docH, ConfigurationVM config)
        {
            _docH = docH;
            _config = config;
            _reservedDimensionsNames = GlobalParametersOpenings.GetReservedDimensionsNames();
            _reservedBuiltInParamsFoePrimaryXmlCheck = new List<BuiltInParameter>()
            {
                (BuiltInParameter)(-1001203), //Прямоугольный - Ширина
                (BuiltInParameter)(-1001203),
                (BuiltInParameter)(-1002053)  //Круглый - Диаметра
            };
        }

        public List<ElementChangeType> Provide(ElementPair item)
        {
            List<ElementChangeType> changeTypes = new List<ElementChangeType>();
            try
            {
                // Applies only to an exported opening that has an original pair and a non-empty
                // set of XML parameters; any other pair gives an empty list.
                if (item.OpeningStatus == OpeningType.Exported && item.OriginalPair != null && !CollectionUtils.IsNullOrEmptyIList(item.ParameterFromExportedOpeningsXml))
                {
                    if (!_config.MainSettings.ClearApprovalParameters)
                    {
                        // Picks the cutting element's copied parameters whose names appear in the
                        // approval-parameter name list.
                        var approvalParameters = item.CuttingElement.ParametersForCopy.FindAll(
                            pi => ExportedOpeningApproval.ApprovalParameterNames.Any(ap => ap == pi.Name)
                        );
                        if (!CollectionUtils.IsNullOrEmptyIList(approvalParameters) && IsAnyParamInfoValueDifferentFromCurrent(item, approvalParameters))
                        {
                            changeTypes.Add(ElementChangeType.IdentityDataParameterValue);
                        }
                    }
                    
                    // The second check runs only when the approval check found nothing, so the
                    // list never holds two entries.
                    if (CollectionUtils.IsNullOrEmptyIList(changeTypes))
                    {
                        var notDimensionParameters = item.ParameterFromExportedOpeningsXml.FindAll(x =>
                                                            !_reservedDimensionsNames.Any(name => name == x.Name) &&
                                                            !item.CuttingElement.ParametersForCopy.Any(p => p.Name == x.Name));
                        if (!CollectionUtils.IsNullOrEmptyIList(notDimensionParameters) && IsAnyParamInfoValueDifferentFromCurrent(item, notDimensionParameters))
                        {
                            changeTypes.Add(ElementChangeType.IdentityDataParameterValue);
                        }
                    }
                }
            }
            catch (System.Exception)
            { }

            return changeTypes;
        }

        /// <summary>
        /// Returns true at the first parameter whose current string value differs from the recorded
        /// ApiValue. Parameters with no current counterpart on the element, or whose value read
        /// throws, are skipped. An empty list, or no differences, gives false.
        /// </summary>
        private bool IsAnyParamInfoValueDifferentFromCurrent(ElementPair item, List<ParameterInfo> approvalParameters)
        {
            try
            {
                foreach (var pi in approvalParameters)
                {
                    // For a pair in Add state, the reserved built-in parameters are not compared
                    // at all.
                    if (!(item.PairStateType == ElementChangeType.Add &&
                        _reservedBuiltInParamsFoePrimaryXmlCheck.Any(x => x == pi.BuiltinParam)))
                    {
                        var currentParameter = ExportedOpeningApproval.GetParameter(item.oElement, pi, "##");
                        if (currentParameter != null)
                        {
                            try
                            {
                                var currentParamValue = ParameterUtilsAc.GetParameterValueString(currentParameter, true);
                                if (!string.IsNullOrWhiteSpace(pi.ApiValue) && string.IsNullOrWhiteSpace(currentParamValue))
                                {
                                    return true;
                                }
                                // Plain ordinal string comparison, so "100" and "100.0" count as
                                // different values.
                                if (pi.ApiValue != currentParamValue)
                                {
                                    return true;
                                }
                            }
                            catch (System.Exception)
                            { }
                        }
                    }
                }
            }
            catch (System.Exception)
            { }

            return false;
        }
    }
}
