using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder
{
    /// <summary>
    /// Fills the rows of an element table: grouping values, parameter values and the parameters
    /// read for each element.
    /// </summary>
    public static class TableBuilder
    {
        /// <summary>
        /// Adds a text column for each parameter the table does not have yet.
        /// </summary>
        public static void CreateTableColumns(List<ParameterInfo> parameters, DataTable table)
        {
            if (parameters == null || table == null)
                return;
            foreach (ParameterInfo parameter in parameters)
            {
                if (parameter != null && !string.IsNullOrEmpty(parameter.Name) && !table.Columns.Contains(parameter.Name))
                    table.Columns.Add(parameter.Name, typeof(string));
            }
        }

        /// <summary>
        /// Writes the element's grouping values into the grouping columns the row has.
        /// </summary>
        public static void AddBidGroupingValuesToRow(ElementInfoCS info, ref DataRow row)
        {
            if (info == null || row == null)
                return;
            AddValue(row, "Category", info.Category);
            AddValue(row, "Family", info.Family);
            AddValue(row, "Type", info.Type);
            AddValue(row, "Level", info.Level);
            AddValue(row, "Phase", info.Phase);
            AddValue(row, "Mark", info.Mark);
            AddValue(row, "Type Mark", info.TypeMark);
            AddValue(row, "Document", info.Document);
            AddValue(row, "Id", info.Id.ToString());
            AddValue(row, "System Name", info.SystemName);
            AddValue(row, "System Type", info.SystemType);
            AddValue(row, "Space Number", info.SpaceNumber);
            AddValue(row, "Zone Name", info.ZoneName);
        }

        /// <summary>
        /// Gives an empty text to the parameter columns the row has no value in.
        /// </summary>
        public static void AddMissingValues(List<ParameterInfo> parameters, DataRow row)
        {
            if (parameters == null || row == null)
                return;
            foreach (ParameterInfo parameter in parameters)
            {
                if (parameter != null && row.Table.Columns.Contains(parameter.Name) && row[parameter.Name] is DBNull)
                    row[parameter.Name] = string.Empty;
            }
        }

        /// <summary>
        /// Sets the value when the row has the column.
        /// </summary>
        public static void AddValue(DataRow row, string columnName, object value)
        {
            if (row != null && row.Table.Columns.Contains(columnName))
                row[columnName] = value ?? string.Empty;
        }

        /// <summary>
        /// Reads the parameters of the row's element again: their values go into the row and the
        /// parameters themselves into its ParameterInfoList.
        /// </summary>
        public static void RefillReadParametersForDataRow(DataRow row, ElementInfoCS info, List<ParameterInfo> parameters)
        {
            var readParameters = new List<ParameterInfo>();
            if (info != null && info.Element != null && parameters != null)
            {
                foreach (ParameterInfo parameter in parameters)
                {
                    Parameter revitParameter = ParameterInfo.GetParameter(info.Element, parameter);
                    if (revitParameter == null)
                        continue;
                    var read = new ParameterInfo(revitParameter, true);
                    readParameters.Add(read);
                    AddValue(row, parameter.Name, read.Value);
                }
            }
            if (row.Table.Columns.Contains(BidData.ParameterInfoListColumnName))
                row[BidData.ParameterInfoListColumnName] = readParameters;
        }
    }
}
