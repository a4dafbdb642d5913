// Stand-in for the Revit API: the project parameters of a document. Binding a definition gives
// each element of its categories (instances or types, as bound) the parameter, without a value.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BindingMap
    {
        private readonly Document _document;
        private readonly Dictionary<string, ElementBinding> _bindings = new Dictionary<string, ElementBinding>();

        internal BindingMap(Document document)
        {
            _document = document;
        }

        public bool Contains(Definition key) => _bindings.ContainsKey(key.Name);

        /// <summary>False when a parameter of that name is bound already.</summary>
        public bool Insert(Definition key, ElementBinding item, ForgeTypeId parameterGroup)
        {
            if (Contains(key)) return false;
            _bindings[key.Name] = item;
            var guid = (key as ExternalDefinition)?.GUID ?? default;
            var storage = key.GetDataType().TypeId == "spec:TEXT" ? StorageType.String
                : key.GetDataType().TypeId == "spec:INTEGER" || key.GetDataType().TypeId == "spec:YESNO" ? StorageType.Integer : StorageType.Double;
            foreach (Element element in _document.Elements.Where(e => e.Category != null && item.Categories.Contains(e.Category)
                && (e is ElementType) == (item is TypeBinding)).ToList())
            {
                element.AddParameter(key.Name, storage, guid: guid, dataType: key.GetDataType());
            }
            return true;
        }
    }
}
