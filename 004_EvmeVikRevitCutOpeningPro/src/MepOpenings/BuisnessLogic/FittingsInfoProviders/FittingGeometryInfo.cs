using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.Extentions.InsertElements;
using MepCurveWHVectors = EvmeVik.Revit.Extentions.InsertElements.InsertElements.MepCurveWHVectors;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.FittingsInfoProviders
{
    /// <summary>
    /// Информация по коробу сегмента, проходящего через фитинг
    /// </summary>
    public class FittingGeometryInfo
    {
        /// <summary>
        /// Ссылка на элемент фитинг связанный или слинкованный
        /// </summary>
        public ElementAndDocInstance Fitting { get; set; }
        /// <summary>
        /// Точка создания фитинга
        /// </summary>
        public XYZ LP { get; set; }

        /// <summary>
        /// Солиды фитинга
        /// </summary>
        public List<Solid> Solids { get; set; }
        /// <summary>
        /// Грани фитинга
        /// </summary>
        public List<Face> Faces { get; set; }

        /// <summary>
        /// The dummy segment in fitting coordinates, measured from the whole solid.
        /// </summary>
        public Curve DummyLocationCurve { get; set; }
        /// <summary>
        /// The dummy segment after clipping to the host faces. It stays null unless
        /// CalculateActualDimensions succeeds.
        /// </summary>
        public Curve AdjustedDummyLocationCurve { get; set; }
        /// <summary>
        /// Коннекторы фитинга
        /// </summary>
        public List<Connector> Connectors { get; set; }
        /// <summary>
        /// Габаритные размеры фитинга согласно солиду
        /// </summary>
        public DimensionsInfo SolidDimensions { get; set; }
        
        /// <summary>
        /// Векторы габаритов фитинга
        /// </summary>
        public MepCurveWHVectors WhVectors { get; set; }

        /// <summary>
        /// Centre of the width/height bounding rectangle, which can differ from LP. It is
        /// overwritten after clipping.
        /// </summary>
        public XYZ GeometryCenterPoint { get; set; }

        /// <summary>
        /// Dimensions after clipping to the host faces. It stays null until
        /// CalculateActualDimensions succeeds.
        /// </summary>
        public DimensionsInfo AdjustedDimensions { get; set; }
        /// <summary>
        /// Все точки фитинга
        /// </summary>
        public List<XYZ> Points { get; set; } 
    }
}
