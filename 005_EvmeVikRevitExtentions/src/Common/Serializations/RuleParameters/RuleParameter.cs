using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions.StorageClasses;

namespace EvmeVik.Revit.Extentions.Common.Serializations.RuleParameters
{
    /// <summary>
    /// A named setting of a rule as it is saved: its value as text (and, for a number with units,
    /// in internal units as ValueDouble), how it is shown and, for a choice, the keys and captions
    /// offered.
    /// </summary>
    public class RuleParameter
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        public string ValueString { get; set; }

        public double ValueDouble { get; set; }

        public string ToolTipDescription { get; set; }

        public bool ReadOnly { get; set; }

        public string Group { get; set; }

        public string Format { get; set; }

        public List<KeyValue> KeyValues { get; set; }

        /// <summary>
        /// The type of the value; saved as DataTypeString.
        /// </summary>
        [XmlIgnore]
        public Type DataType { get; set; }

        public string DataTypeString { get; set; }

        [XmlIgnore]
        public ForgeTypeId UnitType { get; set; }
    }
}
