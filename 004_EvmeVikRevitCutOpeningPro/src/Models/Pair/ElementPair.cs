/*
 * Links an MEP cutting element and the host it passes through (wall, floor, ceiling, roof, framing
 * or column) to the opening family instance that cuts the host, and writes that opening's
 * parameters. InsertUpdatePair drives the work from PairStateType: Add inserts an opening and then
 * AssignOpeningInfoAfterInsertion records its identity and fills its offsets, marks, dates, host
 * and system data, copied values and approval values; Delete removes the opening; other states go
 * to UpdatePair. Most writers first check that oElement is a valid opening, and several skip
 * parameters that are missing or of another storage type. CollectApprovalParameters stores
 * approval values in CuttingElement.ParametersForCopy, and AssignApprovalParameters and
 * AssignExportParameters write entries from that list back onto an opening.
 */
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ElevationChanges;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using EvmeVik.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
    public partial class ElementPair : IPair, IEquatable<IPair>
    {
        /// <summary>
        /// Public fields without XmlIgnore are written by XmlSerializer with the pair. Private
        /// fields and fields marked XmlIgnore are not, so they must be rebuilt after loading.
        /// </summary>
        public bool LockOpeningShape;
        public OpeningSizeType OpeningDimensionsType;
        /// <summary>
        /// Written to the opening by SetCutOffset, which may replace it with the converted offset
        /// when a new rectangular pair becomes round.
        /// </summary>
        public double CutOffset;
        public double DepthOffset;
        public double AdditionalTopCutOffset;
        public double AdditionalBottomCutOffset;
        public double OpeningDiameterConst;
        public double OpeningWidthConst;
        public double OpeningHeightConst;
        XYZPoint _insertedPoint;
        public DimensionsInfo Dimentions;
        DimensionsInfo _insertedDimentions;
        public XYZPoint WidthVector;
        public XYZPoint HeightVector;
        MepCurveWHVectors _whV;
        Autodesk.Revit.DB.XYZ _currentLP;
        public string PairGuid;
        public HostElement HostElement;
        private List<CuttingElement> _cuttingElements;

        private Autodesk.Revit.DB.Element _oElement;
        private bool _isSelected;

        /// <summary>
        /// Excluded from XML, so this flag only lasts for the current session.
        /// </summary>
        [XmlIgnore]
        public bool changedInSession;

        OpeningType _openingStatus;

        List<ElementChangeType> _changeTypes;

        List<ElementPair> _subPairs;
        List<ElementPair> _subPairsFromXml;
        ElementPair _originalPair;

        /// <summary>
        /// These parameter descriptions are excluded from XML and are not restored with the pair.
        /// </summary>
        [XmlIgnore]
        public ParameterInfoBase MarkingParameter;
        [XmlIgnore]
        public ParameterInfoBase ElevationParameter;
        [XmlIgnore]
        public ParameterInfoBase ShapeParameter;

        XYZPoint _calculatedInsertPoint;

        [XmlIgnore]
        public double Depth;
        [XmlIgnore]
        public JoineryData JoinerySettings;

        [XmlIgnore]
        public Autodesk.Revit.DB.Outline OpeningOutlineForJoin;

        private ExcludeCategory _excludeCategory;
        private ExcludeReason _excludeReason;

        [XmlIgnore]
        public string LevelName;
        [XmlIgnore]
        public double LevelElementElevetion;

        /// <summary>
        /// Builds the plane through origin from HeightVector and WidthVector. Returns null when
        /// origin or either vector is null, and also when building the plane throws, because the
        /// exception is swallowed.
        /// </summary>
        public Autodesk.Revit.DB.Plane GetHostPlane(Autodesk.Revit.DB.XYZ origin,
                                                    bool inverted = true)
        {
            try
            {
                if (origin != null && WidthVector != null && HeightVector != null)
                {
                    return Geometry.PlaneUtils.NewPlane(HeightVector.GetXYZ(), WidthVector.GetXYZ(), origin);
                }
            }
            catch {}

            return null;
        }

        /// <summary>
        /// Returns true only when a change was applied, and then sets changeResult: Inserted after
        /// a successful Add, Updated after Delete or after an update that leaves PairStateType at
        /// None. On false, changeResult keeps its incoming value.
        /// </summary>
        public bool InsertUpdatePair(CoBimCoreManager cutDocumentManager,
                                     bool undo,
                                     ref ElementChangeTypeResult changeResult,
                                     bool showMessage)
        {
            // A null manager or a pair with no pending change does nothing and returns false.
            if (cutDocumentManager != null
                && PairStateType != ElementChangeType.None)
            {
                switch (PairStateType)
                {
                    case ElementChangeType.Unjoin:
                    case ElementChangeType.INVALID:
                    case ElementChangeType.None:
                        break;
                    case ElementChangeType.Add:
                        // Success is judged only by oElement being set once AddOpening returns. A
                        // host type that AddOpening does not handle inserts nothing, and the
                        // method falls through to return false.
                        AddOpening(cutDocumentManager.DocH.UiApp);
                        if (oElement != null)
                        {
                            AssignOpeningInfoAfterInsertion(cutDocumentManager.DocH);
                            changeResult = ElementChangeTypeResult.Inserted;
                            return true;
                        }
                        break;
                    case ElementChangeType.Delete:
                        // Delete reports Updated even when there was no opening to remove, so a
                        // pair whose opening is already gone still counts as handled.
                        if (oElement != null)
                        {
                            DocumentUtils.DeleteElement(oElement);
                        }
                        changeResult = ElementChangeTypeResult.Updated;
                        return true;
                    default:
                        // Covers every other change type. The result counts as applied only if
                        // UpdatePair resets PairStateType to None; otherwise the method returns
                        // false.
                        UpdatePair(cutDocumentManager, undo, showMessage);
                        if (PairStateType == ElementChangeType.None)
                        {
                            changeResult = ElementChangeTypeResult.Updated;
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// Runs right after an opening is placed. It clears the pending state, captures the new
        /// element's location, UniqueId, family and type name and integer id, and then writes
        /// parameters in a fixed order.
        /// </summary>
        public void AssignOpeningInfoAfterInsertion(CutDocumentManager cutDocumentManager)
        {
            PairStateType = ElementChangeType.None;
            // The old status must be read here, before it is overwritten with Added below. A
            // previously exported opening is flagged Reinserted so AssignExportParameters restores
            // its exported values.
            OpeningType openingStatusLocal = OpeningStatus;
            if (openingStatusLocal == OpeningType.Exported)
            {
                PairStateTypeInSession = ElementChangeType.Reinserted;
            }

            InsertedPoint = new XYZPoint(EvmeVik.Geometry.LocationUtils.GetLocationPointPoint(oElement));

            GUID = oElement.UniqueId;
            FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(oElement, true);
            Id = oElement.Id.IntegerValue;

            // Offsets are written before the copy steps below. Those steps could otherwise be
            // overwritten by, or could themselves overwrite, the offset parameters. The status
            // becomes Added only after them, so that only a new pair's cut offset is converted.
            SetOffsets();
            OpeningStatus = OpeningType.Added;

            // Each writer below checks the opening itself. Export and approval values are written
            // last, after the host and MEP copies, so they win wherever they touch the same
            // parameter.
            AssignMarkingValue(cutDocumentManager.UiApp);
            AssignShapeValue(cutDocumentManager.UiApp);
            AssignDateCreated(cutDocumentManager.UiApp);
            AssignConfigName(cutDocumentManager.UiApp);
            AssignUserName(cutDocumentManager.UiApp);
            AssignHostSharedParameter();
            AssignMepSystemDataParameters();
            CopyHostParameters();
            CopyFromHostParameters();
            CopyFromMepParameters();
            SetScheduleLevelForOpening(cutDocumentManager.UiApp);
            AssignExportParameters(cutDocumentManager);
            AssignApprovalParameters();
        }
        /// <summary>
        /// Works in two phases. First it writes any schedule-level entry kept in ParametersForCopy,
        /// which runs after SetScheduleLevelForOpening and so replaces the computed level. Then,
        /// for exported or reinserted openings, it writes values taken from the exported-openings
        /// XML. Any exception ends both phases silently.
        /// </summary>
        public void AssignExportParameters(CutDocumentManager cutDocumentManager1)
        {
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(CuttingElement.ParametersForCopy))
                {
                    List<ParameterInfo> specificParams = CuttingElement.ParametersForCopy
                        .FindAll(x => x.IsBuiltinParameter && x.ParameterId == ((int)Autodesk.Revit.DB.BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM));
                    if (!CollectionUtils.IsNullOrEmptyIList(specificParams))
                    {
                        ExportedOpeningApproval.AssignExportedParameterValues(oElement, specificParams, "##");
                    }
                }
                if (!CollectionUtils.IsNullOrEmptyIList(CuttingElement.ExportParameters))
                {
                    if (OpeningStatus == OpeningType.Exported
                        || PairStateTypeInSession == ElementChangeType.Reinserted)
                    {
                        if (!CollectionUtils.IsNullOrEmptyIList(ParameterFromExportedOpeningsXml))
                        {
                            List<ParameterInfo> exportParamsFromExportedOpeningsXml
                                = ParameterFromExportedOpeningsXml
                                .FindAll(x => !GlobalParametersOpenings.GetReservedDimensionsNames().Any(name => name == x.Name));
                            if (!CollectionUtils.IsNullOrEmptyIList(exportParamsFromExportedOpeningsXml))
                            {
                                if (!CollectionUtils.IsNullOrEmptyIList(CuttingElement.ParametersForCopy))
                                {
                                    // Names already held in ParametersForCopy are removed here, so
                                    // those parameters take their values from that list. For
                                    // example, if the XML holds X and Y and ParametersForCopy
                                    // holds Y, only X is written here.
                                    exportParamsFromExportedOpeningsXml
                                        .RemoveAll(x => CuttingElement.ParametersForCopy.Any(p => p.Name == x.Name));
                                }
                                if (!CollectionUtils.IsNullOrEmptyIList(exportParamsFromExportedOpeningsXml))
                                {
                                    ExportedOpeningApproval.AssignExportedParameterValues(oElement,
                                                                                  exportParamsFromExportedOpeningsXml,
                                                                                  "##");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Writes back only the ParametersForCopy entries whose names are approval parameter names.
        /// If ParametersForCopy is null, FindAll throws, the exception is caught, and nothing is
        /// written.
        /// </summary>
        public void AssignApprovalParameters()
        {
            try
            {
                List<ParameterInfo> specificParams = CuttingElement.ParametersForCopy
                    .FindAll(x => ExportedOpeningApproval.ApprovalParameterNames.Any(ap => ap == x.Name));
                if (!CollectionUtils.IsNullOrEmptyIList(specificParams))
                {
                    ExportedOpeningApproval.AssignExportedParameterValues(oElement, specificParams, "##");
                }
            }
            catch (Exception e) { }
        }


        /// <summary>
        /// Reads the approval parameters from the current opening and appends each one that has a
        /// non-blank value to CuttingElement.ParametersForCopy, creating the list if needed. A
        /// later AssignApprovalParameters or AssignExportParameters can then write them onto an
        /// opening. Entries are appended without de-duplication, so repeated calls add the same
        /// names again.
        /// </summary>
        public void CollectApprovalParameters()
        {
            try
            {
                List<Autodesk.Revit.DB.Parameter> specificParams = new List<Autodesk.Revit.DB.Parameter>();
                foreach (string approvalParam in ExportedOpeningApproval.ApprovalParameterNames)
                {
                    // Each lookup has its own try, so a missing or failing parameter skips only
                    // that name.
                    try
                    {
                        Autodesk.Revit.DB.Parameter p = ParameterUtilsAc.GetParameter(oElement, approvalParam);
                        if (p != null)
                        {
                            specificParams.Add(p);
                        }
                    }
                    catch (Exception ex) { }
                }
                if (!CollectionUtils.IsNullOrEmptyIList(specificParams))
                {
                    if (CuttingElement.ParametersForCopy == null)
                    {
                        CuttingElement.ParametersForCopy = new List<ParameterInfo>();
                    }
                    foreach (Autodesk.Revit.DB.Parameter sp in specificParams)
                    {
                        ParameterInfo pInfo = new ParameterInfo(sp, true);
                        if (!string.IsNullOrWhiteSpace(pInfo?.Value))
                        {
                            CuttingElement.ParametersForCopy.Add(pInfo);
                        }
                    }
                    // The schedule level is read only when at least one approval parameter was
                    // found, because this lookup sits inside that check.
                    Autodesk.Revit.DB.Parameter mp = ParameterUtilsAc.GetParameter(oElement, Autodesk.Revit.DB.BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
                    if (mp != null)
                    {
                        ParameterInfo markingParam = new ParameterInfo(mp, true);
                        if (!string.IsNullOrWhiteSpace(markingParam?.Value))
                        {
                            CuttingElement.ParametersForCopy.Add(markingParam);
                        }
                    }
                }
            }
            catch(Exception e) { }
        }

        /// <summary>
        /// Sets the schedule level to the level returned by ElementPairLevelProvider. Nothing
        /// happens when the opening lacks the parameter or no level is resolved.
        /// </summary>
        public void SetScheduleLevelForOpening(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter scheduleLevel = ParameterUtilsAc.GetParameter(oElement, Autodesk.Revit.DB.BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
                if (scheduleLevel != null)
                {
                    Autodesk.Revit.DB.Level level = ElementPairLevelProvider.GetLevelByElementInfoCS(this, null);
                    if (level != null)
                    {
                        ParameterUtilsAc.SetParameterValue(scheduleLevel, level.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the host's Construction-group values with the "#" prefix. Unlike
        /// CopyFromHostParameters, it does not check the host element for null and passes false as
        /// its first flag.
        /// </summary>
        public void CopyHostParameters()
        {
            ParameterUtilsAc.CopyParameterValues(HostElement.oElement,
                                                oElement,
                                                Autodesk.Revit.DB.GroupTypeId.Construction,
                                                "#",
                                                false, true);
        }

        public void CopyFromHostParameters()
        {
            if (HostElement.oElement != null)
            {
                ParameterUtilsAc.CopyParameterValues(HostElement.oElement,
                                                oElement,
                                                Autodesk.Revit.DB.GroupTypeId.Construction,
                                                "#",
                                                true, true);
            }
        }

        /// <summary>
        /// Copies the MEP element's AdskModelProperties-group values with the "##" prefix, only
        /// when the cutting element is present.
        /// </summary>
        public void CopyFromMepParameters()
        {
            if (CuttingElement.oElement != null)
            {
                ParameterUtilsAc.CopyParameterValues(CuttingElement.oElement,
                                                oElement,
                                                Autodesk.Revit.DB.GroupTypeId.AdskModelProperties,
                                                "##",
                                                true, true);
            }
        }

        /// <summary>
        /// Picks the insertion routine from the host. Wall is tested first, then the
        /// CeilingAndFloor and Floor types, then the ceiling, roof, structural framing and column
        /// categories. Any other host gets no opening.
        /// </summary>
        private void AddOpening(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (HostElement.oElement is Autodesk.Revit.DB.Wall)
            {
                AddOpeningInWall(uiApp);
            }
            else if (HostElement.oElement is Autodesk.Revit.DB.CeilingAndFloor
                || HostElement.oElement is Autodesk.Revit.DB.Floor)
            {
                AddOpeningInFloorCeilingRoof(uiApp);
            }
            else if (HostElement.oElement.Category.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_Ceilings
                || HostElement.oElement.Category.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_Roofs)
            {
                AddOpeningInFloorCeilingRoof(uiApp);
            }
            else if (HostElement.oElement.Category.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming
                || HostElement.oElement.Category.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns)
            {
                AddOpeningInStructuralFraming(uiApp);
            }
        }

        /// <summary>
        /// Writes the recorded inserted size back onto the opening. Rectangles get height first,
        /// then width; if the width parameter is missing, the method returns after setting the
        /// height. Round openings put ActualHeightOrOuterDiameter into D. Other shapes are left
        /// untouched.
        /// </summary>
        public void SetInsertedDimmensions()
        {
            if (CurrentElementForm == OpeningShape.Rectangle)
            {
                Autodesk.Revit.DB.Parameter b = ParameterUtilsAc.GetParameter(oElement, GlobalParametersOpenings.b_ParameterName);
                Autodesk.Revit.DB.Parameter h = ParameterUtilsAc.GetParameter(oElement, GlobalParametersOpenings.h_ParameterName);

                h?.Set(InsertedDimentions.ActualHeightOrOuterDiameter);

                if (b == null) { return; }

                b.Set(InsertedDimentions.WidthOrInnerDiameter);
            }
            else if (CurrentElementForm == OpeningShape.Round)
            {
                Autodesk.Revit.DB.Parameter d = ParameterUtilsAc.GetParameter(oElement, GlobalParametersOpenings.D_ParameterName);
                d?.Set(InsertedDimentions.ActualHeightOrOuterDiameter);
            }
        }

        /// <summary>
        /// The cut and the extra top and bottom offsets apply only when the size is not
        /// DefinedSize. The depth offset is always attempted, because SetDepthOffset applies its
        /// own checks. Each setter repeats its guard so it can also be called on its own.
        /// </summary>
        public void SetOffsets()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement)
                && OpeningDimensionsType != OpeningSizeType.DefinedSize)
            {
                SetCutOffset();
                SetAdditionalTopCutOffset();
                SetAdditionalBottomCutOffser();
            }
            SetDepthOffset();
        }

        /// <summary>
        /// Writes CutOffset to the opening's cut offset parameter, but only when that parameter
        /// exists and stores a double.
        /// </summary>
        public void SetCutOffset()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement)
                && OpeningDimensionsType != OpeningSizeType.DefinedSize)
            {
                Autodesk.Revit.DB.Parameter OffsetParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_CutOffset);
                if (OffsetParameter != null
                    && OffsetParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                {
                    // For every case except the rectangle-to-round new pair, the stored offset is
                    // written unchanged.
                    double Offset = CutOffset;
                    if (ElementForm == OpeningShape.Rectangle && CurrentElementForm == OpeningShape.Round
                        && OpeningStatus == OpeningType.New)
                    {
                        // Converts a square cut offset to the radius of its circumscribing circle,
                        // so a rectangular cut that became round still covers the corners. For
                        // example, an offset of 0.1 on each side becomes sqrt(0.01 + 0.01), which
                        // is about 0.1414. CutOffset is overwritten with the result, the offset
                        // the opening carries, so only a new pair's offset is converted: once
                        // inserted, it is written as it is.
                        Offset = Math.Sqrt(Math.Pow(Offset, 2) + Math.Pow(Offset, 2));
                        CutOffset = Offset;
                    }
                    OffsetParameter.Set(Offset);
                }
            }
        }

        /// <summary>
        /// Writes DepthOffset only when the cutting element's category is structural framing.
        /// Exceptions, such as a cutting element without a category, are swallowed.
        /// </summary>
        public void SetDepthOffset()
        {
            try
            {
                if (GlobalParametersOpenings.IsAnyValidOpening(oElement) &&
                    (int)CuttingElement.Category.Id == (int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming)
                {
                    Autodesk.Revit.DB.Parameter OffsetParameter = ParameterUtilsAc
                        .GetMultiLanguageParameter(oElement,
                        GlobalParametersOpenings.ParameterName_DepthOffset);

                    if (OffsetParameter != null
                        && OffsetParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                    {
                        OffsetParameter.Set(DepthOffset);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Written as stored. Unlike the cut offset, the top and bottom offsets get no shape
        /// conversion.
        /// </summary>
        public void SetAdditionalTopCutOffset()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement)
                && OpeningDimensionsType != OpeningSizeType.DefinedSize)
            {
                Autodesk.Revit.DB.Parameter OffsetParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);
                if (OffsetParameter != null
                    && OffsetParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                {
                    OffsetParameter.Set(AdditionalTopCutOffset);
                }
            }
        }

        public void SetAdditionalBottomCutOffser()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement)
                && OpeningDimensionsType != OpeningSizeType.DefinedSize)
            {
                Autodesk.Revit.DB.Parameter OffsetParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);
                if (OffsetParameter != null
                    && OffsetParameter.StorageType == Autodesk.Revit.DB.StorageType.Double)
                {
                    OffsetParameter.Set(AdditionalBottomCutOffset);
                }
            }
        }

        /// <summary>
        /// Puts the host element's Name into the opening's host shared parameter.
        /// </summary>
        public void AssignHostSharedParameter()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                AssignStringSharedParameter(GlobalParametersOpenings.ParameterName_Host, HostElement.oElement.Name);
            }
        }

        /// <summary>
        /// Writes the four system values of the cutting element onto the opening. Each one is
        /// skipped if its parameter is missing or not a string.
        /// </summary>
        public void AssignMepSystemDataParameters()
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                AssignStringSharedParameter(GlobalParametersOpenings.ParameterName_SystemClassification, CuttingElement.SystemClassification);
                AssignStringSharedParameter(GlobalParametersOpenings.ParameterName_SystemName, CuttingElement.SystemName);
                AssignStringSharedParameter(GlobalParametersOpenings.ParameterName_SystemType, CuttingElement.SystemTypeName);
                AssignStringSharedParameter(GlobalParametersOpenings.ParameterName_ServiceType, CuttingElement.ServiceType);
            }
        }

        /// <summary>
        /// Used by the host and system writers. A parameter that is missing or not stored as a
        /// string is left unchanged, with no error.
        /// </summary>
        public void AssignStringSharedParameter(string parameterName, string value)
        {
            Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageSharedParameter(oElement, parameterName);
            if (oParameter != null
                && oParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
            {
                oParameter.Set(value);
            }
        }

        /// <summary>
        /// Writes MarkingValue through SetParameterValue, which does not check storage type here as
        /// the string writers do.
        /// </summary>
        public void AssignMarkingValue(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_OpeningMark);
                if (oParameter != null)
                {
                    ParameterUtilsAc.SetParameterValue(oParameter, MarkingValue);
                }
            }
        }

        /// <summary>
        /// Stores the enum description of CurrentElementForm, not the enum name.
        /// </summary>
        public void AssignShapeValue(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_OpeningShape);
                if (oParameter != null)
                {
                    ParameterUtilsAc.SetParameterValue(oParameter, Extentions.Common.Enums.EnumHelper.GetDescription(CurrentElementForm));
                }
            }
        }

        /// <summary>
        /// Same as the overload below, but the resolved level name is dropped.
        /// </summary>
        public double CalculateElevation(Autodesk.Revit.UI.UIApplication uiApp,
                                         bool justCalculate = false)
        {
            string levelName = "";
            return CalculateElevation(uiApp, out levelName, justCalculate);
        }

        /// <summary>
        /// Returns 0 when oElement is not a valid opening or has no elevation parameter. The level
        /// is resolved only if an elevation or level parameter exists. With justCalculate, the
        /// computed elevation is returned at once and the level parameter is not written.
        /// </summary>
        public double CalculateElevation(Autodesk.Revit.UI.UIApplication uiApp,
                                         out string levelName,
                                         bool justCalculate = false)
        {
            double el = 0;
            levelName = string.Empty;
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter elevationParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_OpeningElevation);
                Autodesk.Revit.DB.Parameter levelParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_OpeningLevel);

                Autodesk.Revit.DB.Level iLevel = null;
                if (elevationParameter != null || levelParameter != null)
                {
                    iLevel = ElementPairLevelProvider.GetOpeningLevelByElevationConfig(this, uiApp.ActiveUIDocument.Document);
                }
                // levelName stays empty for an invalid opening but becomes null when the opening
                // is valid and no level is found.
                levelName = iLevel?.Name;

                if (elevationParameter != null)
                {
                    double elevation = Extentions.Common.Controls.Modify2MenuCommands.CalculateElevations
                        .CalculateElevationss(ElevationCalculationCode, new List<Autodesk.Revit.DB.Element>() { oElement }, elevationParameter.Definition.Name, uiApp, false, iLevel, false, justCalculate);
                    if (justCalculate)
                    {
                        return elevation;
                    }
                    // In the normal case the method returns the value the parameter holds after
                    // the calculation call, reread from the opening, not the number the call
                    // returned.
                    elevationParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_OpeningElevation);
                    if (elevationParameter != null)
                    {
                        el = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(elevationParameter);
                    }
                }
                if (!justCalculate)
                {
                    if (levelParameter != null && iLevel != null)
                    {
                        ParameterUtilsAc.SetParameterValue(levelParameter, iLevel.Name);
                    }
                }
            }
            return el;
        }

        /// <summary>
        /// Stores today's date as text in the current short date format, only into a string
        /// parameter.
        /// </summary>
        public void AssignDateCreated(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_DateCreated);
                if (oParameter != null
                    && oParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
                {
                    string dateformate = RegionUtils.GetDateInCurrentShortDateFormate(DateTime.Now);
                    oParameter.Set(dateformate);
                }
            }
        }

        public void AssignConfigName(Autodesk.Revit.UI.UIApplication uiApp)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
            {
                Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_ConfigurationName);
                if (oParameter != null
                    && oParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
                {
                    oParameter.Set(ProcessedByConfigName);
                }
            }
        }

        /// <summary>
        /// Stores the Revit application's user name. Any failure is swallowed, so insertion
        /// continues.
        /// </summary>
        public void AssignUserName(Autodesk.Revit.UI.UIApplication uiApp)
        {
            try
            {
                if (GlobalParametersOpenings.IsAnyValidOpening(oElement))
                {
                    Autodesk.Revit.DB.Parameter oParameter = ParameterUtilsAc.GetMultiLanguageParameter(oElement, GlobalParametersOpenings.ParameterName_InsertedBy);
                    if (oParameter != null
                        && oParameter.StorageType == Autodesk.Revit.DB.StorageType.String)
                    {
                        oParameter.Set(uiApp.Application.Username);
                    }
                }
            }
            catch
            { }
        }

        public void ResetAprovalParameters1(Autodesk.Revit.UI.UIApplication uiApp)
        {

        }
        /// <summary>
        /// Sets the comment and decline-reason parameters to the localized "None" caption and every
        /// other approval parameter to null. Each parameter has its own try, so one failure does
        /// not stop the rest.
        /// </summary>
        public void ResetApprovalParameters()
        {
            try
            {
                object resetValue = null ;
                foreach (string approvalParam in ExportedOpeningApproval.ApprovalParameterNames)
                {
                    try
                    {
                        Autodesk.Revit.DB.Parameter p = ParameterUtilsAc.GetParameter(oElement, approvalParam);
                        if (p != null)
                        {
                            if (p.Definition.Name == GlobalParametersOpenings.ParameterName_Approval_Comment 
                                || p.Definition.Name == GlobalParametersOpenings.ParameterName_Decline_Reason)
                            {
                                ParameterUtilsAc.SetParameterValue(p, Ac.Mui.Localization.GetString("globalCaptptionNone"));
                            }
                            else
                            {
                                ParameterUtilsAc.SetParameterValue(p, resetValue);
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception e)
            { }
        }


        /// <summary>
        /// First intersects the cutting element's location line directly with the host. If that
        /// gives fewer than two points, it lengthens the line at both ends by twice the host
        /// thickness and searches again through the host's planes. For example, a thickness of 0.5
        /// extends each end by 1.0, and a thickness of zero falls back to 1.
        /// </summary>
        public void FindIntersectionPointAndFaces(Autodesk.Revit.UI.UIApplication uiApp,
                                                  ref List<Autodesk.Revit.DB.Face> intersectingFaces,
                                                  ref List<Autodesk.Revit.DB.XYZ> intersectionPoints)
        {
            Autodesk.Revit.DB.Line cLine = CuttingElement.LocationLine.GetGeometryLine();

            intersectionPoints = Geometry.IntersectionUtils.FindIntersectionsMethod(cLine,
                                                                            HostElement.oElement,
                                                                            ref intersectingFaces,
                                                                            uiApp);
            if (intersectionPoints == null || (intersectionPoints != null && (intersectionPoints.Count == 0 || intersectionPoints.Count == 1)))
            {
                double hostThinkness = ElementUtils.HostObjectUtilities.GetHostThickness(HostElement.oElement) * 2;
                if (DoubleUtilities.IsDoublesEqual(0, hostThinkness))
                {
                    hostThinkness = 1;
                }
                cLine = Geometry.LineUtils.LengthenLine(cLine, hostThinkness, hostThinkness);
                CommonOpening.FindIntersectionDataByPlanes(HostElement.oElement, ref intersectingFaces, cLine, ref intersectionPoints);
            }
        }
        /// <summary>
        /// Moves the opening by the transition vector. Only rectangular openings then get the
        /// rotation correction.
        /// </summary>
        private void CorrectOpeningsPossition(Autodesk.Revit.UI.UIApplication uiApp, Autodesk.Revit.DB.XYZ transitionVector)
        {
            CorrectInsertionPositionByTransitionVector(uiApp, oElement.Id, transitionVector);
            if (CurrentElementForm == OpeningShape.Rectangle)
            {
                ElementPairUtils.CorrectRotationForOpeningIfNeeded(this);
            }
        }

        /// <summary>
        /// Regenerates the document even when no move was made, so later geometry reads see the
        /// current model.
        /// </summary>
        private void CorrectInsertionPositionByTransitionVector(Autodesk.Revit.UI.UIApplication uiApp, Autodesk.Revit.DB.ElementId openingId,
            Autodesk.Revit.DB.XYZ transitionVector)
        {
            if (transitionVector != null)
            {
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(uiApp.ActiveUIDocument.Document, openingId, transitionVector);
            }
            uiApp.ActiveUIDocument.Document.Regenerate();
        }

        /// <summary>
        /// A pair whose opening no longer exists is marked for deletion; otherwise damper changes
        /// are worked out. Nothing happens without a manager.
        /// </summary>
        public void FindDamperChanges(CoBimCoreManager docManager, MappingInfo mappingConfig)
        {
            if (docManager != null)
            {
                if (oElement == null)
                {
                    PairStateType = ElementChangeType.Delete;
                }
                else
                {
                    DefineDamperChange(docManager, mappingConfig);
                }
            }
        }
    }
}
