#region Namespaces

using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using Autodesk.Revit.DB;
using EvmeVik.Revit.Extentions.XYZExtentions;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models
{
    /// <summary>
    /// Данные для размещения проёма
    /// </summary>
    public class OpeningInsertionData
    : IOpeningInsertionData
    {
        /// <summary>
        /// Данные хоста
        /// </summary>
        [CanBeNull]
        public IHostDatumInfo HostDatum { get; set; }
        
        /// <summary>
        /// Необходимо ли выполнить пересечение
        /// </summary>
        public bool FullIntersection { get; set; } = true;
        
        /// <summary>
        /// Категория статуса по вычислению данных для размещения проёма во вкладке документа
        /// </summary>
        public ExcludeCategory InsertionStatusCategory { get; set; }

        /// <summary>
        /// Статус вычисления данных для размещения проёма во вкладке документа. Содержит причину несостоявшегося или состоявшегося врезания.
        /// </summary>
        public ExcludeReason InsertionStatus { get; set; }
        /// <summary>
        /// Базовая грань для размещения проёма
        /// </summary>
        [CanBeNull]
        public Face InsertionFace { get; set; }
        /// <summary>
        /// Грань для размещения проёма, противоположная базовой грани
        /// </summary>
        [CanBeNull]
        public Face InsertionOppositeFace { get; set; }
        /// <summary>
        /// Ссылка для размещения проёма
        /// </summary>
        [CanBeNull]
        public Reference InsertionReference { get; set; }
        /// <summary>
        /// Точка пересечения найденных объектов
        /// </summary>
        [CanBeNull]
        public XYZ IntersectionPoint { get; set; }
        /// <summary>
        /// Противоположная точка на базовой грани для размещения проёма
        /// </summary>
        [CanBeNull]
        public XYZ IntersectionOppositePoint { get; set; }
        /// <summary>
        /// Направление вдоль хоста
        /// </summary>
        [CanBeNull]
        public XYZ WVonHost { get; set; }
        /// <summary>
        /// Высотное направление
        /// </summary>
        [CanBeNull]
        public XYZ HVonHost { get; set; }
        /// <summary>
        /// Нормаль грани для размещения проёма
        /// </summary>
        [CanBeNull]
        public XYZ InsertionPointNormal { get; set; }
        /// <summary>
        /// Точка для размещения проёма
        /// </summary>
        [CanBeNull]
        public XYZ InsertionPoint { get; set; }
        /// <summary>
        /// Ближайшая точка для размещения проёма, выступающая проекцией на грани объекта под размещение от проекции подбираемой линии
        /// </summary>
        [CanBeNull]
        public XYZ InsertionPointNearest { get; set; }
        /// <summary>
        /// Дополнительные данные
        /// </summary>
        [NotNull]
        public Dictionary<string, object> AdditionalData { get; set; } = new Dictionary<string, object>();

        /// <inheritdoc />
        public bool IsValid()
        {
            // Validity checks only the exclusion reason, the reference and the intersection point;
            // the face, the insertion point and InsertionStatusCategory are not checked.
            return InsertionStatus == ExcludeReason.NotExcluded &&
                   InsertionReference != null &&
                   IntersectionPoint != null;
        }
    }
}
