/*
 * Defines the serializable point-based rule variants, a small XML-saved expander state,
 * host-length activation limits, and the layout-axis settings model that drives the rule editor.
 * The rule variants differ only in the tab index they preselect. XAxisSettings stores the layout
 * values, and most of its setters raise property-change notifications. Its PropertyChangedMY
 * override reacts to LayoutRule, LayoutDirection and Location changes by switching enable flags
 * and label texts, so a choice in one control decides which other inputs are editable. The
 * expander state lives in one ExpanderOptions.xml file, shared by every XAxisSettings instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Resources;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.Table;
using EvmeVik.Revit.FramingExtensions4D.Models;
using EvmeVik.Revit.FramingExtensions4D.Utils;
using EvmeVik.Revit.FramingExtensions4D.Utils.ConnectorUtils;
using EvmeVik.Revit.FramingExtensions4D.Utils.Revit.CurveUtils;
using EvmeVik.Revit.FramingExtensions4D.Utils.Revit.FacesUtils;
using EvmeVik.Revit.FramingExtensions4D.Utils.Revit.FamilyUtilities;
using EvmeVik.Revit.FramingExtensions4D.Utils.Revit.Solids;
using ARevitUtils;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.View;
using SelectionFramingCore.Transactions;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using System.Xml.Serialization;
using EvmeVik.Utilities;
using EvmeVik.Geometry;
using EvmeVik.CollectionExtensions;
using Location = EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop.Location;
using LayoutRule = EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop.LayoutRule;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules {
    #region Point Based

    /// <summary>
    /// The XmlInclude attributes let XmlSerializer write and read the three subclasses wherever the
    /// declared type is PointBased. A new subclass must be added here too, or serializing it
    /// through a PointBased reference fails.
    /// </summary>
    [XmlInclude(typeof(PointBased2))]
    [XmlInclude(typeof(PointBased3))]
    [XmlInclude(typeof(PointBased4))]
    public class PointBased : PointBasedRule {


        /// <summary>
        /// Kept out of XML, so after deserialization this list is the empty list created by the
        /// field initializer until the caller fills it again.
        /// </summary>
        [XmlIgnore]
        public List<ElementAndIdAndName> PointBasedStructuralTypes {
            get => _pointBasedStructuralTypes;
            set => _pointBasedStructuralTypes = value;
        }



        /// <summary>
        /// Kept out of XML, so a deserialized rule always falls back to the built-in category id
        /// set in the field initializer.
        /// </summary>
        [XmlIgnore]
        public Autodesk.Revit.DB.ElementId FilteredCatId {
            get => filteredCatId;
            set => filteredCatId = value;
        }

        [XmlIgnore]


        private List<ElementAndIdAndName> _pointBasedStructuralTypes = new List<ElementAndIdAndName>();
        /// <summary>
        /// Built from a fixed BuiltInCategory value cast from an integer, so every instance starts
        /// with the same category filter until the setter replaces it.
        /// </summary>
        private Autodesk.Revit.DB.ElementId filteredCatId = new Autodesk.Revit.DB.ElementId((Autodesk.Revit.DB.BuiltInCategory)(-2009030));

        /// <summary>
        /// Presets the tree node, rule name, preview image and the axis location (Bottom) for a new
        /// rule. SelectedTabIndex is not set here, so it keeps whatever default the base class
        /// gives it.
        /// </summary>
        public PointBased() {

            SelectedTreeNodeIndex = 6;
            RuleName = "PointBased";

            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");

            XAxis.Location = Location.Bottom;

        }
    }

    /// <summary>
    /// The base constructor has already run before this body, so repeating its assignments changes
    /// nothing. The only new value is SelectedTabIndex 1, and PointBased3 and PointBased4 use 2 and
    /// 3 the same way.
    /// </summary>
    public class PointBased2 : PointBased {

        public PointBased2() {
            SelectedTreeNodeIndex = 6;
            SelectedTabIndex = 1;
            RuleName = "PointBased";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Bottom;
        }
    }
    public class PointBased3 : PointBased {

        public PointBased3() {
            SelectedTreeNodeIndex = 6;
            SelectedTabIndex = 2;
            RuleName = "PointBased";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Bottom;
        }
    }
    public class PointBased4 : PointBased {

        public PointBased4() {
            SelectedTreeNodeIndex = 6;
            SelectedTabIndex = 3;
            RuleName = "PointBased";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Bottom;
        }
    }
    #endregion

    /// <summary>
    /// Holds the open or closed state of the settings expander, stored as XML under the application
    /// data folder so it survives between sessions.
    /// </summary>
    public class ExpanderOptions {

        public ExpanderOptions() {
        }

        public bool IsExpanded { get; set; }

        /// <summary>
        /// Any failure, such as a missing or unreadable file, is swallowed and yields null. Callers
        /// must handle null as "no saved state".
        /// </summary>
        public static ExpanderOptions Get(string fileName) {

            try {

                return AppDomainUtils.ApplicationData.DeserializeXml(typeof(ExpanderOptions), fileName) as ExpanderOptions;

            } catch {


            }
            return null;


        }
        /// <summary>
        /// Write errors are swallowed, so a failed save leaves the previous file, or none, without
        /// telling the caller.
        /// </summary>
        public void Pesisit(string fileName) {
            try {
                AppDomainUtils.ApplicationData.SerializeXml(this, fileName);
            } catch {


            }
        }


    }
    /// <summary>
    /// Limitations imposed by the value of the length of the hosting element
    /// </summary>
    public class RuleActivationLimits {
        /// <summary>
        /// The minimum length of the host element for which the rule is applicable
        /// </summary>
        public double MinimumElementLength { get; set; }

        /// <summary>
        /// The maximum length of the host element for which the rule is applicable
        /// </summary>
        public double MaximumElementLength { get; set; } = 200;

        public RuleActivationLimits() {
        }
        /// <summary>
        /// Specify whether an element with the specified length can be placed on the element
        /// </summary>
        public bool Passes(double elementHostLength) {
            // With the defaults (minimum 0, maximum 200), a host of length 150 passes and one of
            // length 250 does not. The boundary values follow the rules of the IsBetween
            // extension.
            return elementHostLength.IsBetween(MinimumElementLength, MaximumElementLength);
        }
    }
    /// <summary>
    /// View model for one layout axis. Start and end offsets can be absolute lengths or fractions
    /// of the host curve length, and the two are kept mutually exclusive through the IsEnabled
    /// flags. Fields without XmlIgnore travel with the serialized rule, while the enable flags and
    /// display texts are rebuilt at run time.
    /// </summary>
    public class XAxisSettings : TypeElementData, ICloneable {
        private double _sideOffset;
        private double _startLayoutRotate;
        private double _endLayoutRotate;
        private double _centerLayoutRotate;
        private Location _location;
        private LayoutDirection _layoutDirection;
        private LayoutRule layoutRule;
        /// <summary>
        /// A new instance is created for each settings object, copies made by Clone included.
        /// </summary>
        public RuleActivationLimits RuleActivationConstraints { get; set; } = new RuleActivationLimits();

        /// <summary>
        /// Initial label text for the rotation input. PropertyChangedMY switches it between the
        /// center-rotate and start-rotate texts as the layout direction changes.
        /// </summary>
        private string _labelStartCenterRotate = Ac.Mui.Localization.GetString("labelCenterLayoutRotate");

        private string _displayName = "Layout Axis";

        private bool _expandered = false;
        private bool _isEnabledRelativeToLength;
        private bool _isEnabledLayoutRule;
        private bool _isEnabledStartExtension = false;
        private bool _isEnabledEndExtension = false;

        private double _endOffset = 0;
        private double _startOffset = 0;
        private double _startOffsetRelativeToLength = 0;
        private double _endOffsetRelativeToLength = 0;
        /// <summary>
        /// Starting layout values for a new axis: a spacing of 1.0, half the length as the relative
        /// value, and one element for the fixed count, both as an integer and as a double.
        /// </summary>
        private double _fixedmaxDistance = 1.0;
        private double _relativeToLength = 0.5;
        private int _fixedNumberInteger = 1;
        private double _fixedNumber = 1.0;
        private bool _isRotated90Degrees;
        private double _splitEndOffset = 0.0;
        private double _freeEndOffset = 0.0;
        [XmlIgnore]
        private string _labelMaxDistanceValue = Ac.Mui.Localization.GetString("labelFixedSpacing");
        [XmlIgnore]
        private string _labelFixedNumberValue = Ac.Mui.Localization.GetString("labelFixedNumber");
        private bool _enableOffsets = true;
        private bool _isEnabledFixedNumber = true;
        private bool _isEnabledFixedDistance = true;
        private bool _isEnabledStartRotation = true;
        public double SplitEndOffset { get => _splitEndOffset; set => _splitEndOffset = value; }
        public double FreeEndOffset { get => _freeEndOffset; set => _freeEndOffset = value; }

        /// <summary>
        /// Public and not marked XmlIgnore, so XmlSerializer writes this field as well as the
        /// LayoutPrecision property below it.
        /// </summary>
        public double _layoutPrecision = 0.0;

        public XAxisSettings() {
        }


        [XmlIgnore]
        public string DisplayName {
            get => _displayName;
            set => _displayName = value;
        }



        public double SideOffset {

            get => _sideOffset;

            set => _sideOffset = value;
        }
        /// <summary>
        /// Besides storing the value, the setter raises the start-side notifications, because
        /// IsEnabledStartRelativeLength depends on this offset being zero.
        /// </summary>
        public double StartOffset {

            get => _startOffset;

            set {
                _startOffset = value;
                StartRelatedFieldChanged();
            }


        }

        /// <summary>
        /// Same as StartOffset but for the end side: the notifications refresh
        /// IsEnabledEndRelativeLength, which depends on this value being zero.
        /// </summary>
        public double EndOffset {
            get => _endOffset;
            set {
                _endOffset = value;
                EndRelatedFieldChanged();
            }
        }

        /// <summary>
        /// Fraction of the curve length, used by GetStartOffsetDistance only when it is above zero.
        /// A nonzero value here disables the absolute StartOffset input through
        /// IsEnabledStartOffset.
        /// </summary>
        public double StartOffsetRelativeToLength {

            get => _startOffsetRelativeToLength;

            set {
                _startOffsetRelativeToLength = value;
                StartRelatedFieldChanged();
            }
        }
        public double EndOffsetRelativeToLength {
            get => _endOffsetRelativeToLength;
            set {
                _endOffsetRelativeToLength = value;
                EndRelatedFieldChanged();
            }
        }
        public string LabelStartCenterRotate {

            get => _labelStartCenterRotate;

            set {

                _labelStartCenterRotate = value;

                OnPropertyChanged("LabelStartCenterRotate");

            }
        }

        public double StartLayoutRotate {

            get => _startLayoutRotate;

            set {

                _startLayoutRotate = value;

                OnPropertyChanged("StartLayoutRotate");

            }
        }

        public double EndLayoutRotate {

            get => _endLayoutRotate;

            set {

                _endLayoutRotate = value;

                OnPropertyChanged("EndLayoutRotate");

            }
        }

        public double LayoutPrecision {

            get => _layoutPrecision;

            set {

                _layoutPrecision = value;

                OnPropertyChanged("LayoutPrecision");

            }
        }

        public double CenterLayoutRotate {

            get => _centerLayoutRotate;

            set {

                _centerLayoutRotate = value;

                OnPropertyChanged("CenterLayoutRotate");

            }
        }

        public Location Location {

            get => _location;

            set {
                _location = value;

                OnPropertyChanged("Location");
            }
        }

        public LayoutDirection LayoutDirection {

            get => _layoutDirection;

            set {

                _layoutDirection = value;

                OnPropertyChanged("LayoutDirection");

            }
        }


        public LayoutRule LayoutRule {

            get => layoutRule;

            set {

                layoutRule = value;

                OnPropertyChanged("LayoutRule");

            }
        }

        public double FixedMaximalDistance {

            get => _fixedmaxDistance;

            set {

                _fixedmaxDistance = value;

                OnPropertyChanged("FixedMaximalDistance");

            }
        }

        public double RelativeToLength {

            get => _relativeToLength;

            set {

                _relativeToLength = value;

                OnPropertyChanged("RelativeToLength");

            }
        }

        public int FixedNumberInteger {

            get => _fixedNumberInteger;

            set {

                _fixedNumberInteger = value;

                OnPropertyChanged("FixedNumberInteger");

            }
        }

        public double FixedNumber {

            get => _fixedNumber;

            set {

                _fixedNumber = value;

                OnPropertyChanged("FixedNumber");

            }
        }


        public string LabelFixedNumberValue {

            get => _labelFixedNumberValue;

            set {

                _labelFixedNumberValue = value;

                OnPropertyChanged("LabelFixedNumberValue");

            }
        }






        public bool IsRotated90Degrees {
            get => _isRotated90Degrees;
            set {
                _isRotated90Degrees = value;
                OnPropertyChanged("IsRotated90Degrees");
            }
        }

        public string LabelMaxDistanceValue {

            get {
                // Swaps the fixed-distance label text for the fixed-spacing text every time it is
                // read, so that older text is never shown even if it was assigned or loaded.
                if(_labelMaxDistanceValue == Ac.Mui.Localization.GetString("labelFixedDistance")) {
                    _labelMaxDistanceValue = Ac.Mui.Localization.GetString("labelFixedSpacing");
                }
                return _labelMaxDistanceValue;
            }

            set {

                _labelMaxDistanceValue = value;

                OnPropertyChanged("LabelMaxDistanceValue");

            }
        }


        /// <summary>
        /// Each get reads ExpanderOptions.xml from disk, and each set rewrites it. Every axis
        /// settings object therefore shares one expander state, and the last value written wins. If
        /// reading fails, the getter returns the last value held in memory.
        /// </summary>
        [XmlIgnore]
        public bool Expandered {
            get {
                var check = ExpanderOptions.Get("ExpanderOptions.xml");
                if(check != null) {
                    _expandered = check.IsExpanded;
                }


                return _expandered;


            }
            set {

                _expandered = value;
                var so = new ExpanderOptions() { IsExpanded = _expandered };
                so.Pesisit("ExpanderOptions.xml");

                OnPropertyChanged("Expandered");
            }
        }

        [XmlIgnore]
        public bool EnableOffsets {
            get => _enableOffsets;
            set {
                _enableOffsets = value;
                OnPropertyChanged("EnableOffsets");
            }
        }

        [XmlIgnore]
        public bool IsEnabledFixedNumber {
            get => _isEnabledFixedNumber;
            set {
                _isEnabledFixedNumber = value;
                OnPropertyChanged("IsEnabledFixedNumber");
            }
        }
        [XmlIgnore]
        public bool IsEnabledFixedDistance {
            get => _isEnabledFixedDistance;
            set {
                _isEnabledFixedDistance = value;
                OnPropertyChanged("IsEnabledFixedDistance");
            }
        }





        [XmlIgnore]
        public bool IsEnabledRelativeToLength {
            get => _isEnabledRelativeToLength;
            set {

                _isEnabledRelativeToLength = value;
                OnPropertyChanged("IsEnabledRelativeToLength");


            }

        }


        /// <summary>
        /// Computed from other values and never stored, so code that changes LayoutRule or the
        /// start or end extension inputs must raise this name by hand, as PropertyChangedMY does.
        /// </summary>
        [XmlIgnore]
        public bool IsEnabledLayoutPrecision => LayoutRule == LayoutRule.FixedNumberAndRelativeToLength || IsEnabledEndRelativeLength || IsEnabledStartRelativeLength;
        [XmlIgnore]
        public bool IsEnabledLayoutRule {
            get => _isEnabledLayoutRule;

            set {
                _isEnabledLayoutRule = value;
                OnPropertyChanged("IsEnabledLayoutRule");
            }
        }
        [XmlIgnore]
        public bool IsEnabledStartExtension { get => _isEnabledStartExtension;
            set {
                _isEnabledStartExtension = value;
                StartRelatedFieldChanged();
            }
        }

        /// <summary>
        /// The three derived start flags all depend on IsEnabledStartExtension, StartOffset or
        /// StartOffsetRelativeToLength, so a change to any of them raises all three names. This
        /// keeps the bound controls in step.
        /// </summary>
        private void StartRelatedFieldChanged() {

            OnPropertyChanged("IsEnabledStartExtension");
            OnPropertyChanged("IsEnabledStartRelativeLength");
            OnPropertyChanged("IsEnabledStartOffset");

        }
        [XmlIgnore]
        public bool IsEnabledStartRotation {
            get => _isEnabledStartRotation;

            set {
                _isEnabledStartRotation = value;
                OnPropertyChanged("IsEnabledStartRotation");
            }
        }

        [XmlIgnore]
        public bool IsEnabledEndExtension { get => _isEnabledEndExtension;
            set {
                _isEnabledEndExtension = value;
                EndRelatedFieldChanged();
            }

        }

        private void EndRelatedFieldChanged() {
            OnPropertyChanged("IsEnabledEndExtension");
            OnPropertyChanged("IsEnabledEndRelativeLength");
            OnPropertyChanged("IsEnabledEndOffset");
        }

        /// <summary>
        /// The absolute and relative inputs lock each other out. For example, with the end
        /// extension on and EndOffset 0.5, the relative input is disabled. Only when EndOffset
        /// returns to zero can a relative value be typed.
        /// </summary>
        [XmlIgnore]
        public bool IsEnabledEndRelativeLength => IsEnabledEndExtension && EndOffset.IsZero();
        [XmlIgnore]
        public bool IsEnabledStartRelativeLength => IsEnabledStartExtension && StartOffset.IsZero();
        [XmlIgnore]
        public bool IsEnabledStartOffset => IsEnabledStartExtension && StartOffsetRelativeToLength.IsZero();
        [XmlIgnore]
        public bool IsEnabledEndOffset => IsEnabledEndExtension && EndOffsetRelativeToLength.IsZero();

        /// <summary>
        /// The base handler runs first, then this method adjusts the dependent state for the
        /// property that changed. Any exception in the switch is swallowed, so a failure partway
        /// through leaves the flags it had already set.
        /// </summary>
        public override void PropertyChangedMY(object sender, PropertyChangedEventArgs e) {
            base.PropertyChangedMY(sender, e);
            string propName = e.PropertyName;
            try {
                switch(propName) {
                    case "LayoutRule":
                        // The relative-to-length input is editable only for the combined
                        // fixed-number and relative-to-length rule. The branches below choose
                        // which of the number and distance inputs stay active and which label
                        // texts they show.
                        IsEnabledRelativeToLength = LayoutRule == LayoutRule.FixedNumberAndRelativeToLength;
                        if(LayoutRule == LayoutRule.fixednumber) {
                            IsEnabledFixedNumber = true;
                            IsEnabledFixedDistance = false;
                            // The number label is changed only for the StartEnd direction. For
                            // other directions it keeps the text set by the last direction change.
                            if(LayoutDirection == LayoutDirection.StartEnd) {
                                GetDescriptionForLabelNumber(FixedNumberValue.fixednumber);
                            }
                        } else if(LayoutRule == LayoutRule.fixedmaxdistance) {
                            IsEnabledFixedNumber = false;
                            IsEnabledFixedDistance = true;
                            GetDescriptionForLabelDistance(MaxDistancerValue.fixedmaximaldistance);
                        } else if(LayoutRule == LayoutRule.FixedSpacing) {
                            IsEnabledFixedNumber = false;
                            IsEnabledFixedDistance = true;
                            GetDescriptionForLabelDistance(MaxDistancerValue.fixeddistance);
                        } else {
                            IsEnabledFixedNumber = true;
                            IsEnabledFixedDistance = true;
                            GetDescriptionForLabelDistance(MaxDistancerValue.fixeddistance);
                            if(LayoutDirection == LayoutDirection.StartEnd) {
                                GetDescriptionForLabelNumber(FixedNumberValue.endandatartfixednumber);
                            }
                            // In the combined branches, if the distance label is still empty after
                            // the description lookup, it falls back to a text from the resource
                            // manager.
                            if(string.IsNullOrEmpty(LabelMaxDistanceValue))
                                LabelMaxDistanceValue = ResourceSmartDetails.ResourceManager.GetString("labelFixedMaximalDistance");
                        }

                        OnPropertyChanged("IsEnabledLayoutPrecision");
                        break;
                    case "LayoutDirection":
                        // Offsets are disabled only for placement by gravity point. Every other
                        // direction re-enables them.
                        if(LayoutDirection == LayoutDirection.ByGravityPoint) {
                            EnableOffsets = false;
                        } else {
                            EnableOffsets = true;
                        }
                        // For Free, ByGravityPoint, ConnectedEnd and ConnectionCenter, both
                        // extensions are turned off and the rotation label is reset to the center
                        // text. Of these, only ByGravityPoint keeps the layout-rule choice
                        // editable.
                        if(LayoutDirection == LayoutDirection.Free || LayoutDirection == LayoutDirection.ByGravityPoint || LayoutDirection == LayoutDirection.ConnectedEnd || LayoutDirection == LayoutDirection.ConnectionCenter) {
                            if(LayoutDirection == LayoutDirection.ByGravityPoint) {
                                // ByGravityPoint allows only the two combined rules. Any other
                                // rule is replaced with fixednumberAndfixeddistance, and if a
                                // combined rule is already set, the relative input is re-enabled
                                // instead.
                                if(LayoutRule != LayoutRule.fixednumberAndfixeddistance && LayoutRule != LayoutRule.FixedNumberAndRelativeToLength) {
                                    LayoutRule = LayoutRule.fixednumberAndfixeddistance;
                                } else {
                                    IsEnabledRelativeToLength = true;
                                }
                                IsEnabledLayoutRule = true;
                            } else {
                                // The other three directions force fixednumberAndfixeddistance and
                                // lock the rule selector and the relative input.
                                LayoutRule = LayoutRule.fixednumberAndfixeddistance;
                                IsEnabledLayoutRule = false;
                                IsEnabledRelativeToLength = false;
                            }
                            IsEnabledStartExtension = false;
                            IsEnabledEndExtension = false;
                            IsEnabledStartRotation = true;
                            GetDescriptionForLabelNumber(FixedNumberValue.fixednumber);
                            GetDescriptionForLabelDistance(MaxDistancerValue.fixeddistance);

                            LabelStartCenterRotate = Ac.Mui.Localization.GetString("labelCenterLayoutRotate");
                            OnPropertyChanged("IsEnabledLayoutPrecision");
                            // The method returns early, so the End, Start and StartEnd setup below
                            // never runs for these directions.
                            return;
                        }
                        // With the End direction, only the end extension is usable and start
                        // rotation is switched off. A FixedSpacing rule is kept, and any other
                        // rule becomes fixednumberAndfixeddistance.
                        if(LayoutDirection == LayoutDirection.End) {
                            GetDescriptionForLabelNumber(FixedNumberValue.endfixednumber);
                            IsEnabledStartRotation = false;
                            IsEnabledLayoutRule = true;
                            IsEnabledStartExtension = false;
                            IsEnabledEndExtension = true;
                            if(LayoutRule != LayoutRule.FixedSpacing) {
                                LayoutRule = LayoutRule.fixednumberAndfixeddistance;
                            }
                        } else if(LayoutDirection == LayoutDirection.Start) {
                            GetDescriptionForLabelNumber(FixedNumberValue.startfixednumber);
                            IsEnabledStartRotation = true;
                            IsEnabledLayoutRule = true;
                            IsEnabledStartExtension = true;
                            IsEnabledEndExtension = false;
                            LabelStartCenterRotate = Ac.Mui.Localization.GetString("labelStartRotate");
                            if(LayoutRule != LayoutRule.FixedSpacing) {
                                LayoutRule = LayoutRule.fixednumberAndfixeddistance;
                            }

                        } else {
                            // The remaining directions enable both extensions and start rotation.
                            // The plain fixed-number label is used only for the fixednumber rule
                            // with StartEnd, and every other case gets the start-and-end label.
                            if(LayoutRule == LayoutRule.fixednumber && LayoutDirection == LayoutDirection.StartEnd) {
                                GetDescriptionForLabelNumber(FixedNumberValue.fixednumber);
                            } else {
                                GetDescriptionForLabelNumber(FixedNumberValue.endandatartfixednumber);
                            }
                            IsEnabledStartRotation = true;
                            IsEnabledLayoutRule = true;
                            IsEnabledStartExtension = true;
                            IsEnabledEndExtension = true;
                            LabelStartCenterRotate = Ac.Mui.Localization.GetString("labelStartRotate");
                        }

                        OnPropertyChanged("IsEnabledLayoutPrecision");
                        break;
                    case "Location":
                        // Keeps LocationName, declared in the base class, in step with the enum,
                        // using its ToString name, for example "Bottom".
                        LocationName = Location.ToString();
                        break;
                    default:
                        break;
                }
            } catch(Exception) {

            }

        }

        /// <summary>
        /// Sets the distance label through the LabelMaxDistanceValue setter, so the new text raises
        /// its own notification.
        /// </summary>
        public void GetDescriptionForLabelDistance(MaxDistancerValue type) {
            LabelMaxDistanceValue = DetailSettings.GetDescription(type);
        }

        public override object Clone() {
            // The copy gets its own activation limits, so changing limits on the clone leaves the
            // source as it is.
            var clone = (XAxisSettings)base.Clone();
            clone.RuleActivationConstraints = new RuleActivationLimits { MinimumElementLength = RuleActivationConstraints.MinimumElementLength, MaximumElementLength = RuleActivationConstraints.MaximumElementLength };
            return clone;
        }

        /// <summary>
        /// Looks up the enum's description text and assigns it through LabelFixedNumberValue, so
        /// the bound label refreshes.
        /// </summary>
        private void GetDescriptionForLabelNumber(FixedNumberValue type) {
            LabelFixedNumberValue = EvmeVik.Revit.Extentions.Common.Enums.EnumHelper.GetDescription(type);
        }

        /// <summary>
        /// Returns the start offset as a length along the host. When a relative fraction is set and
        /// the curve is bound, the offset is measured on the curve and passed through the precision
        /// setting. Otherwise it returns the absolute StartOffset.
        /// </summary>
        public double GetStartOffsetDistance(Autodesk.Revit.DB.Curve curve) {


            // The relative path needs a fraction above zero and within 0 to 1, and a bound curve.
            // With a null or unbound curve, or a fraction of 0, it falls back to the absolute
            // value.
            if(StartOffsetRelativeToLength.IsMoreThenZero() && curve != null && curve.IsBound && StartOffsetRelativeToLength.IsBetween(0, 1)) {
                double distance = EvmeVik.Geometry.CurveUtils.GetEndPoint(curve, 0).GetDistance(curve.Evaluate(StartOffsetRelativeToLength, true), StartOffset);

                // Curve.Evaluate with normalized set to true reads the fraction as a share of the
                // curve's parameter range, so 0.25 picks the point a quarter of the way along. The
                // distance from endpoint 0 to that point is then passed to the precision manager
                // built from LayoutPrecision.
                var value = new DetailsLayoutPrecisionManager(LayoutPrecision).Apply(distance);
                return value;
            } else {
                return StartOffset;
            }


        }
        /// <summary>
        /// End-side counterpart of GetStartOffsetDistance. It uses EndOffsetRelativeToLength and
        /// EndOffset with the same guards, falls back to EndOffset in the same way, and applies the
        /// same precision step.
        /// </summary>
        public double GetEndOffsetDistance(Autodesk.Revit.DB.Curve curve) {

            if(EndOffsetRelativeToLength.IsMoreThenZero() && curve != null && curve.IsBound && EndOffsetRelativeToLength.IsBetween(0, 1)) {
                double distance = EvmeVik.Geometry.CurveUtils.GetEndPoint(curve, 0).GetDistance(curve.Evaluate(EndOffsetRelativeToLength, true), EndOffset);

                var value = new DetailsLayoutPrecisionManager(LayoutPrecision).Apply(distance);
                return value;
            } else {
                return EndOffset;
            }

        }
    }
}
