/*
 * Last link of the insertion-data chain: a pair that no host-kind test accepts ends here with no
 * insertion data.
 */
#region Namespaces

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers
{
    /// <summary>
    /// Провайдер по получению пустого результата размещения
    /// </summary>
    public class EmptyInsertionDataProvider
        : IInsertionDataProvider
    {
        /// <inheritdoc />
        public IOpeningInsertionData Provide(ElementPair item)
        {
            // The pair is ignored, and null is returned even for a null pair.
            return null;
        }
    }
}
