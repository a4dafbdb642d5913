// Stand-in for the Revit API: a field of a schema (name, value type and, for maps, key type).
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(string fieldName, Type keyType, Type valueType)
        {
            FieldName = fieldName;
            KeyType = keyType;
            ValueType = valueType;
        }

        public string FieldName { get; }
        internal Type KeyType { get; }
        internal Type ValueType { get; }
        internal string Documentation { get; set; }
    }
}
