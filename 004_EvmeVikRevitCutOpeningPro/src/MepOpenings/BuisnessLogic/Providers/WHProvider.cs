/*
 * Computes width and height basis vectors for a pair's cutting element, and can flip an opening's
 * host vectors towards the user's height direction. Provide first tries a connector-based
 * calculation for MEP curves, then falls back by element kind. CorrectWHVectorsOnHost changes
 * insertion data that is already filled, in place.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    using EvmeVik.Common.Models.XyzModels;
    using EvmeVik.Revit.CutOpeningPro.Enums;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
    using ElementUtils;
    using Geometry;
    using Autodesk.Revit.DB;
    using Common.ValueProviders.Interfaces;
    using Contracts;
    using Extentions.InsertElements.InsertElements;
    using GeometryAnalyzer.Utils;
    using CutOpeningPro.Models.Pair;
    using System.Collections.Generic;
    using MepUtils;

    /// <summary>
    /// Провайдер заполнения объекта информацией о ширине и высоте отверстия <inheritdoc/>
    /// </summary>
    public class WHProvider : IWHProvider
    {
        /// <summary>
        /// Менеджер документов
        /// </summary>
        private CoBimCoreManager _docH;
        /// <summary>
        /// Конструктор класса <see cref="WHProvider"/>
        /// </summary>
        /// <param name="docH">Менеджер связанных документов ревит</param>
        public WHProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }
        /// <inheritdoc/>
        public MepCurveWHVectors Provide(ElementPair pair)
        {
            // Order matters: every MEPCurve, not only cable trays, goes through the connector
            // calculation first, and only a null result from it reaches the fallbacks. Beams must
            // be non-IFC, and IFC elements need IFCElementData; anything else returns null.
            MepCurveWHVectors res = null;
            if (pair.CuttingElement.oElement is not null && pair.CuttingElement.oElement is MEPCurve)
            {
                res = CalculateCableTrayWhVectors(pair);
            }
            if (res is null)
            {
                if (pair.CuttingElement.oElement is not null && pair.CuttingElement.oElement is MEPCurve)
                {
                    res = pair.CuttingElement.oElement.GetMepCurveWHVectorsByPositiveDirection();
                }
                else if (pair.CuttingElement.IsIFCElement == false && pair.CuttingElement.oElement is not null && pair.CuttingElement.ElementCategory == ElementCategory.Beams)
                {
                    // The two side vectors are passed to the constructor in the order BeamUtils
                    // returns them.
                    BeamUtils.GetSideVectors(pair.CuttingElement.oElement, out XYZ upDir, out XYZ widthDir);
                    res = new MepCurveWHVectors(upDir, widthDir);
                }
                else if(pair.CuttingElement.IsIFCElement == true && pair.CuttingElement.IFCElementData is not null)
                {
                    res = pair.CuttingElement.IFCElementData.WHVectors;
                }
            }
            return res;
        }

        /// <summary>
        /// Просчет векторов для лотков
        /// </summary>
        /// <param name="pair">Пара коммуникации и отверстия</param>
        private static MepCurveWHVectors CalculateCableTrayWhVectors(ElementPair pair)
        {
            // Needs connectors with Id 0 and 1. The direction between their origins selects the
            // connector whose Z axis matches it within 0.0001, and that connector's negated X and
            // Y axes become the width/height pair. If neither Z axis matches, or anything throws,
            // null is returned and Provide falls back.
            MepCurveWHVectors whVectors = null;
            try
            {
                List<Connector> connectors = ((pair.CuttingElement?.oElement) as MEPCurve).GetConnectors();
                if (connectors is not null && connectors.Count > 0)
                {
                    var conn0 = connectors.Find(x => x.Id == 0);
                    var conn1 = connectors.Find(x => x.Id == 1);

                    if (conn0 is not null && conn1 is not null)
                    {
                        XYZ dir = VectorUtils.GetVectorOfCurveByToPositiveDirection(conn0.Origin, conn1.Origin);
                        var conn = connectors.Find(x => VectorUtils.IsVectorsEqual(dir, x.CoordinateSystem.BasisZ, 0.0001));
                        if (conn is not null)
                        {
                            whVectors = new MepCurveWHVectors(conn.CoordinateSystem.BasisX.Negate(), conn.CoordinateSystem.BasisY.Negate())
                            {
                                BasisVector = dir,
                                Connector = conn
                            };
                        }
                    }
                }

            }
            catch
            {
                
            }
            return whVectors;
        }

        /// <summary>
        /// Корректировка векторов расположения семейства
        /// </summary>
        /// <param name="insertionData">Данные о вставке</param>
        /// <param name="pair">Данные связи отверстия и коммуникации</param>
        public static void CorrectWHVectorsOnHost(IOpeningInsertionData insertionData, ElementPair pair)
        {
            try
            {
                XYZ widthVector = pair.WHV.WidthVector;
                XYZ heightVector = pair.WHV.HeigthVector;

                // Checks whether HVonHost points along the height vector by intersecting a
                // 10000-unit line from the insertion point with a plane normal to the height
                // vector, 1000 units ahead. With unit vectors and height (0,0,1), HVonHost (0,0,1)
                // reaches z=1000 and nothing changes. HVonHost (0,0,-1) never reaches the plane,
                // so both host vectors are negated. The line also misses when their cosine is
                // below 0.1, since 10000 × 0.1 = 1000.
                var hostHeightCurve = LineUtils.NewLineBound(insertionData.InsertionPoint, insertionData.InsertionPoint + insertionData.HVonHost * 10000);
                XYZ userHeightNormal = heightVector;
                
                Plane hostHeightPlane = PlaneUtils.NewPlane(userHeightNormal, insertionData.InsertionPoint + userHeightNormal * 1000, true);
                
                var point = IntersectionUtils.CurvePlaneIntersection(hostHeightCurve, hostHeightPlane, false);
                if(point == null)
                {
                    // Both vectors flip together, so the orientation between them is kept.
                    insertionData.HVonHost = insertionData.HVonHost.Negate();
                    insertionData.WVonHost = insertionData.WVonHost.Negate();
                }
            }
            catch
            {
            }
        }
    }
}
