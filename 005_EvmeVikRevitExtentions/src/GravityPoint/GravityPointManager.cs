using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.GravityPoint
{
    /// <summary>
    /// The gravity point of an assembly is found from the weights of its elements; what was
    /// missing for an element is reported per assembly.
    /// </summary>
    public static class GravityPointManager
    {
        /// <summary>
        /// What an element lacked for its weight.
        /// </summary>
        public enum GravityPointMissinCommponent
        {
            Material,
            Density,
            Volume
        }

        /// <summary>
        /// The text reported for an element.
        /// </summary>
        public class GravityPointErroLogItemTextData
        {
            public string Text { get; set; }
        }

        /// <summary>
        /// One row per reported element: the assembly's name, the element's id, what was missing
        /// and the text (in the column named messageColumnName).
        /// </summary>
        public static DataTable CreateDataTableAssmblies(List<Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointMissinCommponent, GravityPointErroLogItemTextData>>>> assemblies, string messageColumnName)
        {
            var table = new DataTable();
            table.Columns.Add("Assembly", typeof(string));
            table.Columns.Add("Element Id", typeof(string));
            table.Columns.Add("Missing", typeof(string));
            table.Columns.Add(messageColumnName, typeof(string));
            foreach (var assembly in assemblies ?? new List<Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointMissinCommponent, GravityPointErroLogItemTextData>>>>())
            {
                if (assembly?.Item2 == null)
                    continue;
                foreach (var item in assembly.Item2)
                    table.Rows.Add(assembly.Item1?.Name ?? string.Empty, item.Item1?.ToString() ?? string.Empty, item.Item3.ToString(), item.Item4?.Text ?? string.Empty);
            }
            return table;
        }
    }
}
