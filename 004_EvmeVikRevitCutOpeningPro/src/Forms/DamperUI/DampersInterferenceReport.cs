using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;

namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    /// <summary>
    /// What the fire dampers report picker reads: the dampers already in the document and the
    /// duct/host pairs of the interference report (XML).
    /// </summary>
    public static class DampersInterferenceReport
    {
        /// <summary>
        /// A read pair whose host type has no damper type mapped for its duct's shape is excluded
        /// as not mapped.
        /// </summary>
        public static ModelDataAnalyzerOld Read(CoBimCoreManager docManager, string filePath, MappingInfo mappingInfo, string modelessDomainName)
        {
            var modelData = new ModelDataAnalyzerOld(docManager);
            modelData.DocManager.DocH.CuttingCategories = GlobalParametersOpenings.PredefinedCategoriesCuttingForDampers;
            modelData.ModelessDomainName = modelessDomainName;
            modelData.ExtractExistingDampersFromDocument();
            modelData.ReadPairs = ElementPairCollection.OpenXmlFile(filePath) ?? new List<ElementPair>();
            modelData.CollectElementsForDamperElementPairs(modelData.ReadPairs);
            foreach (ElementPair pair in modelData.ReadPairs)
            {
                if (pair.HostElement?.oElement == null || pair.CuttingElement == null ||
                    mappingInfo.GetFamilySymbolByConfig(docManager.DocH.CurrentProjectDocument, pair.HostElement.oElement, pair.CuttingElement.ProfileShape) == null)
                {
                    pair.ExcludeReason = ExcludeReason.NoMappingInfo;
                }
            }
            return modelData;
        }
    }
}
