using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
    /// <summary>   An opening type update result. </summary>
    public class OpeningUpdateResult : IOpeningUpdateResult
    {
        /// <summary>   Gets or sets the pair. </summary>
        /// <value> The pair. </value>
        public ElementPair Pair { get; set; }

        /// <summary>   Gets or sets the type of the update result. </summary>
        /// <value> The type of the update result. </value>
        public ElementChangeTypeResult UpdateResult { get; set; }
    }
}
