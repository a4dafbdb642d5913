/*
 * Reads DataTable cells as typed values and finds rows by a column's text. Both public methods
 * return default(T) or an empty list when the row, table or column is missing. GetRowValue passes
 * the cell to ConvertValue, which turns null and DBNull into default(T).
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace EvmeVik.Revit.Extentions.BIDGUI.Utils
{
    public static class DtUtilities
    {
        /// <summary>
        /// The row's value in the column as T; default(T) for a missing column or an empty value.
        /// </summary>
        public static T GetRowValue<T>(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName))
                return default(T);
            return ConvertValue<T>(row[columnName]);
        }

        /// <summary>
        /// Rows whose value in the column, as text, equals value.
        /// </summary>
        public static List<DataRow> FindRowsByColumnsAndValue(this DataTable table, string columnName, string value)
        {
            var rows = new List<DataRow>();
            if (table == null || !table.Columns.Contains(columnName))
                return rows;
            foreach (DataRow row in table.Rows)
            {
                // A deleted row is skipped because reading its current value would throw.
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                    continue;
                // Cells are matched on their ToString() text, so a number matches only its text in
                // the current culture; a DBNull cell never matches, not even an empty value.
                if (row[columnName] != null && !(row[columnName] is DBNull) && row[columnName].ToString() == value)
                    rows.Add(row);
            }
            return rows;
        }

        internal static T ConvertValue<T>(object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T typed)
                return typed;
            // Strings are handled before ChangeType, so any object gives its ToString() text; for
            // example, an int 5 gives "5".
            if (typeof(T) == typeof(string))
                return (T)(object)value.ToString();
            // An int 3 read as double gives 3.0; a value that cannot be converted, such as "abc"
            // as int, throws.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
