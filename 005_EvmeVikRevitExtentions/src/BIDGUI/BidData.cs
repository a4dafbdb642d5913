using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder;
using EvmeVik.Revit.Extentions.Migrate2013.Schedules;

namespace EvmeVik.Revit.Extentions.BIDGUI
{
    /// <summary>
    /// The data behind an element grid: the elements, the parameters chosen as columns, and the
    /// table built from them. Each row of DT is one element: its grouping values, the values of the
    /// selected parameters, the element info (column AGAElementHid) and the parameters read for
    /// it (column ParameterInfoList).
    /// </summary>
    public class BidData
    {
        public const string ElementColumnName = "AGAElementHid";
        public const string ParameterInfoListColumnName = "ParameterInfoList";
        public const string RowGuidColumnName = "COPseudoUID";

        public BidData()
        {
            AllElements = new List<ElementInfoCS>();
            AllParameters = new List<ParameterInfo>();
            SelectedParameters = new List<ParameterInfo>();
            HiddenColumns = new List<string>();
            ReadOnlyColumnsColumns = new List<string>();
            AdditionalVisibleColumns = new List<string>();
        }

        public DocumentContainer DocumentHolder { get; set; }

        /// <summary>
        /// The elements the grid shows.
        /// </summary>
        public List<ElementInfoCS> AllElements { get; set; }

        /// <summary>
        /// Elements to select in the grid when it is shown.
        /// </summary>
        public List<ElementInfoCS> SelectedElements { get; set; }

        /// <summary>
        /// Parameters offered as columns; filled from the elements when the table is built with
        /// readAllParameters.
        /// </summary>
        public List<ParameterInfo> AllParameters { get; set; }

        /// <summary>
        /// Parameters shown as columns.
        /// </summary>
        public List<ParameterInfo> SelectedParameters { get; set; }

        /// <summary>
        /// Columns kept in the table but not shown.
        /// </summary>
        public List<string> HiddenColumns { get; set; }

        public List<string> ReadOnlyColumnsColumns { get; set; }

        /// <summary>
        /// Extra columns of the tool (not element parameters) shown after the parameters.
        /// </summary>
        public List<string> AdditionalVisibleColumns { get; set; }

        /// <summary>
        /// Names of the categories whose elements get rows; null for all.
        /// </summary>
        public List<string> SelectedCategories { get; set; }

        /// <summary>
        /// Categories (BuiltInCategory values) the grid works with; null for any.
        /// </summary>
        public HashSet<int> PredefinedCategories { get; set; }

        /// <summary>
        /// Grouping used when nothing is saved: group name to field names, in order.
        /// </summary>
        public Dictionary<string, List<string>> FormDefaultGrouping { get; set; }

        /// <summary>
        /// Parameter columns used when nothing is saved.
        /// </summary>
        public List<ParameterInfo> FormDefaultParameters { get; set; }

        /// <summary>
        /// Narrows the elements a delete from the grid may remove.
        /// </summary>
        public Func<ElementSet, ElementSet> FilterElementsForDelete { get; set; }

        /// <summary>
        /// Adds the tool's own columns and values once the table is built.
        /// </summary>
        public Action<DataTable, Document> AddAdditionalDataForTable { get; set; }

        public SchedulableFieldColorController ScheduleColorController { get; set; }

        /// <summary>
        /// The grouping fields as parameters (filled on first use).
        /// </summary>
        public List<ParameterInfo> BidDataPredefinedParameters { get; set; }

        /// <summary>
        /// Whether the mechanical grouping fields (system, space, zone) are offered as well.
        /// </summary>
        public bool AddBidGoupingParameters { get; set; }

        public DataTable DT { get; set; }

        /// <summary>
        /// Builds DT from AllElements: the grouping columns, a column per selected parameter and
        /// the additional columns. With readAllParameters, every parameter of the elements is
        /// collected into AllParameters first. With onlySelectedElements, only SelectedElements
        /// get rows.
        /// </summary>
        public void BuildTable(bool readAllParameters, bool onlySelectedElements = false)
        {
            List<ElementInfoCS> elements = onlySelectedElements && SelectedElements != null ? SelectedElements : AllElements ?? new List<ElementInfoCS>();
            if (readAllParameters)
                CollectAllParameters(elements);

            var table = new DataTable();
            table.Columns.Add(RowGuidColumnName, typeof(string));
            foreach (string name in GlobalConstantsBid.BidGroupingParameters)
                table.Columns.Add(name, typeof(string));
            TableBuilder.CreateTableColumns(SelectedParameters, table);
            foreach (string name in AdditionalVisibleColumns.Concat(HiddenColumns))
            {
                if (!table.Columns.Contains(name))
                    table.Columns.Add(name, typeof(string));
            }
            table.Columns.Add(ElementColumnName, typeof(object));
            table.Columns.Add(ParameterInfoListColumnName, typeof(object));

            foreach (ElementInfoCS info in elements.Where(x => x != null && (SelectedCategories == null || SelectedCategories.Contains(x.Category))))
            {
                DataRow row = table.NewRow();
                row[RowGuidColumnName] = Guid.NewGuid().ToString();
                TableBuilder.AddBidGroupingValuesToRow(info, ref row);
                TableBuilder.RefillReadParametersForDataRow(row, info, SelectedParameters);
                TableBuilder.AddMissingValues(SelectedParameters, row);
                row[ElementColumnName] = info;
                table.Rows.Add(row);
            }

            DT = table;
            if (AddAdditionalDataForTable != null)
                AddAdditionalDataForTable(DT, DocumentHolder != null ? DocumentHolder.CurrentProjectDocument : null);
            DT.AcceptChanges();
        }

        private void CollectAllParameters(List<ElementInfoCS> elements)
        {
            foreach (ElementInfoCS info in elements)
            {
                if (info == null || info.Element == null)
                    continue;
                foreach (Parameter parameter in info.Element.GetOrderedParameters())
                {
                    var parameterInfo = new ParameterInfo(parameter, true);
                    if (!AllParameters.Any(x => x.IsEqual(parameterInfo)))
                        AllParameters.Add(parameterInfo);
                }
            }
        }
    }
}
