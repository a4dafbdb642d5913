/*
 * Wraps RuleParameter as a WPF-bindable item: the hiding properties raise PropertyChanged, and
 * IDataErrorInfo validation is handed to ValidationCallback. Static factories build parameters of
 * each kind, and SetDataType records the kind both as a Type and as its name string. Length and
 * angle parameters go through the Document constructor, which calls SetValueDouble. That method
 * keeps the raw API number in ValueDouble and a display string in ValueString. The Get* readers
 * parse ValueString back and return the caller's default when parsing fails.
 */
using Autodesk.Revit.DB;

using Ac;

using EvmeVik.CommonControls.UI.ItemsSelection;
using EvmeVik.ElementExtentions.StorageClasses;
using EvmeVik.GeometryAnalyzer;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.Extentions.Common.Serializations.RuleParameters;
using EvmeVik.Revit.FramingExtensions4D.Classes;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.UnitUtilities;
using EvmeVik.Revit.WPFStyles;

using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;

using EvmeVik.BimCore;
using EvmeVik.Utilities;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.RP {
    public class RuleParameterExtended : RuleParameter, INotifyPropertyChanged, IDataErrorInfo {
        /// <summary>
        /// Static and settable, so changing it affects every instance. When true, SetValueDouble
        /// replaces the converted number with MyUnit's visible string.
        /// </summary>
        public static Boolean USE_FRACTIONAL = true;
        object _valueObject;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string name ) {
            // Copying the delegate to a local first means a handler removed after the null check
            // cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null ) {
                handler( this, new PropertyChangedEventArgs( name ) );
            }
        }
        public Boolean IsVisible {
            get { return _isVisible; }
            set {
                _isVisible = value;
                OnPropertyChanged( "IsVisible" );
            }
        }
        private Boolean _isVisible = true;

        public RuleParameterExtended() {
        }

        /// <summary>
        /// The bool is stored as text through Convert.ToString, so the value is "True" or "False",
        /// which GetValueBoolean reads back.
        /// </summary>
        public static RuleParameterExtended CreateBooleanParameter( string name, string caption, bool value, bool isVisible = true, string group = null, bool isReadOnly = false ) {
            RuleParameterExtended rule = new RuleParameterExtended {
                Name = name,
                Caption = caption,
                ValueString = Convert.ToString( value ),
                Group = group
            };
            rule.SetDataType( typeof( Boolean ) );
            rule.IsVisible = isVisible;
            rule.ReadOnly = isReadOnly;
            return rule;
        }

        public static RuleParameterExtended CreateIntParameter( string name, string caption, int value, bool isVisible = true, string toolTipDescription = null ) {
            RuleParameterExtended rule = new RuleParameterExtended {
                Name = name,
                Caption = caption,
                ValueString = Convert.ToString( value )
            };
            rule.SetDataType( typeof( int ) );
            rule.IsVisible = isVisible;
            rule.ToolTipDescription = toolTipDescription;
            return rule;
        }
        /// <summary>
        /// Goes through the Document constructor with Revit rounding on, an empty format and an
        /// empty group. The document is also kept for ValidationCallback.
        /// </summary>
        public static RuleParameterExtended CreateDoubleLengthParameter( string name, string caption, double value, Document doc, bool isVisible = true ) {
            return new RuleParameterExtended( doc, name, caption, SpecTypeId.Length, value, "", true, false, "" ) {
                ValidationCallback = Validator.ValidateDouble,
                IsVisible = isVisible,
            };
        }
        /// <summary>
        /// Stores the double as plain text with no unit conversion and no document, so the
        /// validator receives a null document for this parameter.
        /// </summary>
        public static RuleParameterExtended CreateDoubleParameterNonConverted( string name, string caption, double value ) {
            RuleParameterExtended rule = new RuleParameterExtended {
                Name = name,
                Caption = caption,
                ValueString = Convert.ToString( value ),
                ValidationCallback = Validator.ValidateDouble
            };
            rule.SetDataType( typeof( double ) );
            return rule;
        }
        public static RuleParameterExtended CreateDoubleAngleParameter( string name, string caption, double value, Document doc ) {
            return new RuleParameterExtended( doc, name, caption, SpecTypeId.Angle, value, "", true, false, "" ) {
                ValidationCallback = Validator.ValidateDouble,
                ToolTipDescription = "IsAngle",
            };
        }

        public static RuleParameterExtended CreateLabelTextParameter( string name, string labelText ) {
            RuleParameterExtended rule = new RuleParameterExtended {
                Name = name,
                Caption = labelText,
            };
            rule.SetDataType( typeof( Label ) );
            return rule;
        }
        public static RuleParameterExtended CreateTextAreaParameter( string name, string labelText, string text ) {
            RuleParameterExtended rule = new RuleParameterExtended {
                Name = name,
                Caption = labelText,
            };
            rule.SetDataType( typeof( TextBlock ) );
            rule.ValueString = text;
            return rule;
        }

        /// <summary>
        /// The (Enum)(Object) double cast is needed because a struct-constrained T cannot be cast
        /// straight to Enum. Each key is the member name and its value is EnumHelper's description.
        /// The selected value is stored by name, so for MyEnum.B ValueString becomes "B". If T is
        /// not an enum, Enum.GetValues throws ArgumentException.
        /// </summary>
        public static RuleParameterExtended CreateEnumParameter<T>( string name, string caption, T en, bool isVisible = true, bool isReadOnly = false ) where T : struct {
            RuleParameterExtended rule = new RuleParameterExtended();
            rule.Name = name;
            rule.Caption = caption;
            foreach ( T value in Enum.GetValues( typeof( T ) ) ) {
                rule.AddKeyValue( Enum.GetName( typeof( T ), value ), EnumHelper.GetDescription( (Enum) (Object) value ) );
            }

            rule.SetDataType( typeof( string ) );
            rule.ValueString = Enum.GetName( typeof( T ), en );
            rule.IsVisible = isVisible;
            rule.ReadOnly = isReadOnly;
            return rule;
        }



        /// <summary>
        /// These 'new' members hide the base members to add notifications. Code that assigns
        /// through a RuleParameter reference reaches the base member directly and raises nothing.
        /// </summary>
        public new string Name {
            get { return base.Name; }
            set {
                base.Name = value;
                OnPropertyChanged( "Name" );
            }
        }
        /// <summary>
        /// Held only in this class. It is not read or written by any of the conversion or parsing
        /// methods here.
        /// </summary>
        public object ValueObject {
            get { return _valueObject; }
            set {
                _valueObject = value;
                OnPropertyChanged( "ValueObject" );
            }
        }

        /// <summary>
        /// XmlSerializer skips this member, so the tooltip is not part of the serialized parameter.
        /// </summary>
        [XmlIgnore]
        public new string ToolTipDescription {
            get { return base.ToolTipDescription; }
            set {
                base.ToolTipDescription = value;
                OnPropertyChanged( "ToolTipDescription" );
            }
        }

        public new string ValueString {
            get { return base.ValueString; }
            set {
                base.ValueString = value;
                OnPropertyChanged( "ValueString" );
            }
        }
        public new string Caption {
            get { return base.Caption; }
            set {
                base.Caption = value;
                OnPropertyChanged( "Caption" );
            }
        }
        /// <summary>
        /// Not serialized and never set by this class. It is left for the UI to assign.
        /// </summary>
        [XmlIgnore]
        public ComboBoxRevitVM ComboBoxRevitVMDataContext { get; set; }
        public new bool ReadOnly {
            get { return base.ReadOnly; }
            set {
                base.ReadOnly = value;
                OnPropertyChanged( "ReadOnly" );
            }
        }
        public new List<KeyValue> KeyValues {
            get { return base.KeyValues; }
            set {
                base.KeyValues = value;
                OnPropertyChanged( "KeyValues" );
            }
        }

        public static RuleParameterExtended CreateLength( Document document, string name, string caption, double value, string format, bool useRevitRounding = false, bool readOnly = false, string group = "" ) {
            return new RuleParameterExtended( document, name, caption, SpecTypeId.Length, value, format, useRevitRounding, readOnly, group );
        }

        /// <summary>
        /// Name, Caption and ReadOnly go through the notifying setters. SetValueDouble then sets
        /// the data type to double and fills ValueString, ValueDouble and UnitType. The document
        /// passed in is kept in _doc for later validation.
        /// </summary>
        public RuleParameterExtended( Document document, string name, string caption, ForgeTypeId unitType, double value, string format, bool useRevitRounding = false, bool readOnly = false, string group = "" ) {
            _doc = document;
            this.Group = group;
            this.Format = format;
            this.Name = name;
            this.Caption = caption;
            this.ReadOnly = readOnly;

            SetValueDouble( document, unitType, value, useRevitRounding );
        }

        /// <summary>
        /// Converts the visible string to API units. When MyUnit reports an error, the default is
        /// converted from document units to API units instead.
        /// </summary>
        public double GetAngleValueDouble( Document document, double defauldValue ) {
            Boolean errorFlag = false;
            Double value = MyUnit.ConvertAngleToApiFromVisibleStringValue( ValueString, document, out errorFlag );
            if ( errorFlag )
                return UnitUtilexs.Document_Angle_DUT_ToApi( defauldValue, document );
            return value;
        }

        public double GetValueDouble( double defauldValue ) {
            Double value = defauldValue;
            try {
                value = Convert.ToDouble( ValueString );
                return value;
            }
            catch ( Exception ) {
            }
            return value;
        }

        /// <summary>
        /// "3.5" throws FormatException and "99999999999" throws OverflowException. Both return the
        /// default.
        /// </summary>
        public int GetValueInteger( int defauldValue ) {
            int value = defauldValue;
            try {
                value = Convert.ToInt32( ValueString );
                return value;
            }
            catch ( Exception ) {
            }
            return value;
        }
        public String GetValueString() {
            try {
                return ValueString;
            }
            catch ( Exception ) {
            }
            return null;
        }

        /// <summary>
        /// Parsing ignores case, so "true" and "True" both give true. A null string or any other
        /// text gives false.
        /// </summary>
        public bool GetValueBoolean() {
            Boolean value = false;
            try {
                value = Convert.ToBoolean( ValueString );
            }
            catch ( Exception ) {
            }
            return value;
        }

        /// <summary>
        /// Keys are compared with ordinal, case-sensitive !=, and the first entry with a given key
        /// wins. A second call with the same key is silently ignored. Creating the list raises a
        /// KeyValues notification, but adding to it does not.
        /// </summary>
        public void AddKeyValue( string Key, string Value, string tag = "" ) {
            if ( KeyValues == null ) {
                KeyValues = new List<KeyValue>();
            }
            if ( KeyValues.All( x => x.Key != Key ) ) {
                var keyValue = new KeyValue( Key, Value );
                keyValue.Tag = tag;
                KeyValues.Add( keyValue );
            }
        }

        /// <summary>
        /// Устанавливает тип параметра, а так же его строковое представление
        /// </summary>
        public void SetDataType( Type type ) {
            // Both forms are stored: the Type object and its full name as a string.
            DataType = type;
            DataTypeString = type.ToString();
        }


        /// <summary>
        /// Always null, so errors are reported only per property through the indexer.
        /// </summary>
        public string Error {
            get { return null; }
        }


        private Document _doc;
        /// <summary>
        /// Receives _doc and this parameter, and returns an error message or null. Parameters made
        /// with the parameterless constructor pass a null document.
        /// </summary>
        public Func<Document, RuleParameterExtended, string> ValidationCallback;

        /// <summary>
        /// columnName is ignored, so every bound property gets the same message. With no callback
        /// the result is null, which WPF treats as valid.
        /// </summary>
        public string this[string columnName] {
            get {
                string result = null;
                if ( ValidationCallback != null ) {
                    result = ValidationCallback( _doc, this );
                }
                return result;
            }
        }

        public double GetLenghtValueDoubleFromDoubleOfFractional( Document doc, double defauldValue ) {
            Boolean errorFlag = false;
            double value = MyUnit.ConvertLengthToApiFromVisibleStringValue( ValueString, doc, ref errorFlag );
            if ( !errorFlag )
                value = UnitUtilexs.Document_Length_DUT_ToApi( defauldValue, doc );
            return value;
        }

        public double GetAngleValueDoubleFromDoubleOfFractional( Document doc, double defauldValue ) {
            Boolean errorFlag = false;
            double value = MyUnit.ConvertAngleToApiFromVisibleStringValue( ValueString, doc, out errorFlag );
            if ( errorFlag )
                value = UnitUtilexs.Document_Angle_DUT_ToApi( defauldValue, doc );
            return value;
        }

        public double GetValueDoubleFromDoubleForValidation( Document doc, double defauldValue ) {
            Boolean errorFlag = false;
            double value = MyUnit.ConvertLengthToApiFromVisibleStringValue( ValueString, doc, ref errorFlag );
            if ( !errorFlag )
                value = UnitUtilexs.Document_Length_DUT_ToApi( defauldValue, doc );
            return value;
        }

        public void SetValueDoubleLength( Document _document, double valueDouble, bool useRevitRounding = false ) {

            SetValueDouble( _document, SpecTypeId.Length, valueDouble, useRevitRounding );
        }

        /// <summary>
        /// The data type is set first, so any parameter becomes a double parameter here. If unit
        /// conversion throws, the raw API number is written as the value string instead.
        /// </summary>
        public void SetValueDouble( Document _document, ForgeTypeId unitType, double valueDouble, bool useRevitRounding = false ) {

            SetDataType( typeof( double ) );
            Double value = 0;

            if ( useRevitRounding ) {
                try {
                    value = MyUnit.ConvertFromApiWithRounding( valueDouble, unitType, _document );
                }
                catch {
                    value = valueDouble;
                }
            }
            else {
                try {
                    value = MyUnit.CovertFromAPI( _document, unitType, valueDouble );
                }
                catch {
                    value = valueDouble;
                }
            }
            // ValueString is always written here, and the USE_FRACTIONAL branch may overwrite it.
            // ValueDouble always keeps the unconverted API value, while ValueString holds the
            // display form.
            ValueString = Convert.ToString( value );
            if ( USE_FRACTIONAL ) {
                ValueString = MyUnit.ConvertFromApiToVisibleStringValue( valueDouble, _document, unitType );
            }
            ValueDouble = valueDouble;
            UnitType = unitType;
        }

        /// <summary>
        /// A Label-typed placeholder named "ruleEmpty" with an empty caption. Its value is two
        /// spaces.
        /// </summary>
        public static RuleParameterExtended CreateEmptyRule() {

            RuleParameterExtended rule = new RuleParameterExtended {
                Name = "ruleEmpty",
                Caption = "",
            };
            rule.SetDataType( typeof( Label ) );
            rule.ValueString = "  ";
            return rule;
        }

        /// <summary>
        /// Assigns only on change, so setting the current value again raises no ReadOnly
        /// notification.
        /// </summary>
        public void SetReadOnly( Boolean isReadOnly ) {
            if ( ReadOnly != isReadOnly )
                ReadOnly = isReadOnly;
        }
    }
}
