#region Namespaces

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers
{
    /// <summary>
    /// Провайдер по созданию и размещению проёма на основе провайдера пустых данных по размещению проёма
    /// </summary>
    public class EmptyOpeningCreationProvider : IOpeningCreationProvider
    {
        /// <inheritdoc />
        public OpeningCreationResult Provide(OpeningCreationData item)
        {
            // The end of the creation chain: a pair that no branch accepts gets no opening and a
            // null result.
            return null;
        }
    }
}
