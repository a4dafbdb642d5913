using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// A parameter as the element grid shows it: what names it, its group, whether it belongs to
    /// the instance or the type, and its value (as text, as stored, and as a number).
    /// </summary>
    public class ParameterInfo : ParameterInfoBase
    {
        public ParameterInfo()
        {
        }

        public ParameterInfo(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        /// <summary>
        /// Describes the parameter; with readValue, its value is read too.
        /// </summary>
        public ParameterInfo(Parameter parameter, bool readValue)
        {
            P = parameter;
            Name = parameter.Definition.Name;
            StorageType = parameter.StorageType;
            ParameterId = parameter.Id.IntegerValue;
            BuiltinParam = ParameterId < -1 ? (BuiltInParameter)ParameterId : BuiltInParameter.INVALID;
            IsShared = parameter.IsShared;
            IsReadOnly = parameter.IsReadOnly;
            Instance = !(parameter.Element is ElementType);
            UnitType = parameter.Definition.GetDataType();
            if (readValue)
                ReadValue(parameter);
        }

        /// <summary>
        /// The value as shown in the grid.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The value as the API stores it, as text (an element id as its number).
        /// </summary>
        public string ApiValue { get; set; }

        /// <summary>
        /// A number parameter's value in internal units (feet).
        /// </summary>
        public double ApiValueDouble { get; set; }

        /// <summary>
        /// The caption of the group the parameter is shown under.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// The id of the parameter's group, kept as its text for storing.
        /// </summary>
        public string ParameterGroupTypeId { get; set; }

        [XmlIgnore]
        public ForgeTypeId ParameterGroup
        {
            get => typeof(GroupTypeId).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => p.GetValue(null) as ForgeTypeId)
                .FirstOrDefault(id => id != null && id.TypeId == ParameterGroupTypeId);
            set => ParameterGroupTypeId = value?.TypeId;
        }

        /// <summary>
        /// The parameter's data type (a length, a number, text ...).
        /// </summary>
        [XmlIgnore]
        public ForgeTypeId UnitType { get; set; }

        /// <summary>
        /// The localization key of the caption, for columns the grid adds itself.
        /// </summary>
        public string mlCode { get; set; }

        /// <summary>
        /// A column the grid computes; it stands for no parameter of the element.
        /// </summary>
        public bool Virtual { get; set; }

        public bool Instance { get; set; } = true;
        public bool IsShared { get; set; }
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The parameter this was read from, when it was read from one.
        /// </summary>
        [XmlIgnore]
        public Parameter P { get; set; }

        /// <summary>
        /// True when both name the same parameter (name and built-in id).
        /// </summary>
        public bool IsEqual(ParameterInfo other)
        {
            return other != null && other.Name == Name && other.BuiltinParam == BuiltinParam && other.ParameterId == ParameterId;
        }

        /// <summary>
        /// The element's parameter this names: by built-in id when it has one, else by name; an
        /// instance looks at its type too when the parameter is the type's.
        /// </summary>
        public static Parameter GetParameter(Element element, ParameterInfo info)
        {
            if (element == null || info == null)
                return null;
            Parameter Find(Element e) => e == null ? null : info.IsBuiltinParameter ? e.get_Parameter(info.BuiltinParam) : e.LookupParameter(info.Name);
            return Find(element) ?? Find(element.Document?.GetElement(element.GetTypeId()));
        }

        /// <summary>
        /// The element's Mark, in the Identity Data group.
        /// </summary>
        public static ParameterInfo GetMarkParameterInfo()
        {
            return new ParameterInfo(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MARK), StorageType.String)
            {
                BuiltinParam = BuiltInParameter.ALL_MODEL_MARK,
                ParameterId = (int)BuiltInParameter.ALL_MODEL_MARK,
                ParameterGroup = GroupTypeId.IdentityData,
                Group = LabelUtils.GetLabelForGroup(GroupTypeId.IdentityData)
            };
        }

        private void ReadValue(Parameter parameter)
        {
            if (!parameter.HasValue)
                return;
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    ApiValueDouble = parameter.AsDouble();
                    ApiValue = ApiValueDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    Value = parameter.AsValueString();
                    break;
                case StorageType.Integer:
                    ApiValueDouble = parameter.AsInteger();
                    ApiValue = parameter.AsInteger().ToString();
                    Value = parameter.AsValueString();
                    break;
                case StorageType.ElementId:
                    ApiValue = parameter.AsElementId().IntegerValue.ToString();
                    Value = parameter.AsValueString();
                    break;
                default:
                    ApiValue = parameter.AsString();
                    Value = ApiValue;
                    break;
            }
        }
    }
}
