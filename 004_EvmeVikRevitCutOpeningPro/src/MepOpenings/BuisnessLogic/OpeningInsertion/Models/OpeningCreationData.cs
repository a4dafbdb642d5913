#region Namespaces

using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models
{
    /// <summary>
    /// Данные для создания проёма
    /// </summary>
    public class OpeningCreationData
    {
        /// <summary>
        /// Данные по вычислению размещения проёма
        /// </summary>
        [CanBeNull]
        public IOpeningInsertionData InsertionData { get; set; }
        
        /// <summary>
        /// Пара элементов
        /// </summary>
        [CanBeNull]
        public ElementPair Pair { get; set; }
        
        /// <summary>
        /// Вернуть исходную точку размещения после задания размеров
        /// </summary>
        public bool SetOriginalPointAfterDimensions { get; set; }
    }
}
