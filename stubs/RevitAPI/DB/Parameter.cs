// Stand-in for the Revit API: a parameter of an element, holding its value and storage type.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        private object _value;

        internal Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtInParameter, Guid guid, ForgeTypeId dataType)
        {
            Element = element;
            Definition = new Definition(name, dataType ?? DefaultDataType(storageType));
            StorageType = storageType;
            BuiltInParameter = builtInParameter;
            GUID = guid;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue => _value != null;
        public Guid GUID { get; }
        public bool IsShared => GUID != Guid.Empty;
        internal BuiltInParameter BuiltInParameter { get; }

        public double AsDouble() => _value is double d ? d : 0;
        public int AsInteger() => _value is int i ? i : 0;
        public string AsString() => StorageType == StorageType.String ? _value as string : null;
        public ElementId AsElementId() => _value as ElementId ?? ElementId.InvalidElementId;

        /// <summary>The value as text (numbers in the document's internal units, ids by element name).</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return AsDouble().ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element.Document?.GetElement(AsElementId())?.Name;
                default: return AsString();
            }
        }

        public bool Set(double value) => Store(StorageType.Double, value);
        public bool Set(int value) => Store(StorageType.Integer, value);
        public bool Set(string value) => Store(StorageType.String, value);
        public bool Set(ElementId value) => Store(StorageType.ElementId, value);

        /// <summary>Gives the element the same parameter with this one's value.</summary>
        internal Parameter CopyTo(Element element)
        {
            Parameter copy = element.AddParameter(Definition.Name, StorageType, BuiltInParameter, GUID, Definition.GetDataType());
            copy._value = _value;
            copy.IsReadOnly = IsReadOnly;
            copy.Definition.Group = Definition.Group;
            return copy;
        }

        /// <summary>Sets the value whatever the read-only flag (the model file and the stand-in itself).</summary>
        internal void Store(object value) => _value = value;

        private static ForgeTypeId DefaultDataType(StorageType storageType) =>
            storageType == StorageType.Double ? SpecTypeId.Number : storageType == StorageType.String ? SpecTypeId.String.Text : new ForgeTypeId("");

        private bool Store(StorageType storageType, object value)
        {
            if (IsReadOnly || storageType != StorageType) return false;
            _value = value;
            return true;
        }

        /// <summary>A built-in parameter's id is its BuiltInParameter value; any other's is InvalidElementId.</summary>
        public ElementId Id => new ElementId(BuiltInParameter);
    }
}
