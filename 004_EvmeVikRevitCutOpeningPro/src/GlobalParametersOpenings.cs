/*
 * Holds the add-in's shared settings: parameter names and column keys for the opening forms, form
 * and XML file names, and sets of Revit BuiltInCategory ids (stored as ints) that say which
 * elements cut, which elements host an opening, and which elements are openings, dampers or
 * structural openings. The PRO flag widens many of these sets and column lists. Several category
 * sets are built lazily on first read and then cached, so PRO must already hold its final value
 * when they are first read; changing it later does not rebuild them. Other helpers map cutting
 * elements to ElementCategory values and then to the opening shapes allowed for them. They also
 * assemble ordered column, grouping and context-menu command lists, and turn exclusion reasons
 * into localized messages. Most category predicates catch every exception and return false instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using EvmeVik.ElementExtentions;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.Extentions.BIDGUI;
using EvmeVik.Revit.Extentions.Common.Controls;
using EvmeVik.Revit.Extentions.MEP.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using CableTray = Autodesk.Revit.DB.Electrical.CableTray;
using Conduit = Autodesk.Revit.DB.Electrical.Conduit;
using Mechanical = Autodesk.Revit.DB.Mechanical;

namespace EvmeVik.Revit.CutOpeningPro
{
    using GlobalConstants = EvmeVik.Revit.Extentions.BIDGUI.GlobalConstants;

    /// <summary>
    /// Static members only, and all state is in static fields, so every form and command in the
    /// process sees the same values, including the cached category sets.
    /// </summary>
    public static class GlobalParametersOpenings
    {
        /// <summary>
        /// Mutable edition switch. It is read on every call by PredefinedHostCategoriesToCut and
        /// the column-list builders. The lazily cached sets read it only once, on their first
        /// access.
        /// </summary>
        public static bool PRO = false;
        public static bool AppCutLT = false;

        /// <summary>
        /// Column identifiers for the opening grids. They are combined into per-edition lists by
        /// AdditionalHtmlOpeningColumns and its variants, and a subset of them is marked read-only
        /// by ReadOnlyModelOpeningColumns.
        /// </summary>
        public const string ColumnName_CutOffset = "globalCaptionCutOffset";
        public const string ColumnName_DepthOffset = "globalCaptionDepthOffset";
        public const string ColumnName_AdditionalTopCutOffset = "globalCaptionAdditionalTopCutOffset";
        public const string ColumnName_AdditionalBottomCutOffset = "globalCaptionAdditionalBottomCutOffset";
        public const string ColumnName_OpeningDimensionsType = "globalCaptionOpeningDimensionsType";
        public const string ColumnName_OpeningDiameter = "globalCaptionDiameterConstant";
        public const string ColumnName_OpeningWidth = "globalCaptionOpeningWidth";
        public const string ColumnName_OpeningHeight = "globalCaptionOpeningHeight";
        public const string ColumnName_Marking = "globalCaptionMarking";
        public const string ColumnName_ElevationCalculationSystem = "globalElevationCalculationType";
        public const string ColumnName_ElevationCalculationPosition = "globalElevationCalculationPosition";
        public const string ColumnName_CalculatedElevation = "globalCalculatedElevation";
        public const string ColumnName_OpeningShape = "globalCaptionOpeningShape";

        /// <summary>
        /// Unlike the other column ids, this one is appended only by AdditionalModelOpeningColumns,
        /// so it shows in model and revision grids but not in the HTML column lists.
        /// </summary>
        public const string ColumnName_OpeningLevel = "globalCaptionOpeningLevel";

        public static string File_T4R_Cut_Opening_SharedParameters = "T4R_Cut_Opening_SharedParameters.txt";
        /// <summary>
        /// Holds several localized variants of one parameter name, separated by semicolons.
        /// GetReservedDimensionsNames splits it on ';' so that each variant is reserved separately.
        /// </summary>
        public static string ParameterName_CutOffset = "Cut Offset;Schnittversatz;Odsunięcie Wycięcia;Зазор;컷 옵셋\t";
        public static string ParameterName_DepthOffset = "Depth Offset";
        public static string ParameterName_Host = "Host";
        public static string ParameterName_SystemClassification = "System Classification";
        public static string ParameterName_SystemType = "System Type";
        public static string ParameterName_SystemName = "System Name";
        public static string ParameterName_ServiceType = "Service Type";
        public static string ParameterName_Additional_Top_Cut_Offset = "Additional Top Cut Offset";
        public static string ParameterName_Additional_Bottom_Cut_Offset = "Additional Bottom Cut Offset";

        /// <summary>
        /// Same semicolon-separated format as the cut-offset name. Splitting the depth name gives
        /// five reserved names.
        /// </summary>
        public static string ParameterName_Depth = "Depth;Tiefe;Głębokość;Глубина;깊이";
        public static string ParameterName_Height = "Height;Höhe;Wysokość;Высота;높이";
        public static string ParameterName_Width = "Width;Breite;Szerokość;Ширина;폭";
        public static string ParameterName_FaceOffset = "Face Offset";
        /// <summary>
        /// Filled through Localization once, when the static class is initialized. A later change
        /// of UI language does not refresh these three names or the tree-view captions below.
        /// </summary>
        public static string D_ParameterName = Localization.GetString("D_ParameterName");
        public static string b_ParameterName = Localization.GetString("b_ParameterName");
        public static string h_ParameterName = Localization.GetString("h_ParameterName");
        public static string ParameterName_DateCreated = "Insertion Date";
        public static string ParameterName_ConfigurationName = "Insertion Configuration";
        public static string ParameterName_InsertedBy = "Inserted By";
        public static string ParameterName_OpeningMark = "Opening Mark";
        public static string ParameterName_OpeningShape = "Opening Shape";
        public static string ParameterName_OpeningElevation = "Opening Elevation";
        public static string ParameterName_OpeningLevel = "Opening Level";

        /// <summary>
        /// Approval and decline parameter names. The set of approval names that
        /// GetReservedDimensionsNames reserves comes from
        /// ExportedOpeningApproval.ApprovalParameterNames, not from these fields.
        /// </summary>
        public static string ParameterName_Approved = "Approved";
        public static string ParameterName_Approved_by = "Approved by";
        public static string ParameterName_Approval_Comment = "Approval Comment";
        public static string ParameterName_Approval_Comment_Visible = "Approval Comment_Visible";
        public static string ParameterName_Comments_Visible = "Comments Visible";
        public static string ParameterName_Declined = "Declined";
        public static string ParameterName_Declined_by = "Declined by";
        public static string ParameterName_Decline_Reason = "Decline Reason";
        public static string ParameterName_Decline_Reason_Visible = "Decline Reason_Visible";

        public static string ParameterName_Slope = "Slope";
        public static string ParameterName_Rotate = "Rotate";
        /// <summary>
        /// Extra grid column keys that sit outside the ColumnName_ constants and are not part of
        /// any column list built in this class.
        /// </summary>
        public static string ColumnName_DamperInfoWithChanges = "DamperInfoWithChanges";
        public static string ColumnName_PairGuid = "columnPairGuid";
        /// <summary>
        /// Localized captions for tree-view nodes, resolved once at static initialization like the
        /// parameter names above.
        /// </summary>
        public static string TreeViewElement_Opening = Localization.GetString("treeViewElementOpening");
        public static string TreeViewElement_New_Opening = Localization.GetString("treeViewElementNewOpening");
        public static string TreeViewElement_New_Window_Opening = Localization.GetString("treeViewElementNewWindowOpening");
        public static string TreeViewElement_Damper = Localization.GetString("treeViewElementDamper");
        public static string TreeViewElement_New_Damper = Localization.GetString("treeViewElementNewDamper");

        //Schema for mapping.
        public static string Mapping_SchemaName = "CutOpeningMappingDataSchema";
        /// <summary>
        /// Field name and documentation string that go together with Mapping_SchemaName.
        /// </summary>
        public static string Mapping_FieldName = "CutOpeningMappingDataField";
        public static string Mapping_Documentation = "Schema for CutOpening element types mapping";
        /// <summary>
        /// Fixed schema identity kept as a Guid object. Mapping_CodeID is a different identifier
        /// kept as a plain string.
        /// </summary>
        public static Guid Mapping_Persistance_GUID = new Guid("A490E546-E9B4-4E22-98D1-7A069B7724C8");
        public static string Mapping_CodeID = "E2D22849-8F60-47E6-906F-A97E8921A74A";

        //additional values for exporting
        public static double AdditionToInsulationM = 0.03280839895013123;
        public static double AdditionToInsulationI = 0.03280839895013123;
        public static double AdditionToOffsetM = 0.3280839895013123;
        public static double AdditionToOffsetI = 0.3280839895013123;

        //Cut Opening Form Version
        public static string CutOpeningXMLVersion = "1.0";

        /// <summary>
        /// Mutable default that callers can switch off at runtime.
        /// </summary>
        public static bool ShowOpeninghostByDefault = true;

        /// <summary>
        /// Family names carry an "M_" prefix, while the matching type (symbol) names below do not.
        /// Lookups must use the family name for the family and the symbol name for the type.
        /// </summary>
        public static string Rectangular_Face_Opening_RFA = "M_Rectangular Face Opening";
        public static string Round_Face_Opening_RFA = "M_Round Face Opening";

        public static string Rectangular_Face_Opening_SymbolName = "Rectangular Face Opening";
        public static string Round_Face_Opening_SymbolName = "Round Face Opening";

        /// <summary>
        /// Form identifiers. Each insert/modify form is paired with one sp_ parameter file and one
        /// grouping_ file listed below.
        /// </summary>
        public static string FormName_ReadElementsModless = "FormHtmlReader";
        public static string FormName_InsertModifyOpenings = "FormInsertModifyOpenings";
        public static string FormName_InsertModifyStructuralOpenings = "FormInsertModifyStructuralOpenings";
        public static string FormName_DampersConfiguration = "FormDampersConfiguration";
        public static string FormName_InsertModifyDampers = "FormInsertModifyDampers";

        /// <summary>
        /// Parameter-selection (sp_) and grouping XML file names, one pair per form: insert/modify
        /// openings, structural openings, damper configuration and insert/modify dampers.
        /// </summary>
        public static string File_sp_ParameterInsertModifyOpenings = "sp_InsertModifyOpenings.xml";
        public static string File_grouping_InsertModifyOpenings = "grouping_InsertModifyOpenings.xml";
        public static string File_sp_StructuralOpenings = "sp_StructuralOpenings.xml";
        public static string File_grouping_StructuralOpenings = "grouping_StructuralOpenings.xml";
        public static string File_sp_ParameterDampersConfiguration = "sp_DampersConfiguration.xml";
        public static string File_grouping_DampersConfiguration = "grouping_DampersConfiguration.xml";
        public static string File_sp_ParameterInsertModifyDampers = "sp_InsertModifyDampers.xml";
        public static string File_grouping_InsertModifyDampers = "grouping_InsertModifyDampers.xml";

        /// <summary>
        /// Turns an exclusion reason into a localized message by looking up a fixed resource key
        /// for each reason. Any reason without a case here, including values added to the enum
        /// later, yields an empty string instead of an exception, so callers can end up showing
        /// blank text.
        /// </summary>
        public static string GetExcludeReasonMessage(ExcludeReason excludeReason)
        {
            switch (excludeReason)
            {

                case ExcludeReason.IntersectingCylindrical:
                    return Localization.GetString("messageIntersectingCylindrical");
                case ExcludeReason.IntersectionNotFoundForLocationLine:
                    return Localization.GetString("messageIntersectionNotFoundForLocationLine");
                case ExcludeReason.NotSupportedHost:
                    return Localization.GetString("messageNotSupportedHost");
                case ExcludeReason.ParallelToLocationLine:
                    return Localization.GetString("messageParallelToLocationLine");
                case ExcludeReason.HostIsFaceWall:
                    return Localization.GetString("messageHostIsFaceWall");
                case ExcludeReason.IntersectingRuledFace:
                    return Localization.GetString("messageIntersectingIntersectingRuledFace");
                case ExcludeReason.IntersectingHorizontalHostNotVertical:
                    return Localization.GetString("messageIntersectingHorizontalHostNotVertical");
                case ExcludeReason.OpeningIsToSmall:
                    return Localization.GetString("messageOpeingIsToSmallByConfiguration");
                case ExcludeReason.NotSupportedCuttingElement:
                    return Localization.GetString("messageNotSupportedCuttingElement");
                case ExcludeReason.CutElementOffsetConfigNotFound:
                    return Localization.GetString("messageCutElementOffsetConfigNotFound");
                case ExcludeReason.DoesNotMeetInterferenceRequirements:
                    return Localization.GetString("messageDoesNotMeetInterferenceRequirements");
                case ExcludeReason.OffsetInterferenceJoinOpeningsSettingsNotFound:
                    return Localization.GetString("messageOffsetInterferenceJoinOpeningsSettingsNotFound");
                case ExcludeReason.NoInterferenceSettings:
                    return Localization.GetString("messageNoInterferenceSettings");
                case ExcludeReason.CuttingElementNotFound:
                    return Localization.GetString("messageElementNotFound");
                case ExcludeReason.UnexpectedErrorOccured:
                    return Localization.GetString("messageUnexpectedErrorWithErrorMessage");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Command identifiers that the two command-order builders place at the front of the
        /// context-menu order.
        /// </summary>
        public static string menuItemJoinOpenings = "commandJoinOpenings";
        public static string menuItemUnjoinOpenings = "commandUnjoinOpenings";
        public static string menuItemInsertUpdate = "menuItemInsertUpdate";
        public static string menuItemRecheckChanges = "menuItemRecheckChanges";

        /// <summary>
        /// Backing field for the lazily built set of cutting curve categories. It stays null until
        /// the property is first read.
        /// </summary>
        private static HashSet<int> _predefinedCuttingMepCurves = null;
        public static HashSet<int> PredefinedCuttingMepCurves
        {
            get
            {
                // Built on the first read and then returned as the same instance every time. A
                // caller that adds to or removes from the returned set changes it for every later
                // caller.
                if (_predefinedCuttingMepCurves == null)
                {
                    // Structural framing is included with the four MEP curve categories, so beams
                    // are treated as cutting curves. This set does not depend on PRO.
                    _predefinedCuttingMepCurves = new HashSet<int>
                    {
                        (int)BuiltInCategory.OST_CableTray,
                        (int)BuiltInCategory.OST_DuctCurves,
                        (int)BuiltInCategory.OST_PipeCurves,
                        (int)BuiltInCategory.OST_Conduit,
                        (int)BuiltInCategory.OST_StructuralFraming
                    };
                }

                return _predefinedCuttingMepCurves;
            }
        }

        /// <summary>
        /// Returns true only when catId is one of the five ids in PredefinedCuttingMepCurves. Any
        /// exception is swallowed and reported as false.
        /// </summary>
        public static bool IsCuttingMepCurve(int catId)
        {
            try
            {
                return PredefinedCuttingMepCurves.Any(c => c == catId);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Backing field for the full set of cutting categories, which is cached after its first
        /// build.
        /// </summary>
        private static HashSet<int> _predefinedCategoriesCutting = null;
        public static HashSet<int> PredefinedCategoriesCutting
        {
            get
            {
                if (_predefinedCategoriesCutting == null)
                {
                    _predefinedCategoriesCutting = new HashSet<int>();

                    // Ids are copied into a new set instead of reusing the curve set, so the
                    // fittings added below do not leak into PredefinedCuttingMepCurves.
                    foreach (var c in PredefinedCuttingMepCurves)
                    {
                        _predefinedCategoriesCutting.Add(c);
                    }

                    // PRO is checked only during this first build. If PRO is false on first
                    // access, the set keeps 5 ids. If PRO is true, the four fitting categories are
                    // added, giving 9 ids, and that result stays even if PRO changes later.
                    if (PRO)
                    {
                        foreach (var c in PredefinedFittingsCuttingCategories)
                        {
                            _predefinedCategoriesCutting.Add(c);
                        }
                    }
                }

                return _predefinedCategoriesCutting;
            }
        }

        /// <summary>
        /// Backing field for the cutting categories that also count duct and pipe insulation as
        /// cutters.
        /// </summary>
        private static HashSet<int> _predefinedCuttingCategoriesWithInsulations = null;
        public static HashSet<int> PredefinedCuttingCategoriesWithInsulations
        {
            get
            {
                if (_predefinedCuttingCategoriesWithInsulations == null)
                {
                    // Seven base ids: the five cutting curve categories plus duct and pipe
                    // insulation.
                    _predefinedCuttingCategoriesWithInsulations = new HashSet<int>
                    {
                        (int)BuiltInCategory.OST_CableTray,
                        (int)BuiltInCategory.OST_DuctCurves,
                        (int)BuiltInCategory.OST_PipeCurves,
                        (int)BuiltInCategory.OST_Conduit,
                        (int)BuiltInCategory.OST_DuctInsulations,
                        (int)BuiltInCategory.OST_PipeInsulations,
                        (int)BuiltInCategory.OST_StructuralFraming
                    };

                    // As in PredefinedCategoriesCutting, PRO is read only on the first build. The
                    // set ends with 7 ids without PRO and 11 ids with it.
                    if (PRO)
                    {
                        foreach (var c in PredefinedFittingsCuttingCategories)
                        {
                            _predefinedCuttingCategoriesWithInsulations.Add(c);
                        }
                    }
                }

                return _predefinedCuttingCategoriesWithInsulations;
            }
        }

        /// <summary>
        /// Backing field for the four MEP fitting categories. These do not depend on PRO; only the
        /// sets that merge them in do.
        /// </summary>
        private static HashSet<int> _predefinedFittingsCuttingCategories = null;
        public static HashSet<int> PredefinedFittingsCuttingCategories
        {
            get
            {
                if (_predefinedFittingsCuttingCategories == null)
                {
                    _predefinedFittingsCuttingCategories = new HashSet<int>
                    {
                        (int)BuiltInCategory.OST_PipeFitting,
                        (int)BuiltInCategory.OST_DuctFitting,
                        (int)BuiltInCategory.OST_CableTrayFitting,
                        (int)BuiltInCategory.OST_ConduitFitting
                    };
                }

                return _predefinedFittingsCuttingCategories;
            }
        }

        /// <summary>
        /// Extension form of the fitting test. A null element or an element without a category
        /// returns false before any id is read, and exceptions also give false.
        /// </summary>
        public static bool IsFittingCuttingElement(this Element e)
        {
            try
            {
                if (e?.Category != null)
                {
                    return IsFittingCuttingElement(e.Category.Id.IntegerValue);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// True only for pipe, duct, cable tray and conduit fitting category ids.
        /// </summary>
        public static bool IsFittingCuttingElement(int catId)
        {
            try
            {
                return (PredefinedFittingsCuttingCategories.Any(c => c == catId));
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Built eagerly at type initialization and independent of PRO. It holds the four MEP curve
        /// categories plus duct accessories, and unlike the cutting sets it has no structural
        /// framing.
        /// </summary>
        public static HashSet<int> PredefinedCategoriesCuttingWithDuckAccesories = new HashSet<int>()
        {
            (int)BuiltInCategory.OST_CableTray,
            (int)BuiltInCategory.OST_DuctCurves,
            (int)BuiltInCategory.OST_PipeCurves,
            (int)BuiltInCategory.OST_Conduit,
            (int)BuiltInCategory.OST_DuctAccessory
        };

        /// <summary>
        /// Only duct curves can cut for damper placement, so pipes, trays and conduits are left
        /// out.
        /// </summary>
        public static HashSet<int> PredefinedCategoriesCuttingForDampers = new HashSet<int>()
        {
            (int)BuiltInCategory.OST_DuctCurves
        };

        /// <summary>
        /// Framing and structural columns, and also the plain OST_Columns category.
        /// IsHostStructuralFramingElement does not accept that last category.
        /// </summary>
        public static HashSet<int> PredefinedStructuralFramingCategoriesCutting = new HashSet<int>
        {
            (int)BuiltInCategory.OST_StructuralFraming,//beams
            (int)BuiltInCategory.OST_StructuralColumns,
            (int)BuiltInCategory.OST_Columns
        };

        /// <summary>
        /// Builds a new set on each call, so PRO is read every time, unlike the cached sets.
        /// Floors, roofs, ceilings and walls are always included. When PRO or exported is true,
        /// structural framing, structural columns and structural foundations are added, so the set
        /// grows from 4 ids to 7.
        /// </summary>
        public static HashSet<int> PredefinedHostCategoriesToCut(bool exported = false)
        {
            
            var list = new HashSet<int>()
            {
                (int)BuiltInCategory.OST_Floors,
                (int)BuiltInCategory.OST_Roofs,
                (int)BuiltInCategory.OST_Ceilings,
                (int)BuiltInCategory.OST_Walls
            };
            if (PRO || exported)
            {
                // The column categories are copied into the fresh set, so later changes to the
                // returned set never reach PredefinedColumnCategoriesToCut.
                foreach (var id in PredefinedColumnCategoriesToCut())
                {
                    list.Add(id);
                }

                list.Add((int)BuiltInCategory.OST_StructuralFoundation);
            }
            return list;
        }

        /// <summary>
        /// Returns a new two-id set on every call, so callers may change the result freely.
        /// </summary>
        public static HashSet<int> PredefinedColumnCategoriesToCut()
        {
            return new HashSet<int>
            {
                (int) BuiltInCategory.OST_StructuralFraming,
                (int) BuiltInCategory.OST_StructuralColumns
            };
        }

        /// <summary>
        /// True when the element's category is structural framing or structural columns. A null
        /// element or a null category returns false, and exceptions are swallowed.
        /// </summary>
        public static bool IsHostStructuralFramingElement(Element e)
        {
            try
            {
                if (e?.Category != null)
                {
                    return PredefinedColumnCategoriesToCut().Any(c => c == e.Category.Id.IntegerValue);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// List of predefined host categories to cut.
        /// </summary>
        public static List<int> PredefinedHostCategoriesToCutList = new List<int>()
        {
            (int)BuiltInCategory.OST_Floors,
            (int)BuiltInCategory.OST_Roofs,
            (int)BuiltInCategory.OST_Ceilings,
            (int)BuiltInCategory.OST_Walls
        };

        /// <summary>
        /// Horizontal hosts are floors, roofs and ceilings. Walls, the fourth base host, are left
        /// out.
        /// </summary>
        public static HashSet<int> PredefinedHorizontalHostCategotries = new HashSet<int>()
        {
            (int)BuiltInCategory.OST_Floors,
            (int)BuiltInCategory.OST_Roofs,
            (int)BuiltInCategory.OST_Ceilings
        };

        /// <summary>
        /// List of BuiltIn parameters that need to be read from elements.
        /// </summary>
        public static List<BuiltInParameter> BuiltinForReadElements = new List<BuiltInParameter>()
        {
            BuiltInParameter.ALL_MODEL_MARK,
            (BuiltInParameter)(-1114240),
            BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM,
            BuiltInParameter.RBS_SYSTEM_NAME_PARAM,
            (BuiltInParameter)(-1140333),
            (BuiltInParameter)(-1001405),
            (BuiltInParameter)(-1002107),
            BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS,
            BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE,
            (BuiltInParameter)(-1012100)
        };

        /// <summary>
        /// Holds the same ten entries in the same order as BuiltinForReadElements, but as a
        /// separate list instance, so a change to one list does not show up in the other.
        /// </summary>
        public static List<BuiltInParameter> ReadElementsPredefinedParameters = new List<BuiltInParameter>()
        {
            BuiltInParameter.ALL_MODEL_MARK,
            (BuiltInParameter)(-1114240),
            BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM,
            BuiltInParameter.RBS_SYSTEM_NAME_PARAM,
            (BuiltInParameter)(-1140333),
            (BuiltInParameter)(-1001405),
            (BuiltInParameter)(-1002107),
            BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS,
            BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE,
            (BuiltInParameter)(-1012100)
        };

        /// <summary>
        /// Backing field for the categories that count as MEP openings, cached after the first
        /// read.
        /// </summary>
        private static HashSet<int> _mepOpeningCategories = null;
        public static HashSet<int> MepOpeningCategories
        {
            get
            {
                if (_mepOpeningCategories == null)
                {
                    // Generic models are always openings. Structural connections are added only
                    // when PRO is true at the first read, giving 1 id or 2, and the result is then
                    // kept for the life of the process.
                    _mepOpeningCategories = new HashSet<int>
                    {
                        (int)BuiltInCategory.OST_GenericModel
                    };

                    if (PRO)
                    {
                        _mepOpeningCategories.Add((int)BuiltInCategory.OST_StructConnections);
                    }
                }

                return _mepOpeningCategories;
            }
        }

        /// <summary>
        /// Tests membership in the cached MEP opening set. The answer therefore depends on the PRO
        /// value at that set's first build, not on PRO's current value.
        /// </summary>
        public static bool IsMepOpening(int catId)
        {
            try
            {
                return MepOpeningCategories.Any(c => c == catId);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Window and door categories, which the structural opening commands treat as openings.
        /// </summary>
        public static HashSet<int> StructuralOpeningCategories = new HashSet<int>
        {
            (int)BuiltInCategory.OST_Windows,
            (int)BuiltInCategory.OST_Doors,
        };
        
        /// <summary>
        /// Duct accessories are the only category treated as dampers.
        /// </summary>
        public static HashSet<int> DamperCategories = new HashSet<int>
        {
            (int)BuiltInCategory.OST_DuctAccessory
        };

        /// <summary>
        /// A missing element, category or id becomes -1. That value is in neither opening set, so
        /// the result is false instead of an exception.
        /// </summary>
        public static bool IsAnyValidOpening(Element e)
        {
            try
            {
                return IsAnyValidOpening(e?.Category?.Id?.IntegerValue ?? -1);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Accepts either an MEP opening category (cached, PRO dependent) or a window or door
        /// category.
        /// </summary>
        public static bool IsAnyValidOpening(int catId)
        {
            try
            {
                return MepOpeningCategories.Any(c => c == catId) || StructuralOpeningCategories.Any(c => c == catId);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Takes the base command order from GlobalConstants, with null replaced by an empty list,
        /// and puts the opening commands in front. The result begins with agree, undo, separator,
        /// join, unjoin, separator, followed by the base commands.
        /// </summary>
        public static List<string> GetMainElementCommandsOrderWithElementViewControl()
        {
            var orderList = GlobalConstants.GetMainElementCommandsOrderWithElementViewControl();
            if (orderList == null) orderList = new List<string>();
            orderList.InsertRange(0, GetInsertModifyOpeningCommandOrder());
            return orderList;
        }

        /// <summary>
        /// Same assembly as the method above, but the seven structural commands go in front,
        /// starting with insert/update and recheck.
        /// </summary>
        public static List<string> GetMainElementCommandsOrderForStructuralOpeningsWithElementViewControl()
        {
            var orderList = GlobalConstants.GetMainElementCommandsOrderWithElementViewControl();
            if (orderList == null) orderList = new List<string>();
            orderList.InsertRange(0, GetInsertModifyStructuralOpeningCommandOrder());
            return orderList;
        }

        /// <summary>
        /// Returns a fresh list of seven entries. Separators set the insert/update item and the
        /// recheck item apart from the join/unjoin pair.
        /// </summary>
        public static List<string> GetInsertModifyStructuralOpeningCommandOrder()
        {
            return new List<string>()
            {
                menuItemInsertUpdate,
                GlobalConstants.menuItem_Separator,
                menuItemRecheckChanges,
                GlobalConstants.menuItem_Separator,
                menuItemJoinOpenings,
                menuItemUnjoinOpenings,
                GlobalConstants.menuItem_Separator
            };
        }

        /// <summary>
        /// Returns a fresh list of six entries. The agree and undo items come before the
        /// join/unjoin pair, and separators split the groups.
        /// </summary>
        public static List<string> GetInsertModifyOpeningCommandOrder()
        {
            return new List<string>()
            {
                GlobalConstants.menuItemAgreeWithChanges4TreeView,
                GlobalConstants.menuItemUndoChanges4TreeView,
                GlobalConstants.menuItem_Separator,
                menuItemJoinOpenings,
                menuItemUnjoinOpenings,
                GlobalConstants.menuItem_Separator
            };
        }

        /// <summary>
        /// The angle is compared against PI/4, so it must be in radians. Example: 0.5 stays valid,
        /// while 0.8 is rejected because it is above about 0.785. Exactly PI/4 and any negative
        /// angle pass, and NaN also passes because the comparison is false.
        /// </summary>
        public static bool IsValidAngleBetweenIntersectingHostAndCuttingElement(double angle)
        {
            bool isValid = true;
            if (angle > (System.Math.PI / 4))
            {
              isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Returns a new list on each call, and AdditionalModelOpeningColumns relies on that when
        /// it appends to it. With PRO the list has 12 names, including depth offset and the four
        /// defined-size columns. Without PRO it has 7 names.
        /// </summary>
        public static List<string> AdditionalHtmlOpeningColumns()
        {
            return PRO
                ? new List<string>()
                {
                    // Default columns
                    ColumnName_CutOffset, // index 1
                    ColumnName_DepthOffset, // index 2

                    // Additional columns
                    ColumnName_OpeningShape, // index 3
                    ColumnName_AdditionalTopCutOffset, // index 4
                    ColumnName_AdditionalBottomCutOffset, // index 5
                    ColumnName_Marking,// index 6
                    ColumnName_ElevationCalculationSystem,// index 7
                    ColumnName_ElevationCalculationPosition,// index7,5

                    // Defined size columns
                    ColumnName_OpeningDimensionsType, // index 8
                    ColumnName_OpeningDiameter, // index 9
                    ColumnName_OpeningWidth, // index 10
                    ColumnName_OpeningHeight, // index 11
                }
                : new List<string>()
                {
                    // Default columns
                    ColumnName_CutOffset, // index 1

                    // Additional columns
                    ColumnName_OpeningShape, // index 2
                    ColumnName_AdditionalTopCutOffset, // index 3
                    ColumnName_AdditionalBottomCutOffset,// index 4
                    ColumnName_Marking,// index 5
                    ColumnName_ElevationCalculationSystem,// index 6
                    ColumnName_ElevationCalculationPosition,// index 6,5
                };
        }

        /// <summary>
        /// Offset-driven variant. With PRO it keeps the dimensions-type column but leaves out
        /// diameter, width and height, giving 9 names. Without PRO it matches the 7 names of
        /// AdditionalHtmlOpeningColumns.
        /// </summary>
        public static List<string> AdditionalHtmlOpeningColumnsByOffset()
        {
            return PRO
                ? new List<string>()
                {
                    // Default columns
                    ColumnName_CutOffset, // index 1
                    ColumnName_DepthOffset, // index 2

                    // Additional columns
                    ColumnName_OpeningShape, // index 3
                    ColumnName_AdditionalTopCutOffset, // index 4
                    ColumnName_AdditionalBottomCutOffset, // index 5
                    ColumnName_Marking,// index 6
                    ColumnName_ElevationCalculationSystem,// index 7
                    ColumnName_ElevationCalculationPosition,// index7,5
                    
                    ColumnName_OpeningDimensionsType, // index 8
                }
                : new List<string>()
                {
                    // Default columns
                    ColumnName_CutOffset, // index 1

                    // Additional columns
                    ColumnName_OpeningShape, // index 2
                    ColumnName_AdditionalTopCutOffset, // index 3
                    ColumnName_AdditionalBottomCutOffset,// index 4
                    ColumnName_Marking,// index 5
                    ColumnName_ElevationCalculationSystem,// index 6
                    ColumnName_ElevationCalculationPosition, // index 6,5
                };
        }

        /// <summary>
        /// Defined-size variant. It leaves out the cut offset and the additional top and bottom
        /// offsets, because the size is given directly. With PRO it has 9 names. Without PRO it has
        /// 5 names and, unlike the other non-PRO lists, includes depth offset.
        /// </summary>
        public static List<string> AdditionalHtmlOpeningColumnsDefinedSize()
        {
            return PRO
                ? new List<string>()
                {
                    // Additional columns
                    ColumnName_DepthOffset, // index 2
                    ColumnName_OpeningShape, // index 3
                    ColumnName_Marking,// index 6
                    ColumnName_ElevationCalculationSystem,// index 7
                    ColumnName_ElevationCalculationPosition,// index 7,5

                    // Defined size columns
                    ColumnName_OpeningDimensionsType, // index 8
                    ColumnName_OpeningDiameter, // index 9
                    ColumnName_OpeningWidth, // index 10
                    ColumnName_OpeningHeight, // index 11
                }
                : new List<string>()
                {
                    // Additional columns
                    ColumnName_DepthOffset,
                    ColumnName_OpeningShape, // index 2
                    ColumnName_Marking,// index 5
                    ColumnName_ElevationCalculationSystem,// index 6
                    ColumnName_ElevationCalculationPosition,// index 6,5
                };
        }

        /// <summary>
        /// Columns is used in Insert/Modify openings form
        /// </summary>
        public static List<string> AdditionalModelOpeningColumns()
        {
            // Works on the fresh list from AdditionalHtmlOpeningColumns, so appending here never
            // changes another caller's list.
            var list = AdditionalHtmlOpeningColumns();

            // The calculated elevation and opening level are added after all the HTML columns.
            // This gives 14 names with PRO and 9 without.
            list.Add(ColumnName_CalculatedElevation);

            list.Add(ColumnName_OpeningLevel);

            return list;
        }

        /// <summary>
        /// Starts from the model columns and removes the three explicit size columns. RemoveAll
        /// does nothing when a name is missing, so without PRO the 9 names stay as they are, and
        /// with PRO the 14 drop to 11.
        /// </summary>
        public static List<string> AdditionalRevisionOpeningColumns()
        {
            var list = AdditionalModelOpeningColumns();
            list.RemoveAll(x => x == ColumnName_OpeningDiameter);
            list.RemoveAll(x => x == ColumnName_OpeningWidth);
            list.RemoveAll(x => x == ColumnName_OpeningHeight);
            return list;
        }

        /// <summary>
        /// These six names are returned as read-only. The dimensions-type name is in this list even
        /// though the non-PRO column lists never contain it.
        /// </summary>
        public static List<string> ReadOnlyModelOpeningColumns()
        {
            return new List<string>()
            {
                ColumnName_OpeningShape,
                ColumnName_OpeningDimensionsType,
                ColumnName_ElevationCalculationSystem,
                ColumnName_ElevationCalculationPosition,
                ColumnName_CalculatedElevation,
                ColumnName_OpeningLevel
            };
        }

        /// <summary>
        /// One "Common" group whose order is Category, Level, Family, Type.
        /// </summary>
        public static Dictionary<string, List<string>> DefaultInitialGrouping()
        {
            var grouping = new Dictionary<string, List<string>>() { { "Common", new List<string>() } };

            grouping["Common"].Add("Category");
            grouping["Common"].Add("Level");
            grouping["Common"].Add("Family");
            grouping["Common"].Add("Type");

            return grouping;
        }

        /// <summary>
        /// Same four fields as DefaultInitialGrouping, but Level comes first.
        /// </summary>
        public static Dictionary<string, List<string>> DefaultInitialStructuralGrouping()
        {
            var grouping = new Dictionary<string, List<string>>() { { "Common", new List<string>() } };

            grouping["Common"].Add("Level");
            grouping["Common"].Add("Category");
            grouping["Common"].Add("Family");
            grouping["Common"].Add("Type");

            return grouping;
        }

        /// <summary>
        /// Builds the two default insulation parameters: thickness stored as Double and type stored
        /// as String. Each one records its built-in enum, the int form of that enum as ParameterId,
        /// and the insulation group.
        /// </summary>
        public static List<ParameterInfo> DefaultInitialOpeningsParameters()
        {
            var parameterList = new List<ParameterInfo>();

            var parameterInfo = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS), StorageType.Double);
            parameterInfo.ParameterId = (int)BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS;
            parameterInfo.BuiltinParam = BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS;
            parameterInfo.ParameterGroup = GroupTypeId.Insulation;

            // Only the display label of the group is guarded. If the label lookup fails, Group
            // stays unset but the parameter is still added.
            try
            {
                parameterInfo.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Insulation);
            }
            catch { }

            parameterList.Add(parameterInfo);

            parameterInfo = new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE), StorageType.String);
            parameterInfo.ParameterId = (int)BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE;
            parameterInfo.BuiltinParam = BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE;
            parameterInfo.ParameterGroup = GroupTypeId.Insulation;

            try
            {
                parameterInfo.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Insulation);
            }
            catch { }

            parameterList.Add(parameterInfo);

            return parameterList;
        }

        /// <summary>
        /// The only default for structural openings is the mark parameter.
        /// </summary>
        public static List<ParameterInfo> DefaultInitialStructuralOpeningsParameters()
        {
            var list = new List<ParameterInfo>
            {
                ParameterInfo.GetMarkParameterInfo()
            };

            return list;
        }

        /// <summary>
        /// A single default damper parameter, identified by a raw built-in value. Unlike in
        /// DefaultInitialOpeningsParameters, the group-label lookup is not guarded, so a failure
        /// there throws to the caller.
        /// </summary>
        public static List<ParameterInfo> DefaultInitialDampersParameters()
        {
            var parameterList = new List<ParameterInfo>();

            var parameterInfo = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1150434)), StorageType.String);
            parameterInfo.ParameterId = -1150434;
            parameterInfo.BuiltinParam = (BuiltInParameter)(-1150434);
            parameterInfo.Group = LabelUtils.GetLabelForGroup(GroupTypeId.Insulation);

            parameterList.Add(parameterInfo);

            return parameterList;
        }

        /// <summary>
        /// Damper configuration grouping has no Level field, only Category, Family and Type under
        /// "Common".
        /// </summary>
        public static Dictionary<string, List<string>> DefaultInitialDampersConfigurationGrouping()
        {
            var grouping = new Dictionary<string, List<string>>() { { "Common", new List<string>() } };

            grouping["Common"].Add("Category");
            grouping["Common"].Add("Family");
            grouping["Common"].Add("Type");

            return grouping;
        }

        /// <summary>
        /// One default parameter, identified by a raw built-in value and grouped under Identity
        /// Data. The label lookups are not guarded.
        /// </summary>
        public static List<ParameterInfo> DefaultInitialDampersConfigurationParameters()
        {
            var parameterList = new List<ParameterInfo>();

            var parameterInfo = new ParameterInfo(LabelUtils.GetLabelFor((BuiltInParameter)(-1001206)), StorageType.String);
            parameterInfo.BuiltinParam = (BuiltInParameter)(-1001206);
            parameterInfo.ParameterId = -1001206;

            parameterInfo.Group = LabelUtils.GetLabelForGroup(GroupTypeId.IdentityData);

            parameterList.Add(parameterInfo);

            return parameterList;
        }

        /// <summary>
        /// Sorts pipe system types into opening categories. The four fire-protection types become
        /// PipesFireProtection; domestic hot and cold water become PipesPlumbing; sanitary and vent
        /// become PipesSanitary; hydronic supply and return become PipesHydronic. Undefined, other,
        /// fitting and global become PipesOther, and any other value gives None.
        /// </summary>
        public static ElementCategory GetElementCategoryEnumByPipingSystemType(PipeSystemType pipeSystemType)
        {
            switch (pipeSystemType)
            {
                case PipeSystemType.FireProtectWet:
                case PipeSystemType.FireProtectDry:
                case PipeSystemType.FireProtectPreaction:
                case PipeSystemType.FireProtectOther:
                    {
                        return ElementCategory.PipesFireProtection;
                    }
                case PipeSystemType.DomesticHotWater:
                case PipeSystemType.DomesticColdWater:
                    {
                        return ElementCategory.PipesPlumbing;
                    }
                case PipeSystemType.Sanitary:
                case PipeSystemType.Vent:
                    {
                        return ElementCategory.PipesSanitary;
                    }
                case PipeSystemType.SupplyHydronic:
                case PipeSystemType.ReturnHydronic:
                    {
                        return ElementCategory.PipesHydronic;
                    }
                case PipeSystemType.UndefinedSystemType:
                case PipeSystemType.OtherPipe:
                case PipeSystemType.Fitting:
                case PipeSystemType.Global:
                    {
                        return ElementCategory.PipesOther;
                    }
                default:
                    return ElementCategory.None;
            }
        }

        /// <summary>
        /// Classifies a cutting element by checking, in this order, pipe, duct, cable tray, conduit
        /// and then framing. For each check, either the element's runtime type or its category id
        /// (curve or fitting) is enough, except for framing, where both must match. A null oElement
        /// gives None.
        /// </summary>
        public static ElementCategory GetElementCategoryEnumByPelreLiaCutElement(CuttingElement element, OpeningShape openingForm)
        {
            if (element.oElement != null)
            {
                int id = -1;

                try
                {
                    // If the category is missing or cannot be read, id stays -1, and only the
                    // runtime-type checks can still match.
                    id = element.oElement.Category.Id.IntegerValue;
                }
                catch { }

                if (element.oElement is Pipe
                    || id == (int)BuiltInCategory.OST_PipeCurves
                    || id == (int)BuiltInCategory.OST_PipeFitting)
                {
                    // Pipes and pipe fittings are sorted further by their piping system type
                    // through GetElementCategoryEnumByPipingSystemType, so a domestic cold water
                    // pipe becomes PipesPlumbing.
                    return GetElementCategoryEnumByPipingSystemType(MepSystemUtils.GetPipeSystemType(element.oElement));
                }
                if (element.oElement is Mechanical.Duct
                    || id == (int)BuiltInCategory.OST_DuctCurves
                    || id == (int)BuiltInCategory.OST_DuctFitting)
                {
                    try
                    {
                        // The element's stored profile shape decides the duct category.
                        // Rectangular, round and oval map to their own categories, and any other
                        // valid profile counts as rectangular.
                        var profileShape = (ConnectorProfileType)element.ProfileShape;

                        if (profileShape != ConnectorProfileType.Invalid)
                        {
                            switch (profileShape)
                            {
                                case ConnectorProfileType.Rectangular:
                                    return ElementCategory.RectangularDuct;
                                case ConnectorProfileType.Round:
                                    return ElementCategory.RoundDuct;
                                case ConnectorProfileType.Oval:
                                    return ElementCategory.OvalDuct;
                                default:
                                    return ElementCategory.RectangularDuct;
                            }
                        }
                    }
                    catch { }

                    // some fail
                    if (openingForm == OpeningShape.Rectangle)
                    {
                        // Reached when the profile shape is Invalid or could not be read. The
                        // requested opening form then decides: Rectangle gives RectangularDuct,
                        // and every other form gives RoundDuct.
                        return ElementCategory.RectangularDuct;
                    }
                    return ElementCategory.RoundDuct;
                }
                if (element.oElement is CableTray
                    || id == (int)BuiltInCategory.OST_CableTray
                    || id == (int)BuiltInCategory.OST_CableTrayFitting)
                {
                    return ElementCategory.CableTrays;
                }
                if (element.oElement is Conduit
                    || id == (int)BuiltInCategory.OST_Conduit
                    || id == (int)BuiltInCategory.OST_ConduitFitting)
                {
                    return ElementCategory.Conduits;
                }
                // Only family-instance framing counts as a beam. A family instance in another
                // category falls through to None.
                if (element.oElement is FamilyInstance // structural frames
                    && id == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    return ElementCategory.Beams;
                }
                // Direct shapes placed in the framing category are also treated as beams.
                if (element.oElement is DirectShape
                    && id == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    return ElementCategory.Beams;
                }
            }

            return ElementCategory.None;
        }

        /// <summary>
        /// Round-section categories (round ducts, every pipe category and conduits) allow Round
        /// first and then Rectangle. Rectangular and oval ducts, cable trays, beams, None and any
        /// other value allow only Rectangle. Example: Conduits returns [Round, Rectangle], and
        /// OvalDuct returns [Rectangle].
        /// </summary>
        public static List<OpeningShape> GetAvailableShapesForElementCategory(ElementCategory category)
        {
            try
            {
                switch (category)
                {
                    case ElementCategory.RoundDuct:
                    case ElementCategory.PipesFireProtection:
                    case ElementCategory.PipesPlumbing:
                    case ElementCategory.PipesSanitary:
                    case ElementCategory.PipesHydronic:
                    case ElementCategory.Conduits:
                    case ElementCategory.PipesOther:
                        return new List<OpeningShape>()
                        {
                            OpeningShape.Round,
                            OpeningShape.Rectangle
                        };
                    case ElementCategory.RectangularDuct:
                    case ElementCategory.OvalDuct:
                    case ElementCategory.CableTrays:
                    case ElementCategory.Beams:
                        return new List<OpeningShape>()
                        {
                            OpeningShape.Rectangle
                        };
                    default:
                        return new List<OpeningShape>()
                        {
                            OpeningShape.Rectangle
                        };
                }
            }
            catch
            {
            }

            // Fallback after a swallowed exception, matching the default case: rectangle only.
            return new List<OpeningShape>()
            {
                OpeningShape.Rectangle
            };
        }

        /// <summary>
        /// Four legend entries that pair a grid row color with its localized meaning: added,
        /// deleted, position changed and dimension changed.
        /// </summary>
        public static List<ColorValue> LegendColorValues()
        {
            return new List<ColorValue>()
            {
                new ColorValue(GlobalColorValues.VirtualRowColor, Localization.GetString("buttonAdd"), ""),
                new ColorValue(GlobalColorValues.Red, Localization.GetString("globalCaptionDelete"), ""),
                new ColorValue(GlobalColorValues.Changed, Localization.GetString("globalCaptionChangePosition"), ""),
                new ColorValue(GlobalColorValues.SoftBlue, Localization.GetString("globalCaptionChangeDimension"), "")
            };
        }

        /// <summary>
        /// Only a Round profile gives a round opening. Rectangular, oval or any other shape
        /// returned by HangersManager.GetShape gives a rectangular opening.
        /// </summary>
        public static OpeningShape GetMepCurveOpeningShape(Element element)
        {
            var shape = HangersManager.GetShape(element, false);

            if (shape != ConnectorProfileType.Round)
            {
                return OpeningShape.Rectangle;
            }

            return OpeningShape.Round;
        }

        /// <summary>
        /// Walks the values of T in declaration order and returns the first value whose name or
        /// description exactly equals the input, with case counted. Example: "Round" matches
        /// OpeningShape.Round through ToString. On no match, theEnum keeps default(T) and the
        /// method returns false.
        /// </summary>
        public static bool EnumTryParse<T>(string input, out T theEnum)
        {
            theEnum = default(T);
            // Enum.GetValues sits outside the try, so a T that is not an enum throws an
            // ArgumentException instead of returning false.
            foreach (Enum e in (Enum.GetValues(typeof(T))))
            {
                try
                {
                    // A failure while reading one value's description is swallowed and the loop
                    // moves to the next value, so one bad value does not stop the search.
                    if (e.ToString() == input || EvmeVik.Revit.Extentions.Common.Enums.EnumHelper.GetDescription(e) == input)
                    {
                        theEnum = (T)(Convert.ChangeType(e, typeof(T)));
                        return true;
                    }
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// Gathers every parameter name the add-in sets itself, so these names can be kept apart
        /// from user-chosen parameters. It adds the 21 single names first and then the split
        /// multi-language names.
        /// </summary>
        public static List<string> GetReservedDimensionsNames()
        {
            var parameterList = new List<string>();

            parameterList.Add(ParameterName_Slope);
            parameterList.Add(ParameterName_Rotate);
            parameterList.Add(ParameterName_FaceOffset);
            // The three dimension names come from Localization, so the reserved names follow the
            // UI language that was active at static initialization.
            parameterList.Add(D_ParameterName);
            parameterList.Add(b_ParameterName);
            parameterList.Add(h_ParameterName);
            parameterList.Add(ParameterName_DepthOffset);
            parameterList.Add(ParameterName_Additional_Top_Cut_Offset);
            parameterList.Add(ParameterName_Additional_Bottom_Cut_Offset);
            parameterList.Add(ParameterName_Host);
            parameterList.Add(ParameterName_SystemClassification);
            parameterList.Add(ParameterName_SystemType);
            parameterList.Add(ParameterName_SystemName);
            parameterList.Add(ParameterName_ServiceType);
            parameterList.Add(ParameterName_OpeningMark);
            parameterList.Add(ParameterName_OpeningShape);
            parameterList.Add(ParameterName_OpeningElevation);
            parameterList.Add(ParameterName_OpeningLevel);
            parameterList.Add(ParameterName_DateCreated);
            parameterList.Add(ParameterName_ConfigurationName);
            parameterList.Add(ParameterName_InsertedBy);

            //depth offsets
            parameterList.AddRange(ParameterName_Depth.Split(';'));
            // Splitting on ';' turns each multi-language field into its separate variants. The
            // depth and cut-offset fields each give five entries.
            parameterList.AddRange(ParameterName_CutOffset.Split(';'));
            parameterList.AddRange(ParameterName_CutOffset.Split(';'));

            // Approval Opening
            parameterList.AddRange(ExportedOpeningApproval.ApprovalParameterNames);

            // Returns a fresh list, so callers may add to it or filter it without affecting later
            // calls.
            return parameterList;
        }


    }
}
