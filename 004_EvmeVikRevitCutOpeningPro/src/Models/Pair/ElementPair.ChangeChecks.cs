/*
 * ElementPair ties a host element and one or more cutting elements together under one pair GUID,
 * and works out how an inserted opening now differs from the data saved when it was inserted. Each
 * check method reads the live opening through oElement and compares it with stored values such as
 * InsertedDimentions, InsertedPoint and the cutting element's saved axis line. It returns an
 * ElementChangeType and passes freshly read values back through ref parameters. In revision mode,
 * CheckPosition goes on to the axis-intersection comparison, which runs once per sub-pair for
 * joined pairs and folds the results into Unjoin. State lives in the ChangeTypes list, whose first
 * entry is PairStateType. Many other properties are XmlIgnore export strings or lazily cached
 * geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.MepUtils;
using EvmeVik.Repository;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.DimensionsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Entities.EntityProviders.Complex;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.UnitUtilities;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using AcDbLocalization = Ac.Mui.Localization;
using Guid = System.Guid;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair;

/// <summary>
/// Класс для пары HostElement и CuttingElement
/// </summary>
public partial class ElementPair : IPair
{

    #region Constructors

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor. The two-argument constructor chains
    /// to this one, so every pair, whether deserialized or built, gets a new GUID.
    /// </summary>
    public ElementPair()
    {
        PairGuid = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Wraps the pipe as the single CuttingElement and the host as HostElement, and stamps both
    /// with this pair's GUID so they can be traced back to it. Assigning CuttingElement replaces
    /// the whole CuttingElements list with a one-item list.
    /// </summary>
    public ElementPair(Element pipe, Element host) : this()
    {
        CuttingElement = new CuttingElement(pipe);
        CuttingElement.PairGuid = PairGuid;
        HostElement = new HostElement(host);
        HostElement.PairGuid = PairGuid;
        // If reading the integer id throws, OriginalId keeps whatever value HostElement's
        // constructor gave it, and construction still succeeds.
        try
        {
            HostElement.OriginalId = host.Id.IntegerValue;
        }
        catch
        {
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Проверка характеристик между сохненными в хранилище и вставленными данными о пересечении
    /// </summary>
    /// <returns></returns>
    public ElementChangeType CheckDimenisons(ref double newWidthOrInnerDiameter,
        ref double newHeightOrOuterDiameter, ref double newInsulationThickness, ref DimensionsInfo newDimInfo)
    {
        // The result starts at None. Each later stage runs only while it is still None, so the
        // first change found wins. Any exception stops the checks and returns the result reached
        // so far. The ref values are overwritten only when a matching parameter is found;
        // otherwise the caller's incoming values are the ones compared.
        ElementChangeType res = ElementChangeType.None;
        try
        {
            #region Фиксация изменений расмеров проёма в HostElement

            if (oElement != null)
            {
                #region Rectangle

                // Rectangular openings read width from the b parameter and height from the h
                // parameter. A parameter is used only when it exists and stores a Double.
                if (CurrentElementForm == OpeningShape.Rectangle)
                {
                    var widthParameter = oElement.GetParameter(GlobalParametersOpenings.b_ParameterName);
                    var heightParameter = oElement.GetParameter(GlobalParametersOpenings.h_ParameterName);
                    if (widthParameter != null && widthParameter.StorageType == StorageType.Double)
                        newWidthOrInnerDiameter = widthParameter.GetParameterValueAsDoubleNotNullable();

                    if (heightParameter != null && heightParameter.StorageType == StorageType.Double)
                        newHeightOrOuterDiameter = heightParameter.GetParameterValueAsDoubleNotNullable();

                    // Example: stored width 0.5 and b now 0.6 gives isWidthChanged = true, so the
                    // result becomes ChangeDimension. Equality uses the tolerance inside
                    // IsDoublesEqual.
                    var isWidthChanged = !newWidthOrInnerDiameter
                        .IsDoublesEqual(InsertedDimentions.WidthOrInnerDiameter);
                    var isHeightChanged = !newHeightOrOuterDiameter
                        .IsDoublesEqual(InsertedDimentions.HeightOrOuterDiameter);
                    if (isWidthChanged || isHeightChanged)
                        res = ElementChangeType.ChangeDimension;
                }
                else

                #endregion

                #region Round

                if (CurrentElementForm == OpeningShape.Round)
                {
                    // For a round opening, the diameter goes into newHeightOrOuterDiameter. It is
                    // compared with ActualHeightOrOuterDiameter, not the HeightOrOuterDiameter
                    // used for rectangles.
                    var diamaterParameter = oElement.GetParameter(GlobalParametersOpenings.D_ParameterName);
                    if (diamaterParameter != null && diamaterParameter.StorageType == StorageType.Double)
                        newHeightOrOuterDiameter = diamaterParameter.GetParameterValueAsDoubleNotNullable();
                    var diametreChanged = !newHeightOrOuterDiameter
                        .IsDoublesEqual(InsertedDimentions.ActualHeightOrOuterDiameter);
                    if (diametreChanged) res = ElementChangeType.ChangeDimension;
                }

                #endregion
            }

            #endregion

            #region Фиксация изменения толщины изоляции

            // Insulation and cutting-element sizes are checked only when the opening's own
            // dimensions match. A ChangeDimension from the opening therefore hides any insulation
            // change.
            if (res == ElementChangeType.None)
            {
                if (CuttingElement.oElement != null)
                {
                    // The thickness is read from the cutting element and compared with the value
                    // stored on the cutting element.
                    newInsulationThickness = CuttingElement.oElement.GetInsullationThickness();

                    // A different insulation thickness is reported as ChangeDimension, not
                    // ChangeInsulationThickness, so callers see one kind of size change.
                    var insulationChanged = !newInsulationThickness.IsDoublesEqual(CuttingElement.InsulationThickness);
                    if (insulationChanged)
                        res = ElementChangeType.ChangeDimension;
                    else
                    {
                        #region Фиксация изменения размеров труб в воздуховоде

                        // Only when insulation matches are the cutting element's sizes
                        // recalculated and compared with Dimentions; a mismatch gives
                        // CuttingElementChangedDimensions. newDimInfo receives the recalculated
                        // sizes even when they are equal.
                        var dimInfoProvider = new DimensionsInfoProvider(null);
                        newDimInfo = dimInfoProvider.GetDimmensions(CuttingElement);
                        if (!Dimentions.AreEqualBySizes(newDimInfo)) res = ElementChangeType.CuttingElementChangedDimensions;

                        #endregion
                    }
                }
            }

            #endregion
        }
        catch
        {
        }

        return res;
    }

    /// <summary>
    /// Проверка позиции проёма
    /// </summary>
    /// <returns></returns>
    public ElementChangeType CheckPosition(CoBimCoreManager docManager, ref XYZ newLocationPoint, bool revision,
        ref Curve newLocationCurve)
    {
        // The opening's current location point is always written to newLocationPoint when the
        // element exists. It is then compared with InsertedPoint using the 0.0001 tolerance given
        // to the point utility.
        var res = ElementChangeType.None;
        try
        {
            if (oElement != null)
            {
                newLocationPoint = oElement.GetLocationPointPoint();
                var isPositionChanged = !PointUtils.IsTwoPointsEqualByDoubleComparison(newLocationPoint,
                    InsertedPoint.GetXYZ(), 0.0001);
                if (isPositionChanged) res = ElementChangeType.ChangePosition;
                // Revision mode also checks the cutting element's axis. Its result is used only if
                // the point itself has not moved, so ChangePosition takes precedence. The nested
                // call can still replace newLocationPoint and newLocationCurve.
                if (revision)
                {
                    var resTmp = CheckMepCurveIntersections(docManager, ref newLocationPoint, ref newLocationCurve);
                    if (res == ElementChangeType.None) res = resTmp;
                }
            }
        }
        catch
        {
        }

        return res;
    }

    /// <summary>
    /// Метод проверки пересечения элемента в случае если врезка была объеденена с другими врезками
    /// включает в себя метод проверки пересечений для объединенных в группу элементов
    /// </summary>
    /// <param name="docManager"></param>
    /// <param name="newLocationPoint"></param>
    /// <returns></returns>
    public ElementChangeType CheckMepCurveIntersections(CoBimCoreManager docManager, ref XYZ newLocationPoint,
        ref Curve newLocationCurve)
    {
        // A joined pair (non-empty SubElementPairs) is judged through its sub-pairs; a single pair
        // compares its own cutting element directly.
        var res = ElementChangeType.None;
        try
        {
            if (IsJoined)
            {
                // Each non-null sub-pair not already in Delete gets its state replaced by the
                // comparison result, which resets that sub-pair's ChangeTypes list to one entry.
                // The comparison runs on this pair, so its InsertedPoint fallback uses this pair's
                // point. Each sub-pair gets a fresh local curve, so newLocationCurve is not set on
                // this path.
                foreach (var sp in SubElementPairs)
                    if (sp != null)
                        if (sp.PairStateType != ElementChangeType.Delete)
                        {
                            Curve newCuttingElementlocationCurve = null;
                            sp.PairStateType = CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(
                                docManager, sp, ref newLocationPoint, ref newCuttingElementlocationCurve);
                        }

                // Sub-pairs already in Delete count as well, so one deleted or moved member makes
                // the whole group return Unjoin. Otherwise the group reports None even if members
                // changed dimensions.
                var dirtyExist =
                    SubElementPairs.Any(x => x.PairStateType == ElementChangeType.ChangePosition ||
                                             x.PairStateType == ElementChangeType.Delete ||
                                             x.PairStateType == ElementChangeType.CuttingElementChangedPosition);
                if (dirtyExist) return ElementChangeType.Unjoin;
            }
            else
            {
                // A single pair reports the comparison result directly, including
                // CuttingElementChangedPosition and Delete.
                return CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(docManager, this,
                    ref newLocationPoint, ref newLocationCurve);
            }
        }
        catch
        {
        }

        return res;
    }

    /// <summary>
    /// Метод-логика сравнения персечения осей врезки по пересчитанным и по сохраненным данным
    /// </summary>
    /// <param name="docManager"></param>
    /// <param name="elementPair"></param>
    /// <param name="newLocationPoint"></param>
    /// <returns></returns>
    public ElementChangeType CompareCuttingElemntLocationLineIntersectionToCurrentLocationLineIntersection(
        CoBimCoreManager docManager, ElementPair elementPair, ref XYZ newLocationPoint, ref Curve newLocationCurve)
    {
        // Compares the cutting element's saved axis (LocationLine) with the location curve found
        // now in the document. Identical lines give None. A current curve that is not a Line, or a
        // missing saved line, gives Delete. Otherwise both axes are intersected with the host.
        var res = ElementChangeType.None;
        try
        {
            var newCuttingElementlocationCurve = elementPair.CuttingElement.LocationLine.GetGeometryLine();
            var newCuttingElementlocationCurveIntersectionLocaitonPoint =
                docManager.DocH.GetLocationCurveForCuttingElement(elementPair.CuttingElement.oElement);

            // Equality ignores direction, so a reversed axis with the same end points counts as
            // unchanged within the 0.0001 tolerance.
            if (newCuttingElementlocationCurveIntersectionLocaitonPoint is Line newCuttingElementlocationLine &&
                newCuttingElementlocationCurve != null &&
                newCuttingElementlocationCurve.IsCurvesEqualAnyDirection(newCuttingElementlocationLine,
                    0.0001))
                // врезка не изменилась
                return res;
            if (newCuttingElementlocationCurveIntersectionLocaitonPoint is Line cuttingElementLocationCurveLine &&
                newCuttingElementlocationCurve != null)
            {
                //пересеения сохраненной осевой врезки с осевой хоста
                var oldIntersectionDatas = new List<XYZ>();
                // Old intersections come from the saved axis and new ones from the current axis,
                // both against the same host element through FindIntersectionDataByPlanes filling
                // the ref lists.
                CommonOpening.FindIntersectionDataByPlanes(docManager.DocH.UiApp, elementPair.HostElement.oElement,
                    newCuttingElementlocationCurve, ref oldIntersectionDatas);

                //новые пересечения осевой врезки с хостом
                var newIntersectionsDatas = new List<XYZ>();
                CommonOpening.FindIntersectionDataByPlanes(docManager.DocH.UiApp, elementPair.HostElement.oElement,
                    cuttingElementLocationCurveLine, ref newIntersectionsDatas);

                //Для сложных систем
                if (CollectionUtils.IsNullOrEmptyIList(oldIntersectionDatas) ||
                    CollectionUtils.IsNullOrEmptyIList(newIntersectionsDatas))
                {
                    // If either list is empty, both axes are lengthened with the values 1000 and
                    // 1000 and both lists are rebuilt from scratch. An axis segment that ends
                    // before the host's planes can then still produce hits.
                    var lengthenNewCuttingElementlocationCurveLine = newCuttingElementlocationCurve.LengthenLine(1000, 1000);
                    var lengthenCuttingElementLocationCLine = cuttingElementLocationCurveLine.LengthenLine(1000, 1000);
                    oldIntersectionDatas = new List<XYZ>();
                    CommonOpening.FindIntersectionDataByPlanes(docManager.DocH.UiApp,
                        elementPair.HostElement.oElement,
                        lengthenNewCuttingElementlocationCurveLine, ref oldIntersectionDatas);
                    newIntersectionsDatas = new List<XYZ>();
                    CommonOpening.FindIntersectionDataByPlanes(docManager.DocH.UiApp,
                        elementPair.HostElement.oElement,
                        lengthenCuttingElementLocationCLine, ref newIntersectionsDatas);
                }

                if (!CollectionUtils.IsNullOrEmptyIList(oldIntersectionDatas) &&
                    !CollectionUtils.IsNullOrEmptyIList(newIntersectionsDatas))
                {
                    // Each set of intersections is reduced to its mean point. Example: old hits
                    // (0,0,0) and (0,0,2) give the old point (0,0,1).
                    var oldIntersectionPointh = oldIntersectionDatas.GetMeanPoint();
                    var newIntersectionPoint = newIntersectionsDatas.GetMeanPoint();

                    if (newIntersectionPoint != null && oldIntersectionPointh != null)
                    {
                        //Изменилось и положение осевой врезки
                        var isPositionChanged = !newIntersectionPoint.EqualsXYZ(oldIntersectionPointh) &&
                                                !cuttingElementLocationCurveLine.IsOnCurve(oldIntersectionPointh, 0.001);

                        if (isPositionChanged)
                        {
                            // On a real move, the new mean intersection becomes the proposed
                            // insertion point and the new axis becomes the location curve handed
                            // back to the caller.
                            newLocationPoint = newIntersectionPoint;
                            newLocationCurve = cuttingElementLocationCurveLine;
                            res = ElementChangeType.CuttingElementChangedPosition;
                        }
                    }
                    else
                    {
                        // Intersections were found but no mean point could be formed, so the pair
                        // is treated as deleted.
                        res = ElementChangeType.Delete;
                    }
                }
                else
                {
                    //проверить находится ли точка на осевой врезки
                    //если пересечений нет проверить вхождение назначеной точки на врезанную ось
                    var isPositionChanged =
                        !cuttingElementLocationCurveLine.IsOnCurve(InsertedPoint.GetXYZ(), 0.001);
                    if (isPositionChanged) res = ElementChangeType.Delete;
                }
            }
            else
            {
                // The current curve is not a Line or the saved axis line is missing, so the
                // cutting element can no longer be matched and the pair is marked Delete.
                res = ElementChangeType.Delete;
            }
        }
        catch
        {
        }

        return res;
    }

    /// <summary>
    /// Проверка хоста
    /// </summary>
    /// <returns></returns>
    public ElementChangeType CheckHost(ref ElementInfoCS newHostData)
    {
        // The host is checked only when the opening exists and the stored host is not from a
        // linked document. Hosts in links are never reported as changed.
        var res = ElementChangeType.None;
        try
        {
            if (oElement != null)
            {
                //Далее если хост из связи то проверку НЕ производим
                if (HostElement.DocInfo.LinkDocInst == null)
                {
                    // newHostData is handed back to the caller whether or not a change is found.
                    newHostData = ElementInfoCS.GetHostData(oElement);
                    if (newHostData != null && newHostData.HostElement != null)
                    {
                        //Если хост поменялся ( только если не из связи)
                        if (HostElement != null && HostElement.GUID != newHostData.HostElement.UniqueId)
                            res = ElementChangeType.ChangeHost;
                    }
                    else if (HostElement == null || HostElement.oElement == null)
                    {
                        // NotFoundStructuralHost is given only when no host data is found and the
                        // stored host or its element is also missing. If the stored host still
                        // resolves, the result stays None.
                        res = ElementChangeType.NotFoundStructuralHost;
                    }
                }
            }
        }
        catch
        {
        }

        return res;
    }

    /// <summary>
    /// Проверка на изменение формы
    /// </summary>
    /// <returns></returns>
    public ElementChangeType CheckForm(ref OpeningShape openingShape)
    {
        // Shape changes are detected by which parameters exist, not by their values. A rectangle
        // missing b or h is reported as Round; a round opening missing D is reported as Rectangle.
        // openingShape is written only on a change, and CurrentElementForm is not updated here.
        var res = ElementChangeType.None;
        try
        {
            if (oElement != null)
            {
                //Rectangle
                if (CurrentElementForm == OpeningShape.Rectangle)
                {
                    var widthParameter = oElement.GetParameter(GlobalParametersOpenings.b_ParameterName);
                    var heightParameter = oElement.GetParameter(GlobalParametersOpenings.h_ParameterName);
                    if (widthParameter == null || heightParameter == null)
                    {
                        openingShape = OpeningShape.Round;
                        res = ElementChangeType.ChangeForm;
                    }
                }
                else if (CurrentElementForm == OpeningShape.Round)
                {
                    var diameter = oElement.GetParameter(GlobalParametersOpenings.D_ParameterName);
                    if (diameter == null)
                    {
                        openingShape = OpeningShape.Rectangle;
                        res = ElementChangeType.ChangeForm;
                    }
                }
            }
        }
        catch
        {
        }

        return res;
    }

    #endregion

    #region Impl

    [XmlIgnore]
    public bool IsSelected
    {
        get => _isSelected;
        set => _isSelected = value;
    }

    /// <summary>
    /// Значение идентификатора отверстия
    /// </summary>
    public string MarkingValue = string.Empty;

    /// <summary>
    /// Настройка просчета системы отверстия "От уровня/От проекта"
    /// </summary>
    public CalculationSystem ElevationSystem = CalculationSystem.Project;

    /// <summary>
    /// Настройка просчета позиции отверстия "Закрыть" / "Открыть" / "Верх" / "Низ"
    /// </summary>
    public CalculationType ElevationPosition = CalculationType.Bottom;

    /// <summary>
    /// Форма открытия
    /// </summary>
    public OpeningShape ElementForm = OpeningShape.Rectangle;

    /// <summary>
    /// Первоначальная установленная в Excel форма отверстия
    /// </summary>
    public OpeningShape CurrentElementForm = OpeningShape.Rectangle;

    /// <summary>
    /// Флаг - Режим врезки - полное пересечение(Открывать если врезка находится хотя бы чешуйкой внутри хоста)..
    /// </summary>
    [XmlIgnore] public bool FullIntersect = true;
    /// <summary>
    /// The id stays -1 until assigned, so -1 marks a pair with no id yet.
    /// </summary>
    private int _id = -1;

    /// <summary>
    /// The session state is kept apart from ChangeTypes and is not written to XML, so it resets to
    /// None on every load.
    /// </summary>
    [XmlIgnore]
    public ElementChangeType PairStateTypeInSession = ElementChangeType.None;

    public string GUID { get; set; }
    public int Id
    {
        get => _id;
        set => _id = value;
    }

    /// <summary>
    /// Состояние пары , новая/двнеслась ...
    /// </summary>
    public OpeningType OpeningStatus
    {
        get => _openingStatus;
        set => _openingStatus = value;
    }

    /// <summary>
    /// Типы изменений врезки
    /// </summary>
    public List<ElementChangeType> ChangeTypes
    {
        // The getter never returns null: it creates an empty list when needed. The list is
        // serialized, and its first entry is what PairStateType reads.
        get => _changeTypes ?? (_changeTypes = new List<ElementChangeType>());
        set => _changeTypes = value;
    }

    public string ProcessedByConfigName { get; set; }

    /// <summary>
    /// Фиксация точки вставки врезки при вставке
    /// </summary>
    public XYZPoint InsertedPoint
    {
        // InsertedPoint is the reference for CheckPosition and for the on-axis fallback in the
        // intersection comparison.
        get => _insertedPoint;
        set => _insertedPoint = value;
    }

    /// <summary>
    /// Установленные размеры проёма (если квадратный-то его и глубина)
    /// </summary>
    public DimensionsInfo InsertedDimentions
    {
        // Never returns null. If nothing was stored, a fresh DimensionsInfo is created, and
        // CheckDimenisons compares against its default values.
        get => _insertedDimentions ?? (_insertedDimentions = new DimensionsInfo());
        set => _insertedDimentions = value;
    }

    /// <summary>
    /// Вектора ширины и длинны
    /// </summary>
    [XmlIgnore]
    public MepCurveWHVectors WHV
    {
        // Built once, and only when both WidthVector and HeightVector are present, then cached.
        // Setting null lets it be rebuilt on the next read.
        get
        {
            if (_whV == null && WidthVector != null && HeightVector != null)
                _whV = new MepCurveWHVectors(WidthVector.XYZ, HeightVector.XYZ);
            return _whV;
        }
        set => _whV = value;
    }

    /// <summary>
    /// Точка трубы или воздуховода
    /// </summary>
    [XmlIgnore]
    public XYZ CurrentLP
    {
        get
        {
            // The first location point read is cached, so later moves of the opening are not
            // reflected until the value is set to null.
            if (_currentLP == null && oElement != null) _currentLP = oElement.GetLocationPointPoint();
            return _currentLP;
        }
        set => _currentLP = value;
    }

    /// <summary>
    /// Фиксация полной глубины отверстия
    /// </summary>
    [XmlIgnore]
    public double EntireDepth
    {
        get
        {
            // Total depth is the Depth parameter plus the DepthOffset parameter, both found by the
            // multi-language lookup. Example: 0.3 + 0.05 = 0.35. Without an opening element the
            // result is 0.
            var res = 0.0;
            if (oElement != null)
            {
                res = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(
                    oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth));
                var depthOffset =
                    oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_DepthOffset);
                res += ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(depthOffset);
            }

            return res;
        }
    }

    public List<CuttingElement> CuttingElements
    {
        // This serialized list holds the cutting elements. The getter creates an empty list when
        // none is set.
        get => _cuttingElements ?? (_cuttingElements = new List<CuttingElement>());
        set => _cuttingElements = value;
    }

    [XmlIgnore]
    public CuttingElement CuttingElement
    {
        get
        {
            // Returns the first cutting element, or null for a null or empty list. The setter
            // replaces the whole list with a one-item list, discarding any others.
            if (CollectionUtils.IsNullOrEmptyIList(_cuttingElements)) return null;
            return _cuttingElements[0];
        }
        set => _cuttingElements = new List<CuttingElement>
        {
            value
        };
    }

    /// <summary>
    /// Объекта унаследованный при создании диспетчером окружающей среды Revit.RevitBasicObjectEnvironment
    /// </summary>
    [XmlIgnore]
    public Element oElement
    {
        get
        {
            // Reading Id probes the cached Revit element. If that throws, the reference is cleared
            // and null is returned, so every check guarded by oElement != null skips that element.
            try
            {
                if (_oElement != null)
                {
                    var rr = _oElement.Id;
                }
            }
            catch
            {
                _oElement = null;
            }

            return _oElement;
        }
        set => _oElement = value;
    }

    [XmlAttribute]
    public string FamilyAndType { get; set; }

    [XmlIgnore]
    public bool UpdateRequiredForOpening => PairStateType == ElementChangeType.ChangeCutOffset ||
                                            PairStateType == ElementChangeType.ChangeDimension ||
                                            PairStateType == ElementChangeType.ChangedType ||
                                            PairStateType == ElementChangeType.ChangeForm ||
                                            PairStateType == ElementChangeType.ChangeHost ||
                                            PairStateType == ElementChangeType.ChangeInsulationThickness ||
                                            PairStateType == ElementChangeType.ChangePosition ||
                                            PairStateType == ElementChangeType.ChangePositionSize ||
                                            PairStateType == ElementChangeType.ChangePositionType ||
                                            PairStateType == ElementChangeType.ChangedOpeningType ||
                                            PairStateType == ElementChangeType.ChangedSystemClassification ||
                                            PairStateType == ElementChangeType.ChangedSystemName ||
                                            PairStateType == ElementChangeType.ChangedSystemType ||
                                            PairStateType == ElementChangeType.ChangedServiceType ||
                                            PairStateType == ElementChangeType.ChangeElevation ||
                                            PairStateType == ElementChangeType.IdentityDataParameterValue;


    #region Subpairs

    /// <summary>
    /// The sub-pair list is serialized and may be null. Callers go through IsJoined, which treats
    /// null and empty alike.
    /// </summary>
    public List<ElementPair> SubElementPairs
    {
        get => _subPairs;
        set => _subPairs = value;
    }

    /// <summary>
    /// SubElementPairsFromXml is a separate, non-serialized slot, so assigning it does not change
    /// IsJoined.
    /// </summary>
    [XmlIgnore]
    public List<ElementPair> SubElementPairsFromXml
    {
        get => _subPairsFromXml;
        set => _subPairsFromXml = value;
    }

    [XmlIgnore]
    public ElementPair OriginalPair
    {
        get => _originalPair;
        set => _originalPair = value;
    }

    /// <summary>
    /// True only when SubElementPairs is non-null and non-empty. It chooses the group path in
    /// CheckMepCurveIntersections.
    /// </summary>
    public bool IsJoined => !CollectionUtils.IsNullOrEmptyIList(SubElementPairs);

    #endregion

    #region State

    [XmlIgnore]
    public ElementChangeType PairStateType
    {
        get
        {
            // A pair whose state list is null or empty reads as Add, and the getter stores that
            // Add into the list. The setter replaces the list with the single new state, dropping
            // other entries.
            if (CollectionUtils.IsNullOrEmptyIList(_changeTypes))
                _changeTypes = new List<ElementChangeType>
                {
                    ElementChangeType.Add
                };
            return _changeTypes[0];
        }
        set =>
            _changeTypes = new List<ElementChangeType>
            {
                value
            };
    }

    /// <summary>
    /// True for every state except Add and None, so a freshly added pair does not count as changed.
    /// </summary>
    [XmlIgnore]
    public bool AnyChange => PairStateType != ElementChangeType.Add &&
                             PairStateType != ElementChangeType.None;

    #endregion

    #region ElevationCalculationCode

    /// <summary>
    /// The code joins the system code and the position code. Example: Project with Bottom gives P +
    /// B = PB, and LevelAbove with Bottom gives LAB.
    /// </summary>
    [XmlIgnore]
    public string ElevationCalculationCode => ElevationSystemString + ElevationPositionString;

    [XmlIgnore]
    public string ElevationSystemString
    {
        get
        {
            if (ElevationSystem == CalculationSystem.LevelAbove)
                return "LA";
            // LevelAbove is the one system that gets the two-letter code LA. Every other system
            // uses the first letter of its enum name in upper case.
            return System.Enum.GetName(typeof(CalculationSystem), ElevationSystem).Substring(0, 1).ToUpper();
        }
    }

    [XmlIgnore]
    public string ElevationPositionString
    {
        get
        {
            // The position code is the first letter of the enum name in upper case, for example
            // Bottom becomes B.
            return System.Enum.GetName(typeof(CalculationType), ElevationPosition).Substring(0, 1).ToUpper();
        }
    }

    #endregion

    #region Расчетная точка вставки

    [XmlIgnore]
    public XYZPoint CalculatedInsertPoint
    {
        // CalculatedInsertPoint is not serialized and is kept apart from InsertedPoint, which
        // CheckPosition compares against.
        get => _calculatedInsertPoint;
        set => _calculatedInsertPoint = value;
    }

    #endregion

    [XmlIgnore]
    public Outline BBoxOutline
    {
        get
        {
            // Uses the model bounding box (no view) of the opening. Any exception, or a missing
            // element, gives null.
            try
            {
                if (oElement != null) return oElement.GetBoundingBox(null).GetOutline();
            }
            catch
            {
            }

            return null;
        }
    }


    /// <summary>
    /// This stored name is only a fallback, used when the cutting element gives no category.
    /// </summary>
    private string _cuttingElementCategoryName = "";

    [XmlIgnore]
    public string CuttingElementCategoryName
    {
        get
        {
            // Precedence: the live cutting element's category description first, then the stored
            // name if not blank, then the description of ElementCategory.None.
            if (CuttingElement != null && CuttingElement.ElementCategory != ElementCategory.None)
                return CuttingElement.ElementCategory.GetDescription();
            if (!string.IsNullOrWhiteSpace(_cuttingElementCategoryName)) return _cuttingElementCategoryName;
            return ElementCategory.None.GetDescription();
        }
        set => _cuttingElementCategoryName = value;
    }

    [XmlIgnore]
    public bool IsNotExcluded
    {
        // Both the exclude category and the exclude reason must be neutral for the pair to count
        // as not excluded.
        get => _excludeCategory == ExcludeCategory.None &&
               _excludeReason == ExcludeReason.NotExcluded;
    }

    /// <summary>
    /// Категория причины исключения
    /// </summary>
    [XmlIgnore]
    public ExcludeCategory ExcludeCategory
    {
        get => _excludeCategory;
        set => _excludeCategory = value;
    }

    /// <summary>
    /// Причина исключения
    /// </summary>
    [XmlIgnore]
    public ExcludeReason ExcludeReason
    {
        get => _excludeReason;
        set => _excludeReason = value;
    }

    /// <summary>
    /// Локализация причины исключения
    /// </summary>
    [XmlIgnore]
    public string ExcludeReasonMui => ExcludeReason.GetDescription();

    private string _htmlCutElementReportString = "";

    /// <summary>
    /// Строка о готовящейся врезке в формате HTML
    /// </summary>
    [XmlIgnore]
    public string HtmlCutElementReportString
    {
        get => _htmlCutElementReportString;
        set => _htmlCutElementReportString = value;
    }

    private string _htmlHostElementReportString = "";

    /// <summary>
    /// Строка о готовящейся хоста в формате HTML
    /// </summary>
    [XmlIgnore]
    public string HtmlHostElementReportString
    {
        get => _htmlHostElementReportString;
        set => _htmlHostElementReportString = value;
    }


    /// <summary>
    /// Размер врезки в = Ширина х Высота / Диаметр - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string CuttingElementSize
        =>
            (CuttingElement != null && CuttingElement.oElement != null)
                ? CuttingElement.oElement.GetParameterValueString(BuiltInParameter.RBS_CALCULATED_SIZE)
                : AcDbLocalization.GetString("globalCaptionEmptyPlus");

    /// <summary>
    /// Отклонение возникшее при попытке вставки пары проёма
    /// </summary>
    [XmlIgnore]
    public string ExcludeErrorMessage { get; set; }

    /// <summary>
    /// Formats the stored thickness, not a fresh read, converting it from API units into a display
    /// string for the cutting element's document. Without an element, a localized placeholder is
    /// returned.
    /// </summary>
    [XmlIgnore]
    public string InsulationThicnessValue
        =>
            CuttingElement != null && CuttingElement.oElement != null
                ? CuttingElement.InsulationThickness.ConvertLengthFromApiToVisibleStringValue(CuttingElement.oElement
                    .Document)
                : AcDbLocalization.GetString("globalCaptionEmptyPlus");

    /// <summary>
    /// Значение идентификатора трубы/воздуховода - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string CuttingElementId
    {
        get
        {
            // The live element's integer id is preferred, then the stored Id. With no cutting
            // element, the invalid-id string is returned.
            if (CuttingElement != null)
            {
                if (CuttingElement.oElement != null)
                    return CuttingElement.oElement.Id.IntegerValue.ToString();
                return CuttingElement.Id.ToString();
            }

            return ElementId.InvalidElementId.ToString();
        }
    }

    [XmlIgnore]
    public string CuttingElementFamilyAndType
    {
        get
        {
            if (CuttingElement != null && CuttingElement.oElement != null)
            {
                // The result is formatted as family name, " : ", type name. When the family name
                // is blank, only the element name is returned.
                var fName = CuttingElement.oElement.GetFamilyName();
                if (!string.IsNullOrWhiteSpace(fName))
                    fName = fName + " : " + CuttingElement.oElement.Name;
                else
                    fName = CuttingElement.oElement.Name;
                return fName;
            }

            return AcDbLocalization.GetString("globalCaptionEmptyPlus");
        }
    }

    /// <summary>
    /// Значение идентификатора хоста - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string HostElementId
    {
        get
        {
            // Same precedence as CuttingElementId: live host element id, then the stored Id, then
            // the invalid-id string.
            if (HostElement != null)
            {
                if (HostElement.oElement != null)
                    return HostElement.oElement.Id.IntegerValue.ToString();
                return HostElement.Id.ToString();
            }

            return ElementId.InvalidElementId.ToString();
        }
    }

    /// <summary>
    /// Отображение имени семейства хоста - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string HostFamilyName
        =>
            HostElement != null && HostElement.oElement != null
                ? HostElement.oElement.GetFamilyName()
                : AcDbLocalization.GetString("globalCaptionEmptyPlus");

    /// <summary>
    /// Отображение имени типоразмера хоста - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string HostTypeName
        =>
            HostElement != null && HostElement.oElement != null
                ? HostElement.oElement.Name
                : AcDbLocalization.GetString("globalCaptionEmptyPlus");

    /// <summary>
    /// Отображение категории врезки - для внесения в ExportData
    /// </summary>
    [XmlIgnore]
    public string HostCategoryName
        =>
            HostElement != null && HostElement.oElement != null
                ? HostElement.oElement.Category.Name
                : AcDbLocalization.GetString("globalCaptionEmptyPlus");

    /// <summary>
    /// Отображение списка параметров для вставки при экспорте
    /// Не сериализуется для экономии места в XML
    /// </summary>
    [XmlIgnore]
    public List<ParameterInfo> ParameterFromExportedOpeningsXml { get; set; }

    /// <summary>
    /// Режим врезки - ревизия - пересчитывать отметки относительно рабочих документов
    /// </summary>
    [XmlIgnore]
    public bool Revision { get; set; }

    #endregion
}
