/*
 * Prepares DataTable rows that feed opening grids, and reads data back from grids and rows. Each
 * Add...Data entry point first makes sure its set of string columns exists, then walks the rows.
 * It stamps every row that resolves to element info with a fresh pseudo UID and its pair GUID, and
 * fills cutting-element rows with display strings taken from the ElementPair. The main-openings
 * path then overwrites some of those strings from parameters of an existing opening. The other
 * helpers look up distinct pair GUIDs, the first row of given element types, or the pairs
 * themselves. They swallow exceptions and return an empty list or null.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Utils.NumbersConvertor;
using EvmeVik.Common.Utils.Units;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.OpeningElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Views;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.UnitUtilities;
using EvmeVik.Units;
using EvmeVik.Utilities;

using Autodesk.Revit.DB;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper
{
    public static class TableBuilderExtensions
    {
        #region Reader/Modificator

        /// <summary>
        /// Добавить заданные далее колонки, если они еще не добавлены.
        /// </summary>
        public static void AddReadHtmlMainOpeningsData(DataTable dt, Document doc)
        {
            if (dt == null)
            {
                return;
            }

            // Creates both GUID columns and all caption columns before any row is written, because
            // assigning to a missing column throws.
            AddReaderAdditionalColumns(dt);

            // An empty table only gains the columns.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow r in dt.Rows)
                {
                    var elementInfo = BidDataUtils.GetElementInfoFromDataGridRow(r);
                        
                    if (elementInfo != null)
                    {
                        // A new GUID is generated on every call, so running this method again
                        // gives each row a different pseudo UID than before.
                        r["COPseudoUID"] = Guid.NewGuid().ToString();
                        // Expects every row with element info to carry an ElementPair as
                        // AdditionalData; otherwise the as-cast yields null, reading PairGuid
                        // throws, and the whole method stops there.
                        r[GlobalParametersOpenings.ColumnName_PairGuid] = (elementInfo.AdditionalData as ElementPair).PairGuid;

                        // Only rows whose additional element is a CuttingElement get caption
                        // values; other rows keep just the two GUIDs.
                        if ((elementInfo.AdditionalElement as CuttingElement) != null)
                        {
                            var additionalData = elementInfo.AdditionalData as ElementPair;
                            var cuttingElement = elementInfo.AdditionalElement as CuttingElement;
                            if (cuttingElement != null && additionalData != null)
                            {
                                FillGeneralOpeningsData(doc, r, additionalData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Добавить заданные далее колонки, если они еще не добавлены.
        /// </summary>
        public static void AddStructuralOpeningsData(DataTable dt, Document doc)
        {
            if (dt == null)
            {
                return;
            }

            // Structural rows get only the GUID columns, and no caption values are filled for
            // them.
            AddGuidsAdditionalColumns(dt);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow r in dt.Rows)
                {
                    var elementInfo = BidDataUtils.GetElementInfoFromDataGridRow(r);

                    if (elementInfo != null)
                    {
                        r["COPseudoUID"] = Guid.NewGuid().ToString();
                        r[GlobalParametersOpenings.ColumnName_PairGuid] = (elementInfo.AdditionalData as ElementPair).PairGuid;
                    }
                }
            }
        }

        /// <summary>
        /// Добавить заданные далее колонки, если они еще не добавлены.
        /// </summary>
        public static void AddMainOpeningsData(DataTable dt, Document doc)
        {
            if (dt == null)
            {
                return;
            }

            // Adds all reader columns plus calculated elevation and opening level, which only this
            // path writes.
            AddModifyAdditionalColumns(dt);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow r in dt.Rows)
                {
                    var elementInfo = BidDataUtils.GetElementInfoFromDataGridRow(r);
                    if (elementInfo != null)
                    {
                        r["COPseudoUID"] = Guid.NewGuid().ToString();
                        r[GlobalParametersOpenings.ColumnName_PairGuid] = (elementInfo.AdditionalData as ElementPair).PairGuid;

                        if ((elementInfo.AdditionalElement as CuttingElement) != null)
                        {
                            var additionalData = elementInfo.AdditionalData as ElementPair;
                            var cuttingElement = elementInfo.AdditionalElement as CuttingElement;
                            if (cuttingElement != null && additionalData != null)
                            {
                                // Order matters here. Captions are first filled from the pair's
                                // settings. For a valid existing opening they are then overwritten
                                // by the opening's own parameter values. Finally, the elevation is
                                // written again from the opening.
                                FillGeneralOpeningsData(doc, r, additionalData);
                                if (GlobalParametersOpenings.IsAnyValidOpening(additionalData.oElement))
                                {
                                    RefillModifyOpeningsDataByOpening(r, additionalData);
                                }
                                FillModifyOpeningData(doc, r, additionalData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the pair's settings into display strings: enum values go through GetDescription,
        /// and lengths are converted from API units to the document's visible length format. Any
        /// cell this method skips keeps its earlier value, which for a freshly added column is
        /// DBNull.
        /// </summary>
        public static void FillGeneralOpeningsData(Document doc, DataRow r, ElementPair pair)
        {
            r["globalCaptionOpeningShape"] = pair.CurrentElementForm.GetDescription();
            r["globalCaptionOpeningDimensionsType"] = pair.OpeningDimensionsType.GetDescription();
            r["globalCaptionCutOffset"] = pair.CutOffset.ConvertLengthFromApiToVisibleStringValue(doc);
            // Depth offset is written only when the cutting element is a beam.
            if (pair.CuttingElement.ElementCategory == ElementCategory.Beams)
            {
                r["globalCaptionDepthOffset"] = pair.DepthOffset.ConvertLengthFromApiToVisibleStringValue(doc);
            }
            // Round openings skip the additional top and bottom offsets, so those cells are left
            // untouched.
            if (pair.CurrentElementForm != OpeningShape.Round)
            {
                r["globalCaptionAdditionalTopCutOffset"] = pair.AdditionalTopCutOffset.ConvertLengthFromApiToVisibleStringValue(doc);
                r["globalCaptionAdditionalBottomCutOffset"] = pair.AdditionalBottomCutOffset.ConvertLengthFromApiToVisibleStringValue(doc);
            }
            r["globalCaptionDiameterConstant"] = pair.OpeningDiameterConst.ConvertLengthFromApiToVisibleStringValue(doc);
            r["globalCaptionOpeningWidth"] = pair.OpeningWidthConst.ConvertLengthFromApiToVisibleStringValue(doc);
            r["globalCaptionOpeningHeight"] = pair.OpeningHeightConst.ConvertLengthFromApiToVisibleStringValue(doc);
            r["globalCaptionMarking"] = pair.MarkingValue;
            r["globalElevationCalculationType"] = pair.ElevationSystem.GetDescription();
            r["globalElevationCalculationPosition"] = pair.ElevationPosition.GetDescription();
        }

        /// <summary>
        /// Writes the opening's elevation parameter as a length string when the parameter is found.
        /// When neither the cutting element nor the pair has a Revit element, it stores the cutting
        /// element's export parameters instead.
        /// </summary>
        public static void FillModifyOpeningData(Document doc, DataRow r, ElementPair pair)
        {
            if (pair.oElement != null)
            {
                var parElevation = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningElevation);

                if (parElevation != null)
                {
                    r["globalCalculatedElevation"] = parElevation.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                }
            }
            if (pair.CuttingElement.oElement == null && pair.oElement == null)
            {
                // ParameterInfoList is not among the columns this file adds, so the table must
                // already contain it or this assignment throws.
                r["ParameterInfoList"] = pair.CuttingElement.ExportParameters;
            }
        }

        /// <summary>
        /// Overwrites captions one parameter at a time with the values stored on the opening
        /// element. A cell changes only when its parameter is found; offset cells change only when
        /// that parameter stores a double.
        /// </summary>
        public static void RefillModifyOpeningsDataByOpening(DataRow r, ElementPair pair)
        {
            if (pair.oElement != null)
            {
                // Uses the opening's own document for unit formatting, so this method needs no
                // Document argument.
                var doc = pair.oElement.Document;
                var parElevation = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningElevation);

                if (parElevation != null)
                {
                    r["globalCalculatedElevation"] = parElevation.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                }
                var parShape = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningShape);
                if (parShape != null)
                {
                    // Shape and mark are copied as the parameter's string value, not through the
                    // enum descriptions that FillGeneralOpeningsData uses.
                    r["globalCaptionOpeningShape"] = parShape.GetParameterValueString();
                }
                var parMark = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningMark);
                if (parMark != null)
                {
                    r["globalCaptionMarking"] = parMark.GetParameterValueString();
                }

                var parLevel = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningLevel);
                if (parLevel != null)
                {
                    r["globalCaptionOpeningLevel"] = parLevel.GetParameterValueString();
                }

                var parCutOffset = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_CutOffset);
                if (parCutOffset != null)
                {
                    // An offset parameter that does not store a double is ignored, so the value
                    // set earlier from the pair stays.
                    if (parCutOffset.StorageType == StorageType.Double)
                    {
                        r["globalCaptionCutOffset"] = parCutOffset.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                    }
                }

                var parDepthOffset = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_DepthOffset);
                if (parDepthOffset != null)
                {
                    if (parDepthOffset.StorageType == StorageType.Double)
                    {
                        r["globalCaptionDepthOffset"] = parDepthOffset.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                    }
                }

                // Matches FillGeneralOpeningsData: round openings keep whatever top and bottom
                // offset text they already had, and parCutOffset is reused for both lookups.
                if (pair.CurrentElementForm != OpeningShape.Round)
                {
                    parCutOffset = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);
                    if (parCutOffset != null)
                    {
                        if (parCutOffset.StorageType == StorageType.Double)
                        {
                            r["globalCaptionAdditionalTopCutOffset"] = parCutOffset.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                        }
                    }
                    parCutOffset = pair.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);
                    if (parCutOffset != null)
                    {
                        if (parCutOffset.StorageType == StorageType.Double)
                        {
                            r["globalCaptionAdditionalBottomCutOffset"] = parCutOffset.GetParameterValueAsDoubleNotNullable().ConvertLengthFromApiToVisibleStringValue(doc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks each column before adding it, so the Add...Data methods can run repeatedly on the
        /// same table without duplicate-column errors.
        /// </summary>
        private static void AddGuidsAdditionalColumns(DataTable dt)
        {
            if (!dt.Columns.Contains("COPseudoUID"))
            {
                dt.Columns.Add("COPseudoUID", typeof(string));
            }

            if (!dt.Columns.Contains(GlobalParametersOpenings.ColumnName_PairGuid))
            {
                dt.Columns.Add(GlobalParametersOpenings.ColumnName_PairGuid, typeof(string));
            }
        }

        /// <summary>
        /// Adds the GUID columns and every caption column that FillGeneralOpeningsData writes, all
        /// typed as string.
        /// </summary>
        private static void AddReaderAdditionalColumns(DataTable dt)
        {
            AddGuidsAdditionalColumns(dt);
            if (!dt.Columns.Contains("globalCaptionOpeningShape"))
            {
                dt.Columns.Add("globalCaptionOpeningShape", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionOpeningDimensionsType"))
            {
                dt.Columns.Add("globalCaptionOpeningDimensionsType", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionCutOffset"))
            {
                dt.Columns.Add("globalCaptionCutOffset", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionAdditionalTopCutOffset"))
            {
                dt.Columns.Add("globalCaptionAdditionalTopCutOffset", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionAdditionalBottomCutOffset"))
            {
                dt.Columns.Add("globalCaptionAdditionalBottomCutOffset", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionDepthOffset"))
            {
                dt.Columns.Add("globalCaptionDepthOffset", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionDiameterConstant"))
            {
                dt.Columns.Add("globalCaptionDiameterConstant", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionOpeningWidth"))
            {
                dt.Columns.Add("globalCaptionOpeningWidth", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionOpeningHeight"))
            {
                dt.Columns.Add("globalCaptionOpeningHeight", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionMarking"))
            {
                dt.Columns.Add("globalCaptionMarking", typeof(string));
            }
            if (!dt.Columns.Contains("globalElevationCalculationType"))
            {
                dt.Columns.Add("globalElevationCalculationType", typeof(string));
            }
            if (!dt.Columns.Contains("globalElevationCalculationPosition"))
            {
                dt.Columns.Add("globalElevationCalculationPosition", typeof(string));
            }
        }

        /// <summary>
        /// Superset of the reader columns; it must run before RefillModifyOpeningsDataByOpening and
        /// FillModifyOpeningData, which also write elevation and level.
        /// </summary>
        private static void AddModifyAdditionalColumns(DataTable dt)
        {
            AddReaderAdditionalColumns(dt);
            if (!dt.Columns.Contains("globalCalculatedElevation"))
            {
                dt.Columns.Add("globalCalculatedElevation", typeof(string));
            }
            if (!dt.Columns.Contains("globalCaptionOpeningLevel"))
            {
                dt.Columns.Add("globalCaptionOpeningLevel", typeof(string));
            }
        }

        /// <summary>
        /// Collects pair GUIDs while skipping DBNull and blank cells, and removes duplicates
        /// case-sensitively. Example: the values "a", DBNull, " ", "a", "b" give "a" and "b". A
        /// null table or a missing column gives an empty list.
        /// </summary>
        public static List<string> GetDistinctPairGuids(DataTable dt)
        {
            var guids = new List<string>(); 
            // Any exception raised inside is swallowed, and the empty list is returned.
            try
            {
                if (dt != null && dt.Columns.Contains(GlobalParametersOpenings.ColumnName_PairGuid))
                {
                    guids = dt.AsEnumerable()
                        .Where(r => r[GlobalParametersOpenings.ColumnName_PairGuid] is DBNull == false && string.IsNullOrWhiteSpace(r[GlobalParametersOpenings.ColumnName_PairGuid].ToString()) == false)
                        .Select(r => r[GlobalParametersOpenings.ColumnName_PairGuid].ToString()).Distinct().ToList();
                }
            }
            catch 
            {
            }
            return guids;
        }

        public static List<string> GetDistinctPairGuids(this DataGridView dgv)
        {
            var guids = new List<string>();
            try
            {
                // Accepts a DataSource that is either a DataView or a DataTable. For any other
                // source the fallback dereferences null, and the catch turns that into an empty
                // list.
                DataView view = dgv.DataSource as DataView;
                if (view == null)
                {
                    view = (dgv.DataSource as DataTable).DefaultView;
                }

                // Reads view.Table, so every row of the underlying table counts, including rows
                // hidden by the view's filter.
                if (view != null && view.Table != null && view.Table.Columns.Contains(GlobalParametersOpenings.ColumnName_PairGuid))
                {
                    guids = view.Table.AsEnumerable()
                        .Where(r => r[GlobalParametersOpenings.ColumnName_PairGuid] is DBNull == false && string.IsNullOrWhiteSpace(r[GlobalParametersOpenings.ColumnName_PairGuid].ToString()) == false)
                        .Select(r => r[GlobalParametersOpenings.ColumnName_PairGuid].ToString()).Distinct().ToList();
                }
            }
            catch
            {
            }
            return guids;
        }

        /// <summary>
        /// Reads grid cells directly. A missing PairGuid column, or a cell whose Value is null,
        /// throws inside the query, and the method then returns an empty list rather than partial
        /// results.
        /// </summary>
        public static List<string> GetDistinctPairGuids(this List<DataGridViewRow> dgvRows)
        {
            var guids = new List<string>();
            try
            {
                if (!dgvRows.IsNullOrEmpty())
                {
                    guids = dgvRows
                        .Where(r => r.Cells[GlobalParametersOpenings.ColumnName_PairGuid].Value is DBNull == false && string.IsNullOrWhiteSpace(r.Cells[GlobalParametersOpenings.ColumnName_PairGuid].Value.ToString()) == false)
                        .Select(r => r.Cells[GlobalParametersOpenings.ColumnName_PairGuid].Value.ToString()).Distinct().ToList();
                }
            }
            catch
            {
            }
            return guids;
        }

        /// <summary>
        /// Получить первый интерферирующий элемент (по заданным интересующим типам) из списка строк
        /// </summary>
        public static DataRow GetInterferenceElementRow(this List<DataRow> rows, List<System.Type> interferenceElementTypes)
        {
            try
            {
                if (!rows.IsNullOrEmpty())
                {
                    foreach (DataRow row in rows)
                    {
                        var info = BidDataUtils.GetElementInfoFromDataGridRow(row);
                        // Types must match exactly through GetType, so an instance of a subclass
                        // of a listed type does not match. The first matching row in list order
                        // wins. Null means no match, empty input, or a swallowed exception, such
                        // as from a null type list.
                        if (info != null && info.AdditionalElement != null && interferenceElementTypes.Any(interferenceElementType => info.AdditionalElement.GetType() == interferenceElementType))
                        {
                            return row;
                        }
                    }
                }
            }
            catch 
            {
            }

            return null;
        }

        /// <summary>
        /// Получить первый интерферирующий элемент (по заданным интересующим типам) из списка строк
        /// </summary>
        public static DataGridViewRow GetInterferenceElementRow(this List<DataGridViewRow> rows, List<System.Type> interferenceElementTypes)
        {
            try
            {
                if (!rows.IsNullOrEmpty())
                {
                    foreach (var row in rows)
                    {
                        var info = BidDataUtils.GetElementInfoFromDataGridRow(row);
                        // Applies the same exact-type rule as the DataRow overload, this time to
                        // grid rows.
                        if (info != null && info.AdditionalElement != null && interferenceElementTypes.Any(interferenceElementType => info.AdditionalElement.GetType() == interferenceElementType))
                        {
                            return row;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public static void FilterOutParameterForReadForm(List<ParameterInfo> parameters)
        {
            try
            {
                if (!parameters.IsNullOrEmpty())
                {
                    // Removes, in place, every parameter whose BuiltinParam is not in
                    // ReadElementsPredefinedParameters, so the caller's own list shrinks to that
                    // predefined set.
                    parameters.RemoveAll(x => GlobalParametersOpenings.ReadElementsPredefinedParameters.Any(p => p == x.BuiltinParam) == false);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Returns the ElementPair of each grid row whose element info has additional data,
        /// resolving that info up to three times per row. If any additional data is not an
        /// ElementPair, Cast throws, and an empty list is returned.
        /// </summary>
        public static List<ElementPair> ExtractElementPairs(this List<DataGridViewRow> dgvRows)
        {
            var result = new List<ElementPair>();
            try
            {
                if (!dgvRows.IsNullOrEmptyIList())
                {
                    result = dgvRows
                        .Where(x => BidDataUtils.GetElementInfoFromDataGridRow(x) != null && BidDataUtils.GetElementInfoFromDataGridRow(x).AdditionalData != null)
                        .Select(x => BidDataUtils.GetElementInfoFromDataGridRow(x).AdditionalData)
                        .Cast<ElementPair>().ToList();
                }
            }
            catch
            {
            }

            return result;
        }

        #endregion

    }
}
