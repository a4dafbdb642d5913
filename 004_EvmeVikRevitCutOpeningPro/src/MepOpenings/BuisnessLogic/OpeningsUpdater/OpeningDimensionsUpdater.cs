/*
 * Refreshes the stored opening dimensions of a pair once the change provider reports changes for
 * it, returning an Updated result or null. In undo or XML-import mode, a pair with the default
 * opening status first gets insertion dimensions from the revision provider, then
 * SetInsertedDimmensions is called and the result is Updated. In other modes width and height are
 * read from the element by its current shape, from the b and h parameters for rectangles and from
 * D for both on round openings. They are copied into the constant and inserted dimensions only
 * when both are non-zero.
 */
using EvmeVik.ErrorsReporting;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   A change dimensions. </summary>
    public class OpeningDimensionsUpdater : IOpeningUpdateProvider, IValueProvider<ElementPair, IOpeningUpdateResult>
    {
        private CoBimCoreManager _docH;
        private OpeningUpdaterFactoryArgs _args;
        private IChangesProvider _changeProvider;

        /// <summary>   Initializes a new instance of the &lt;see cref="OpeningDimensionsUpdater"/&gt; class. </summary>
        /// <param name="docH">             The document h. </param>
        /// <param name="args">             The arguments. </param>
        /// <param name="changeProvider">   The change provider. </param>
        public OpeningDimensionsUpdater(CoBimCoreManager docH, ConfigurationVM config,
            OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
        {
            _docH = docH;
            _args = args;
            _changeProvider = changeProvider;
        }

        /// <summary>   Provides the given item. </summary>
        /// <param name="item"> The item. </param>
        /// <returns>   An IOpeningUpdateResult. </returns>
        public IOpeningUpdateResult Provide(ElementPair item)
        {
            // Null when no change is reported, or, outside undo and import, when either read value
            // is zero.
            IOpeningUpdateResult result = null;
            if (!_changeProvider.Provide(item).IsNullOrEmptyIList())
            {

                // In undo and XML-import mode the element's parameters are not read; dimensions
                // come from SetInsertedDimmensions and, for default-status pairs, from the
                // revision provider.
                if (_args.Undo ||  _args.Mode == WorkMode.UpdateFromXmlImport)
                {
                    // Only pairs whose OpeningStatus is the enum default get insertion dimensions
                    // from the revision provider; a null provider result is skipped by the
                    // null-conditional call.
                    if (item.OpeningStatus == default(OpeningType))
                    {
                        var data = _docH.BimParser.DimAndShapeForRevisionProvider.Provide(item);
                        data?.DimAndShape.AssignInsertionDimensions(item);
                    }
                    item.SetInsertedDimmensions();
                    result = new OpeningUpdateResult()
                    {
                        Pair = item,
                        UpdateResult = ElementChangeTypeResult.Updated
                    };
                }
                else
                {
                    // Both start at zero, so a shape other than Rectangle or Round leaves them
                    // zero and no update is produced.
                    double w = 0, h = 0;
                    
                    if (item.CurrentElementForm == OpeningShape.Rectangle)
                    {
                        w = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(ParameterUtilsAc.GetParameter(item.oElement, GlobalParametersOpenings.b_ParameterName));
                        h = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(ParameterUtilsAc.GetParameter(item.oElement, GlobalParametersOpenings.h_ParameterName));
                    }
                    else if (item.CurrentElementForm == OpeningShape.Round)
                    {
                        // A round opening has a single D value, used as both height and width.
                        h = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(ParameterUtilsAc.GetParameter(item.oElement, GlobalParametersOpenings.D_ParameterName));
                        w = h;
                    }

                    // Zero is tested within the doubles tolerance; for a rectangle with b 0.4 and
                    // h 0 nothing is stored and the result stays null.
                    if(!w.IsDoublesEqual(0) && !h.IsDoublesEqual(0))
                    {
                        // Height is stored as the diameter constant for rectangles too; only round
                        // openings additionally set DimOD.
                        item.OpeningDiameterConst = h;
                        item.OpeningHeightConst = h;
                        item.OpeningWidthConst = w;
                        item.InsertedDimentions.HeightOrOuterDiameter = h;
                        item.InsertedDimentions.WidthOrInnerDiameter = w;

                        if(item.CurrentElementForm == OpeningShape.Round)
                        {
                            item.InsertedDimentions.DimOD = h;
                        }
                        
                        result = new OpeningUpdateResult()
                        {
                            Pair = item,
                            UpdateResult = ElementChangeTypeResult.Updated
                        };
                    }
                }
            }

            return result;
        }
    }
}
