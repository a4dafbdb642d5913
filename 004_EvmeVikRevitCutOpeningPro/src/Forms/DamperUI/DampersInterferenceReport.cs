using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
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
        /// as not mapped. Each pair found in the model gets its duct's data and, as the damper's
        /// place, the middle of the duct's crossings with the host's faces.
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
                if (pair.HostElement?.oElement != null && pair.CuttingElement?.oElement != null)
                {
                    docManager.BimParser.PairInfoFiller.Provide(pair);
                    var faces = new List<Face>();
                    var crossings = new List<XYZ>();
                    pair.FindIntersectionPointAndFaces(docManager.DocH.UiApp, ref faces, ref crossings);
                    pair.CalculatedInsertPoint = new XYZPoint(crossings.GetMeanPoint());
                }
            }
            return modelData;
        }
    }
}
