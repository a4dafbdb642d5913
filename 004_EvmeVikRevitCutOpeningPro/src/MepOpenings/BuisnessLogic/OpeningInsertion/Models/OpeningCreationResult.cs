#region Namespaces

using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using Autodesk.Revit.DB;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models
{
    /// <summary>
    /// Результат создания проёма
    /// </summary>
    public class OpeningCreationResult
    {
        /// <summary>
        /// Экземпляр проёма
        /// </summary>
        [CanBeNull]
        public Element Instance {get;set;}
        
        /// <summary>
        /// Габаритная форма для размещения
        /// </summary>
        [CanBeNull]
        public DimensionsAndShape DimAndShape {get;set;}
        
        /// <summary>
        /// Тип исключения
        /// </summary>
        public ExcludeCategory CreationResultExcludeCategory {get;set;}
        
        /// <summary>
        /// Причина исключения
        /// </summary>
        public ExcludeReason CreationResultExcludeReason {get;set;}
        
        /// <summary>
        /// Деалет проверку результата размещения на валидность
        /// </summary>
        /// <returns>False если размещение не удалось и результат содержит ошибко нужно обработать в наследующей функции</returns>
        internal bool IsValid()
        {
            // A result counts as valid only when an instance exists and both exclusion fields are
            // still NotExcluded; the creation providers never set these fields, so they keep their
            // default values.
            return Instance != null 
                   && CreationResultExcludeCategory == ExcludeCategory.None 
                   && CreationResultExcludeReason == ExcludeReason.NotExcluded;
        }
    }
}
