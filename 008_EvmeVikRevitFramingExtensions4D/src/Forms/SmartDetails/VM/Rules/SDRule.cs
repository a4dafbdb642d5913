/*
 * Keeps one smart-detail rule for the configuration window: its detail family, connection-type,
 * X-axis and Y-axis settings, and the tab and group-box header colors that show whether the chosen
 * detail family is inserted and found in the Revit document. Assigning DetailSettings or
 * ConnTypeSettings looks the family up through SmartDetailsCacheController, then either refreshes
 * its stored id and unique id or marks it as missing, and finally subscribes this rule to that
 * object's PropertyChanged. Changes from the detail settings, from the X axis and from the rule's
 * own OnPropertyChanged all go through DetailSettingsPropertyChanged. Connection-type changes go
 * to ConnTypeSettings_PropertyChanged. Both handlers recolor headers or force dependent axis and
 * connection values, and the Is...Rule predicates classify a rule only by its runtime subclass.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Xml;
using Autodesk.Revit.DB;
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.TreeItems;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Attributes;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;


using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.View.Tabs;



namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// The rule kind comes from the subclass, and the predicates below test it with is-checks, so a
    /// subclass that derives from none of the listed types returns false from every predicate.
    /// </summary>
    public class SDRule : ICloneable, INotifyPropertyChanged
    {
        // ================= adding/editing a rule into configuration window =================
        private DetailSettings _detailSettings;
        private XAxisSettings _xAxis;
        private ConnTypeSettings _connTypeSettings;
        private YAxisSettings _yAxis;
        private bool _isSplitRule = false;
        private string _description;
        private CustomTabControlHeaderColor _customTabHeaderColor = CustomTabControlHeaderColor.Black;
        private CustomTabControlHeaderColor _customGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
        /// <summary>
        /// XmlIgnore keeps these runtime-only values out of XmlSerializer output, so a deserialized
        /// rule starts with these initial values.
        /// </summary>
        [XmlIgnore]
        public string RuleName = "";
        [XmlIgnore]
        public string BaseImage = "";
        [XmlIgnore]
        public int SelectedTreeNodeIndex = 1;
        /// <summary>
        /// Unique id of a detail family that could not be found; the handler compares a later found
        /// element against it to decide whether the earlier missing state can be cleared.
        /// </summary>
        [XmlIgnore]
        public string MissingEUid = "";
        /// <summary>
        /// Quoted family and type name of the missing detail; it stays empty until a lookup fails,
        /// and the handler checks it against "" to choose the not-found header.
        /// </summary>
        [XmlIgnore]
        public string missingNameOfEl = "";
        /// <summary>
        /// After construction all four settings objects exist, so the handlers and predicates only
        /// meet null if a setter is later given null.
        /// </summary>
        public SDRule()
        {
            // The axes are created before ConnTypeSettings because the ConnTypeSettings setter
            // reads XAxis.Location. While ConnTypeSettings is still null, the XAxis setter skips
            // subscribing, so this XAxis is hooked to DetailSettingsPropertyChanged further below.
            XAxis = new XAxisSettings
            {
                DisplayName = "X"
            };
            YAxis = new YAxisSettings
            {
                DisplayName = "Y"
            };
            ConnTypeSettings = new ConnTypeSettings
            {
                DisplayName = "C"
            };
            _xAxis.PropertyChanged += DetailSettingsPropertyChanged;
            // Assigned last, so its setter colors the headers once the other settings exist; the
            // defaults of InsertDetails and FamilySymbolID from the parameterless constructor
            // decide which branch runs.
            DetailSettings = new DetailSettings();
        }

        public string Description
        {
            get => _description;
            // Goes through OnPropertyChanged, which also feeds the name into the handler, where
            // Description matches no branch.
            set { _description = value; this.OnPropertyChanged(nameof(Description)); }
        }
        //SD - 30_sd_Set detail and dims
        //SD300 - NRRD - 3_Editing connection - Saving DROP-DOWN families
        public DetailSettings DetailSettings
        {
            get => _detailSettings;
            // The colors follow from two inputs: InsertDetails, and whether FamilySymbolID is -1,
            // meaning no family is chosen. A null value is only stored, with no coloring and no
            // subscription.
            set
            {
                _detailSettings = value;
                if (_detailSettings != null)
                {
                    // Inserted with a chosen family: a found element rewrites the stored unique id
                    // and integer id, so both match the open document, and the tab turns green.
                    if (DetailSettings.InsertDetails && DetailSettings.FamilySymbolID != -1)
                    {
                        Element element = SmartDetailsCacheController.CheckElementInDocument(DetailSettings);

                        if (element != null)
                        {
                            DetailSettings.FamilySymboUID = element.UniqueId;
                            DetailSettings.FamilySymbolID = element.Id.IntegerValue;
                            CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                            CustomTabHeaderColor = CustomTabControlHeaderColor.Green;
                            DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                        }
                        else
                        {
                            // Trying to find an element in the Project - weird atempt
                            element = SmartDetailsCacheController.CheckElementInDocument(DetailSettings);

                            if (element != null)
                            {
                                DetailSettings.FamilySymboUID = element.UniqueId;
                                DetailSettings.FamilySymbolID = element.Id.IntegerValue;
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                                CustomTabHeaderColor = CustomTabControlHeaderColor.Green;
                                DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                            }
                            else
                            {
                                // When checking DetailSettings.FamilySymbolID == -1 is OK, but sometimes rules were not find with ID == -1
                                missingNameOfEl = this.PutIntoQuotes(DetailSettings.FamilyName, DetailSettings.FamilyTypeName);

                                // Null or empty family and type names make PutIntoQuotes return
                                // just a quote, " : " and a quote; then no name is shown and both
                                // headers stay black instead of the red not-found text.
                                if (missingNameOfEl == "\" : \"")
                                {
                                    MissingEUid = DetailSettings.FamilySymboUID;
                                    DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                                    CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                                    CustomTabHeaderColor = CustomTabControlHeaderColor.Black;
                                }
                                else
                                {
                                    MissingEUid = DetailSettings.FamilySymboUID;
                                    // The header is labelDetail, two spaces, the quoted name, a
                                    // space, labelNotFound and a period, with both headers red.
                                    DetailSettings.DisplayHeaderName = string.Concat(Localization.GetString("labelDetail"), "  ", missingNameOfEl, " ", Localization.GetString("labelNotFound"), ".");
                                    CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Red;
                                    CustomTabHeaderColor = CustomTabControlHeaderColor.Red;
                                }
                            } 
                        }
                    }
                    else if (DetailSettings.InsertDetails && DetailSettings.FamilySymbolID == -1)
                    {
                        CustomTabHeaderColor = CustomTabControlHeaderColor.Red;
                        CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    }
                    else if (!DetailSettings.InsertDetails && DetailSettings.FamilySymbolID != -1)
                    {
                        if (SmartDetailsCacheController.CheckElementInDocument(DetailSettings) != null)
                        {
                            CustomTabHeaderColor = CustomTabControlHeaderColor.Orange;
                            CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                        }
                        else
                        {
                            CustomTabHeaderColor = CustomTabControlHeaderColor.Black;
                            CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                        }
                    }
                    else
                    {
                        CustomTabHeaderColor = CustomTabControlHeaderColor.Black;
                        CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    }
                    // Subscribed after every write above, so changing FamilySymboUID or
                    // FamilySymbolID inside this setter never re-enters this rule's handler.
                    _detailSettings.PropertyChanged += DetailSettingsPropertyChanged;
                }
            }
        }
        public ConnTypeSettings ConnTypeSettings
        {
            get => _connTypeSettings;
            // Copies the X-axis location as text, then validates FamilySymbolID. An id that no
            // longer resolves is reset to -1 with an empty unique id, so a connection family
            // missing from the document reads as not chosen.
            set
            {
                _connTypeSettings = value;
                if (_connTypeSettings != null)
                {
                    // XAxis is already set when the constructor reaches this setter, so the
                    // location name is filled in from the start.
                    if (XAxis != null)
                    {
                        ConnTypeSettings.LocationName = XAxis.Location.ToString();
                    }
                    if (ConnTypeSettings.FamilySymbolID != -1)
                    {
                        var elementConn = SmartDetailsCacheController.CheckElementInDocument(ConnTypeSettings);
                        if (elementConn != null)
                        {
                            ConnTypeSettings.FamilySymboUID = elementConn.UniqueId;
                            ConnTypeSettings.FamilySymbolID = elementConn.Id.IntegerValue;
                        }
                        else
                        {
                            ConnTypeSettings.FamilySymboUID = "";
                            ConnTypeSettings.FamilySymbolID = -1;

                        }
                    }
                    // Only ConnTypeSettings_PropertyChanged listens here; connection changes reach
                    // DetailSettingsPropertyChanged only through names this rule re-raises with
                    // OnPropertyChanged.
                    _connTypeSettings.PropertyChanged += ConnTypeSettings_PropertyChanged;
                }
            }
        }
        /// <summary>
        /// These values are constant; ConnTypeSettings_PropertyChanged re-raises their names only
        /// so that bindings read them again.
        /// </summary>
        [XmlIgnore]
        public Visibility XAxisVisibility => Visibility.Visible;
        [XmlIgnore]
        public Visibility RotateInMainSetingsVisibility => Visibility.Collapsed;
        public XAxisSettings XAxis
        {
            get => _xAxis;
            // Subscribes only when connection settings exist. In the constructor they do not yet
            // exist; in Clone the memberwise-copied reference is non-null, so the cloned axis gets
            // the clone's handler.
            set
            {
                _xAxis = value;
                if (_connTypeSettings != null)
                {
                    _xAxis.PropertyChanged += DetailSettingsPropertyChanged;
                }
            }
        }
        /// <summary>
        /// No handler is attached to the Y axis, so changes made on it trigger nothing here; this
        /// rule only writes to it.
        /// </summary>
        public YAxisSettings YAxis
        {
            get => _yAxis;
            set => _yAxis = value;
        }

        public int SelectedTabIndex { get; set; }
        /// <summary>
        /// Neither header color is serialized; both are recomputed by the setters and handlers from
        /// InsertDetails, FamilySymbolID and the document lookup.
        /// </summary>
        [XmlIgnore]
        public CustomTabControlHeaderColor CustomTabHeaderColor
        {
            get => _customTabHeaderColor;
            set
            {
                _customTabHeaderColor = value;
                this.OnPropertyChanged(nameof(CustomTabHeaderColor));
            }
        }
        [XmlIgnore]
        public CustomTabControlHeaderColor CustomGroupBoxHeaderColor
        {
            get => _customGroupBoxHeaderColor;
            set
            {
                _customGroupBoxHeaderColor = value;
                this.OnPropertyChanged(nameof(CustomGroupBoxHeaderColor));
            }
        }
        public bool IsSplitRule
        {
            get => _isSplitRule;
            // Setting true also moves SelectedTreeNodeIndex to 7; setting false leaves the index
            // unchanged.
            set
            {
                _isSplitRule = value;
                if (value)
                {
                    SelectedTreeNodeIndex = 7;
                }
            }
        }
        // ============================ methods ==============================
        public bool IsPointBased()
        {
            // True when this instance is a PointEndFaces, a PointSideFaces or a PointBased.
            return IsEndPointRule() || IsSidePointRule() || IsHeightPointRule();
        }
        public bool IsEndPointRule()
        {
            return this is PointEndFaces;
        }
        public bool IsSidePointRule()
        {
            return this is PointSideFaces;
        }
        public bool IsHeightPointRule()
        {
            return this is PointBased;
        }
        public bool IsEndLineRule()
        {
            return this is LineEndFaces;
        }
        public bool IsSideLineRule()
        {
            return IsHorizontalSideLineRule() || IsVerticalSideLineRule();
        }
        public bool IsHorizontalSideLineRule()
        {
            return this is LineSideFaces;
        }
        public bool IsVerticalSideLineRule()
        {
            return this is LineVerticalSideFaces;
        }
        public bool IsHeightLineRule()
        {
            return this is LineTopBottomBased;
        }
        public bool IsHeightLineRuleCopy()
        {
            // The four copy types are tested one by one; IsHeightRule includes them, but
            // IsHeightLineRule does not.
            return this is LineTopBottomBasedCopy || this is LineTopBottomBasedCopy2 || this is LineTopBottomBasedCopy3 || this is LineTopBottomBasedCopy4;
        }

        /// <summary>
        /// DetailSettings, XAxis, YAxis and ConnTypeSettings must all be non-null, because each is
        /// cloned without a check.
        /// </summary>
        public Object Clone()
        {
            var newDetail = (DetailSettings)DetailSettings.Clone();
            // MemberwiseClone copies references only, so the returned rule is given its own detail,
            // axis and connection settings through the setters, which hook them to its handlers,
            // and none of this rule's subscribers. The detail copy is memberwise too, so this
            // rule's handler is taken off it first.
            newDetail.PropertyChanged -= DetailSettingsPropertyChanged;
            var rule = (SDRule)this.MemberwiseClone();
            // Assigning the event field drops the subscribers that MemberwiseClone copied from
            // this rule.
            rule.PropertyChanged = null;
            // Assigned while rule._connTypeSettings still holds the copied reference, which makes
            // the XAxis setter subscribe; the ConnTypeSettings setter then reads the Location of
            // this new axis.
            rule.XAxis = (XAxisSettings)XAxis.Clone();
            rule.YAxis = (YAxisSettings)YAxis.Clone();
            rule.ConnTypeSettings = (ConnTypeSettings)ConnTypeSettings.Clone();
            // The setter reruns the document lookup and header coloring for the clone, then
            // subscribes the clone's handler.
            rule.DetailSettings = newDetail;
            return rule;
        }

        //SD300 - Open settings - Collecting parametrs of all types of ties, after opening settings
        /// <summary>
        /// Set selected element to FamilySymbol
        /// </summary>
        /// <param name="document"></param>
        public void SetFamilySymbolIdByUID(Document document)
        {
            // Only a FamilySymbol updates the id; a null result, an element of another type, or
            // any exception from the lookup leaves FamilySymbolID unchanged.
            try
            {
                var element = CollectorUtils.GetElement(document, DetailSettings.FamilySymboUID);
                if (element is FamilySymbol)
                {
                    var familySymbol = element as FamilySymbol;
                    DetailSettings.FamilySymbolID = familySymbol.Id.IntegerValue;
                }
            }
            catch
            {
            }

        }
        private string PutIntoQuotes(string value, string value2)
        {
            // Example: ("Beam_Tie", "A") gives "Beam__Tie : A" wrapped in double quotes, because
            // each underscore is doubled after quoting.
            return ("\"" + value + " : " + value2 + "\"").Replace("_", "__");

        }

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // Each name is also passed to DetailSettingsPropertyChanged. Within this class the
            // chain ends: Location raises ConnectToCategory, which raises
            // LabelMaximalSearchingDistance and ConnectionDirection, and neither of those
            // re-raises anything.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            DetailSettingsPropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        //SD300 - NRRD - 2_Editing connection - Saving CHECKBOX families
        protected void DetailSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dispatches on PropertyName only and ignores sender, so the same name from
            // DetailSettings, from XAxis or from this rule takes the same branch.
            if (e.PropertyName == "InsertDetails" || e.PropertyName == "FamilySymbolID")
            {
                // Unlike the DetailSettings setter, this branch makes no document lookup; a chosen
                // id alone turns the tab green.
                if (DetailSettings.InsertDetails && DetailSettings.FamilySymbolID != -1)
                {
                    CustomTabHeaderColor = CustomTabControlHeaderColor.Green;
                    CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                }
                else if (DetailSettings.InsertDetails && DetailSettings.FamilySymbolID == -1)
                {
                    // With an empty unique id there is no lookup, the header text and group color
                    // stay as they were, and only the tab turns red below.
                    if (DetailSettings.FamilySymboUID != "")
                    {
                        var element = SmartDetailsCacheController.CheckElementInDocument(DetailSettings);

                        if (element != null)
                        {
                            // The element found is the one recorded as missing, so the earlier
                            // not-found header is cleared.
                            if (MissingEUid == element.UniqueId)
                            {
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                                CustomTabHeaderColor = CustomTabControlHeaderColor.Green;
                                DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                            }
                            else if (missingNameOfEl != "")
                            {
                                DetailSettings.DisplayHeaderName = string.Concat(Localization.GetString("labelDetail"), "  ", missingNameOfEl, " ", Localization.GetString("labelNotFound"), ".");
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Red;
                            }
                            else
                            {
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                                DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                            }
                        }
                        else
                        {
                            missingNameOfEl = this.PutIntoQuotes(DetailSettings.FamilyName, DetailSettings.FamilyTypeName);
                            if (missingNameOfEl == "\" : \"")
                            {
                                MissingEUid = DetailSettings.FamilySymboUID;
                                DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                            }
                            else
                            {
                                MissingEUid = DetailSettings.FamilySymboUID;
                                DetailSettings.DisplayHeaderName = string.Concat(Localization.GetString("labelDetail"), "  ", missingNameOfEl, " ", Localization.GetString("labelNotFound"), ".");
                                CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Red;
                            }
                        }
                    }
                    // Runs after every path above, so the tab always ends red in this branch; the
                    // paths differ only in the group-box color and the header text.
                    CustomTabHeaderColor = CustomTabControlHeaderColor.Red;
                }
                else if (!DetailSettings.InsertDetails && DetailSettings.FamilySymbolID != -1)
                {

                    if (SmartDetailsCacheController.CheckElementInDocument(DetailSettings) != null)
                    {
                        CustomTabHeaderColor = CustomTabControlHeaderColor.Orange;
                        CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    }
                    else
                    {
                        CustomTabHeaderColor = CustomTabControlHeaderColor.Black;
                        CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    }

                    DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                }
                else
                {
                    CustomTabHeaderColor = CustomTabControlHeaderColor.Black;
                    CustomGroupBoxHeaderColor = CustomTabControlHeaderColor.Black;
                    DetailSettings.DisplayHeaderName = Localization.GetString("labelDetail");
                }
            }
            //SD300 - NRRD - 2_Editing connection - Saving RADIOBUTTON connections
            else if (e.PropertyName == "Location")
            {
                var directions = Enum.GetValues(typeof(ConnectionDirection));
                // The connection settings keep a text copy of the X-axis location, and
                // ConnectToCategory is raised so that its dependents refresh too.
                ConnTypeSettings.LocationName = XAxis.Location.ToString();
                this.OnPropertyChanged("ConnectToCategory");
            }
            // A separate if, reached through the nested OnPropertyChanged call with its own event
            // args; the outer call carries on with Location, which matches none of the later ifs.
            if (e.PropertyName == "ConnectToCategory")
            {
                this.OnPropertyChanged("LabelMaximalSearchingDistance");
                this.OnPropertyChanged(nameof(ConnectionDirection));
            }
            if (e.PropertyName == "ConnectionDirection")
            {
                // TopAndBottomFaces allows a maximal gap but no intersection family and type, and
                // it pins the direction to TopAndBottom.
                if (ConnTypeSettings.ConnectionType == ConnectionType.TopAndBottomFaces)
                {
                    ConnTypeSettings.IsEnabledMaximalGap = true;
                    ConnTypeSettings.EnabledIntersectionFamilyAndType = false;
                    if (ConnTypeSettings.ConnectionDirection != ConnectionDirection.TopAndBottom)
                    {
                        ConnTypeSettings.ConnectionDirection = ConnectionDirection.TopAndBottom;
                    }
                }
                else
                {
                    // For other types, the intersection family and type are enabled only for types
                    // IsValidConnection accepts, and any direction IsFacesStrict accepts is
                    // replaced by Top.
                    ConnTypeSettings.IsEnabledMaximalGap = false;

                    if (ConnectionTypeExtensions.IsValidConnection(ConnTypeSettings.ConnectionType))
                    {
                        ConnTypeSettings.EnabledIntersectionFamilyAndType = true;
                    }
                    else
                    {
                        ConnTypeSettings.EnabledIntersectionFamilyAndType = false;

                    }

                    if (ConnectionDirectionExtensions.IsFacesStrict(ConnTypeSettings.ConnectionDirection))
                    {
                        ConnTypeSettings.ConnectionDirection = ConnectionDirection.Top;
                    }
                }
            }
            // An X layout by gravity point makes the Y layout follow and turns Y offsets off. Any
            // other X layout re-enables the Y layout control and the offsets but keeps the current
            // Y layout value.
            if (e.PropertyName == "LayoutDirection")
            {
                if(XAxis.LayoutDirection == LayoutDirection.ByGravityPoint)
                {
                    YAxis.YLayoutDirection = LayoutDirection.ByGravityPoint;
                    YAxis.EnableYOffsets = false;
                }
                else
                {
                    YAxis.IsEnabledYLayoutDirection = true;
                    YAxis.EnableYOffsets = true;
                }
            }

        }

        /// <summary>
        /// Receives events from ConnTypeSettings only, subscribed in its setter.
        /// </summary>
        protected void ConnTypeSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //SD300 - NRRD - 2_Editing connection - Saving RADIOBUTTON connections
            //SD300 - NRRD - 2_Editing connection - Saving RADIOBUTTON connections - Inheritance connType.Direction on MORE checkbox (for lisopnose)
            //SD300 - NRRD - 2_Editing connection - Saving RADIOBUTTON connections - Inheritance connType.Direction 
            if (e.PropertyName == "ConnectionDirection")
            {
                // Start rotation is switched on for directions IsConnection accepts but is never
                // switched off here.
                if (ConnectionDirectionExtensions.IsConnection(ConnTypeSettings.ConnectionDirection))
                {
                    XAxis.IsEnabledStartRotation = true;
                }
                this.OnPropertyChanged("XAxisVisibility");
                this.OnPropertyChanged("RotateInMainSetingsVisibility");
            }
            //SD300 - NRRD - 2_Editing connection - Saving RADIOBUTTON connections - Inheritance connType.Direction on LOS checkbox
            if (e.PropertyName == "ConnectionType")
            {
                // A new connection type moves X layouts tied to the connection back to Center. A
                // real-intersection Y layout that LayoutDirectionEnumUtils no longer allows for
                // this rule also goes back to Center.
                if (XAxis.LayoutDirection == LayoutDirection.ConnectedEnd || XAxis.LayoutDirection == LayoutDirection.ConnectionCenter)
                {
                    XAxis.LayoutDirection = LayoutDirection.Center;
                }
                if (YAxis.YLayoutDirection == LayoutDirection.RealIntersection)
                {
                    if (!LayoutDirectionEnumUtils.AllowRealIntersectionAsYLayout(this))
                    {
                        YAxis.YLayoutDirection = LayoutDirection.Center;
                    }
                }

                var selectableValues = Enum.GetValues(typeof(ConnectionDirection));
                // SmartDetailsConfiguration picks the default direction for this rule from all
                // ConnectionDirection values.
                SmartDetailsConfiguration.SetDefaultConnectionDirectionValue(this, selectableValues);

                // For types IsLtJoins accepts, ReverseBeam is switched off, and only when it is
                // set.
                if (ConnectionTypeExtensions.IsLtJoins(ConnTypeSettings.ConnectionType) && DetailSettings.ReverseBeam)
                {
                    DetailSettings.ReverseBeam = false;
                }
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged; Clone clears it on the copy.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsEndRule()
        {
            return IsEndPointRule() || IsEndLineRule();
        }

        public bool IsSideRule()
        {
            return IsSidePointRule() || IsSideLineRule();
        }

        public bool IsHeightRule()
        {
            // Height rules cover the point rule, the line rule and the four copy line types.
            return IsHeightPointRule() || IsHeightLineRule() || IsHeightLineRuleCopy();
        }

        public bool IsRealIntersection()
        {
            // Either the Y layout or the connection type alone makes this true.
            return YAxis.YLayoutDirection == LayoutDirection.RealIntersection
                   || ConnTypeSettings.ConnectionType == ConnectionType.HorizontalRealIntersection;
        }

        public bool IsAnyByGravityPoint()
        {
            // True when either axis lays out by gravity point.
            return XAxis.LayoutDirection == LayoutDirection.ByGravityPoint ||
                   YAxis.YLayoutDirection == LayoutDirection.ByGravityPoint;
        }
    }
}
