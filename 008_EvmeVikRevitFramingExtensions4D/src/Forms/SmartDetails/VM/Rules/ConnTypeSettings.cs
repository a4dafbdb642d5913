/*
 * Holds one connection rule's settings for the smart-details form: which kind of connection to
 * look for, which category and family type the connected element must have, the search distances,
 * and the enable and visibility flags the view binds to. Plain setters store a value and raise a
 * change notification. PropertyChangedMY then reacts to the notified name and updates the settings
 * that depend on it: a new ConnectionType rewrites the enable flags and may force the direction, a
 * new CategoryId clears the chosen type, and a new FamilySymbolID reloads the preview image. Type
 * and category names are looked up in the shared DetailSettings.doc, so that document must be set
 * before those lookups fill anything. Properties without XmlIgnore are what XmlSerializer
 * persists; the others are computed or used only by the UI.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.ComponentModel;
using Ac.Mui;
using System.Runtime.CompilerServices;
using EvmeVik.BimCore.Filtering;
using EvmeVik.BimCore.Services.ElementFilterProviders;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Writable;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Shared;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using System.Linq;
using System.Runtime.InteropServices;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class ConnTypeSettings : TypeElementData
    {

        private ConnectionType _connectionType;
        private LTJoinsConnectionSubtype _ltJoinsConnectionSubtypeFilter;
        private ConnectionDirection _connectionDirection;
        /// <summary>
        /// New settings search structural framing by default; deserialization overwrites this value
        /// when the stored XML has one.
        /// </summary>
        private ConnectToCategory _connectToCategory = ConnectToCategory.StructuralFraming;
        private double _minimalSearchingDistance;
        /// <summary>
        /// The upper search bound starts at 1 while the lower bound starts at 0;
        /// LabelMaximalSearchingDistance tells the user what this value means for the current
        /// connection type.
        /// </summary>
        private double _maximalSearchingDistance=1;
        private string displayName = "Layout Correction";

        private bool isEnabledMaximalGap = true;
        private bool _enabledGroupBox;
        private bool _isEnabled;
        private bool _isEnabledIntersectionFamily = true;
        private bool _enabledIntersectionFamilyAndType;
        private bool _useOnlyIntersectionFamilyNotType;
        private DocumentsType _searchConnectedElementInDocument;
        private CutConnectedElementWithDetailType _cutConnectedElementWithDetailType;

        private string _familyTypeName = "";
        private string _familyName = "";
        private string _familySymboUID = "";

        /// <summary>
        /// -1 means no type has been chosen. FamilySymbolId turns it into an ElementId, and -1 is
        /// the integer value of ElementId.InvalidElementId, which the FamilySymbolID handler tests
        /// for.
        /// </summary>
        private int _familySymbolID = -1;
        /// <summary>
        /// INVALID means no category restriction, so GetCategories falls back to the full list of
        /// connection categories.
        /// </summary>
        private BuiltInCategory _category = BuiltInCategory.INVALID;
        private string _name = "";
        /// <summary>
        /// Public, serialized copy of the category id. It is refreshed only as a side effect of
        /// reading CategoryId, and the ConnectionType handler sets it to -1 without touching
        /// _category.
        /// </summary>
        public int CategoryID = -1;
        public ConnectionFamilyTypeFilter Filter { get; set; } = new ConnectionFamilyTypeFilter();

       
        public bool PlaceDetailsByConnectedElementDirection { get; set; } = false;
        public bool PlaceDetailOnOppositeSideWhenLButt { get; set; } = false;
        private System.Windows.Media.ImageSource _typePreviewImage;

        public ConnTypeSettings()
        {

        }

        private bool _doNotCheckIntersectionToConnectionElementFromFoundPointInSearchDirection = false;

        /// <summary>
        /// GDI DeleteObject frees the HBITMAP that Bitmap.GetHbitmap creates for the preview image,
        /// because the garbage collector does not release that handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);
        public bool DoNotCheckIntersectionToConnectionElementFromFoundPointInSearchDirection
        {
            get
            {
                return _doNotCheckIntersectionToConnectionElementFromFoundPointInSearchDirection;
            }
            set
            {
                _doNotCheckIntersectionToConnectionElementFromFoundPointInSearchDirection = value;
                OnPropertyChanged("CheckIntersectionToConnectionElementFromFoundPointInSearchDirection");
            }
        }

        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; OnPropertyChanged("ConnectionType"); }
        }

        public ConnectionDirection ConnectionDirection
        {
            // Start- or end-specific directions are collapsed to their simple form when read and
            // written back to the field without a notification, so callers only ever see the
            // simple variants.
            get
            {
                if (_connectionDirection.IsStartOrEndConnectionVariation())
                    _connectionDirection = _connectionDirection.ConvertToSimpleConnectionFromStartOrEndConnection();
                return _connectionDirection;
            }
            set
            {
                // Besides the direction itself, this notifies the computed flags that read it, so
                // bound controls query them again.
                _connectionDirection = value;
                OnPropertyChanged("ConnectionDirection");
                OnPropertyChanged("EnabledConnectionFamilyBrowser");
                OnPropertyChanged("EnabledWallJoinsSubType");
                OnPropertyChanged("EnabledAdditionalChecks");
                OnPropertyChanged("EnabledPlaceDetailOnOppositeSideWhenLButt");
            }
        }

        public ConnectToCategory ConnectToCategory
        {
            get { return _connectToCategory; }
            // The label notification makes bound views read LabelMaximalSearchingDistance again;
            // the rest of the reaction is in the ConnectToCategory branch of PropertyChangedMY.
            set { _connectToCategory = value; OnPropertyChanged("ConnectToCategory"); OnPropertyChanged("LabelMaximalSearchingDistance"); }
        }

        public double MinimalSearchingDistance
        {
            get
            {
                return _minimalSearchingDistance;
            }
            set
            {
                _minimalSearchingDistance = value;
                OnPropertyChanged("MinimalSearchingDistance");
            }
        }

        public double MaximalSearchingDistance
        {
            get
            {
                return _maximalSearchingDistance;
            }
            set
            {
                _maximalSearchingDistance = value;
                OnPropertyChanged("MaximalSearchingDistance");
            }
        }

        [XmlIgnore]
        public string DisplayName { get => displayName; set => displayName = value; }
        [XmlIgnore]
        public string LabelMinimalSearchingDistance => GetLabelMinimalSearchingDistance();

        /// <summary>
        /// Face connections label the lower bound as a gap and other connections as a distance;
        /// both texts come from the localization table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLabelMinimalSearchingDistance() => this.ConnectionType.IsFacesConnection()
            ? Localization.GetString("globalCaptionMinMaxGap")
            : Localization.GetString("globalCaptionMinMaxDistance");

        /// <summary>
        /// Uses the same face/non-face split as the minimal label, with fixed texts.
        /// </summary>
        [XmlIgnore]
        public string LabelMaximalSearchingDistance => this.ConnectionType.IsFacesConnection()
            ? "Min Solid Depth"
            : "Max Distance";

        public bool IsEnabledMaximalGap
        {
            get => isEnabledMaximalGap;
            set { isEnabledMaximalGap = value; OnPropertyChanged("IsEnabledMaximalGap"); }
        }
        [XmlIgnore]
        public bool EnabledGroupBox
        {
            get { return _enabledGroupBox; }
            set
            {
                _enabledGroupBox = value;
                OnPropertyChanged("EnabledGroupBox");
            }
        }
        [XmlIgnore]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; OnPropertyChanged("IsEnabled"); OnPropertyChanged("EnabledConnectionDirection"); }
        }
        [XmlIgnore]

        public bool EnabledConnectionDirection
        {
            get { return IsEnabled && !this.ConnectionType.IsFacesConnection(); }
            set { _isEnabled = value; OnPropertyChanged("IsEnabled"); }
        }
        [XmlIgnore]
        public bool EnabledWallJoinsSubType
        {
            get { return IsEnabled && this.ConnectionType == ConnectionType.WallJoins; }
        }


        [XmlIgnore]
        public bool IsEnabledIntersectionFamily
        {
            get
            {
                return _isEnabledIntersectionFamily;
            }
            set { _isEnabledIntersectionFamily = value; OnPropertyChanged("IsEnabledIntersectionFamily"); }
        }

        /// <summary>
        /// Master switch for the intersection family/type group. Setting it raises every computed
        /// flag that reads it, so any new flag derived from this value needs its name added to the
        /// list below.
        /// </summary>
        public bool EnabledIntersectionFamilyAndType
        {
            get
            {
                return _enabledIntersectionFamilyAndType;
            }
            set
            {
                _enabledIntersectionFamilyAndType = value;
                OnPropertyChanged("EnabledIntersectionFamilyAndType");
                OnPropertyChanged("EnabledIntersectionCategory");
                OnPropertyChanged("VisibleConnectionDirection");
                OnPropertyChanged("EnabledPlaceDetailOnOppositeSideWhenLButt");
                OnPropertyChanged("EnabledSearchInProject");
                OnPropertyChanged("EnabledConnectionFamilyBrowser");
            }
        }
        [XmlIgnore]
        public bool EnabledSearchInProject => EnabledIntersectionFamilyAndType;

        [XmlIgnore]
        public bool VisibleConnectionDirection => EnabledIntersectionFamilyAndType || this.ConnectionType.IsFacesConnection();
        [XmlIgnore]
        public bool EnabledIntersectionCategory => EnabledIntersectionFamilyAndType && !this.ConnectionType.IsLtJoins();

        [XmlIgnore]
        public bool EnabledConnectionFamilyBrowser => SmartDetailsGlobalSettings.IsFamilyInstanceCategorie(this.CategoryId);

        [XmlIgnore]
        public bool EnabledAdditionalChecks => EnabledIntersectionFamilyAndType && !this.ConnectionType.IsLtJoins();

        [XmlIgnore]
        public bool EnabledPlaceDetailOnOppositeSideWhenLButt => EnabledIntersectionFamilyAndType && this.ConnectionType.IsLtJoins() && ConnectionDirection.IsLButtConnection();

        /// <summary>
        /// These name properties raise no notification. UpdateTypeInfo fills them, and the
        /// CategoryId branch of PropertyChangedMY clears them.
        /// </summary>
        public string FamilyTypeName { get { return _familyTypeName; } set { _familyTypeName = value; } }
        public string FamilyName { get { return _familyName; } set { _familyName = value; } }
        public string FamilySymboUID { get { return _familySymboUID; } set { _familySymboUID = value; OnPropertyChanged("FamilySymboUID"); } }
        public int FamilySymbolID { get { return _familySymbolID; } set { _familySymbolID = value; OnPropertyChanged("FamilySymbolID"); } }

        public bool RefreshSource { get; set; } = false;

        [XmlIgnore]
        public ElementId FamilySymbolId
        {
            get { return new ElementId(FamilySymbolID); }
            set
            {
                _familySymbolID = value != null ? value.IntegerValue : -1;
                UpdateTypeInfo(DetailSettings.doc);
            }

        }

        /// <summary>
        /// Looks the type up in the document or its linked documents and copies its unique id,
        /// family name and type name. A FamilySymbol is also an ElementType, so both blocks run for
        /// it and the second one sets the final values. For any other element, or when nothing is
        /// found, the names keep their old values. An exception skips everything after it,
        /// including the notification.
        /// </summary>
        public void UpdateTypeInfo(Document doc)
        {

            try
            {
                Element elementById = doc.GetElementFromDocumentOrLinkedDocuments(this.FamilySymbolId);
                if (elementById is FamilySymbol)
                {
                    FamilySymbol typeById = elementById as FamilySymbol;
                    if (typeById != null)
                    {
                        this.FamilySymboUID = typeById.UniqueId;
                        this.FamilyName = typeById.Family.Name;
                        this.FamilyTypeName = typeById.Name;
                    }
                }

                if (elementById is ElementType)
                {
                    ElementType typeById = elementById as ElementType;
                    this.FamilySymboUID = typeById.UniqueId;
                    this.FamilyName = typeById.FamilyName;
                    this.FamilyTypeName = typeById.Name;
                }



                // Raised even when no type was found, so the preview handler can clear the image
                // for an invalid id.
                OnPropertyChanged("FamilySymbolID");
            }
            catch { }
        }



        [XmlIgnore]
        public ElementId CategoryId
        {
            get
            {
                ElementId Id = new ElementId(_category);
                CategoryID = Id.IntegerValue;
                return Id;
            }
            set
            {
                // A null value or an unchanged category is ignored, so in that case there is no
                // notification and the chosen type is not reset. If the name lookup in
                // DetailSettings.doc throws, the category is still changed and the notification
                // still fires.
                if (value != null && _category!=(BuiltInCategory)value.IntegerValue)
                { 
                    _category = (BuiltInCategory)value.IntegerValue;

                    try
                    {
                        if (_category != BuiltInCategory.INVALID)
                        {
                            _name = DetailSettings.doc.Settings.Categories.get_Item(_category).Name;
                        }
                        else
                        {
                            _name = "";
                        }
                    }
                    catch { }

                    OnPropertyChanged("CategoryId");

                }


            }
        }

        /// <summary>
        /// Serialized form of the category. Unlike CategoryId it raises no notification, so it does
        /// not clear the chosen type, and it skips the name lookup while no document is set.
        /// </summary>
        public BuiltInCategory Category
        {
            get
            {
                return this._category;
            }
            set
            {

                this._category = value;

                try
                {
                    if (DetailSettings.doc != null)
                    {
                        if (_category != BuiltInCategory.INVALID)
                        {
                            _name = DetailSettings.doc.Settings.Categories.get_Item(_category).Name;
                        }
                        else
                        {
                            _name = "";
                        }
                    }
                }
                catch { }
            }
        }

        public bool UseOnlyIntersectionFamilyNotType
        {
            get
            {
                return _useOnlyIntersectionFamilyNotType;
            }
            set
            {
                _useOnlyIntersectionFamilyNotType = value;
                OnPropertyChanged("UseOnlyIntersectionFamilyNotType");
            }
        }

        public bool DoNotPlaceDetailInPointIfAnotherDetailExists { get; set; } = false;

        public CutConnectedElementWithDetailType CutConnectedElementWithDetailType
        {
            get
            {
                return _cutConnectedElementWithDetailType;
            }
            set
            {
                _cutConnectedElementWithDetailType = value;
                OnPropertyChanged("CutConnectedElementWithDetailType");
            }
        }
        /// <summary>
        /// L/T-joins rules always search the current document, whatever value was stored. The
        /// stored choice is kept and is returned again once the connection type changes.
        /// </summary>
        public DocumentsType SearchConnectedElementInDocument
        {
            get
            {
                if (this.ConnectionType.IsLtJoins())
                {
                    return DocumentsType.CurrentDocument;
                }

                return _searchConnectedElementInDocument;
            }
            set
            {
                _searchConnectedElementInDocument = value;
                OnPropertyChanged("SearchConnectedElementInDocument");
            }
        }

        /// <summary>
        /// Updates dependent settings after a property notification, running the base handler
        /// first. The setters called here raise further notifications; the comment in the
        /// CategoryId branch relies on them coming back through this method under their own names.
        /// Any exception silently stops the remaining updates.
        /// </summary>
        public override void PropertyChangedMY(object sender, PropertyChangedEventArgs e)
        {
            base.PropertyChangedMY(sender, e);
            string prName = e.PropertyName;
            try
            {
                if (prName == "ConnectionType")
                {
                    // An invalid connection type switches the whole rule off, resets the direction
                    // to Top and writes -1 into the CategoryID field; _category itself is left
                    // unchanged.
                    if (!this.ConnectionType.IsValidConnection())
                    {
                        this.IsEnabled = false;
                        this.IsEnabledMaximalGap = false;

                        this.EnabledIntersectionFamilyAndType = false;
                        this.IsEnabledIntersectionFamily = false;
                        this.EnabledIntersectionFamilyAndType = false;
                        this.CategoryID = ElementId.InvalidElementId.IntegerValue;
                        this.ConnectionDirection = ConnectionDirection.Top;
                    }
                    else
                    {
                        this.IsEnabled = true;
                        // The family picker can be used only once a category has been chosen.
                        if (CategoryId!=ElementId.InvalidElementId)
                            this.IsEnabledIntersectionFamily = true;
                        else
                            this.IsEnabledIntersectionFamily = false;
                        // Top-and-bottom faces use the gap instead of a family/type intersection;
                        // every other valid type does the opposite.
                        if (this.ConnectionType == ConnectionType.TopAndBottomFaces)
                        {
                            this.EnabledIntersectionFamilyAndType = false;
                            this.IsEnabledMaximalGap = true;

                        }
                        else
                        {
                            this.EnabledIntersectionFamilyAndType = true;
                            this.IsEnabledMaximalGap = false;
                        }
                    }

                    // Validation runs after the flags are set but before the direction is forced
                    // below, so it still sees the previous direction.
                    new ConnTypeSettingsValidator().Validate(this);
                    OnPropertyChanged("ConnectionDirection");
                    OnPropertyChanged("LabelMaximalSearchingDistance");
                    OnPropertyChanged("LabelMinimalSearchingDistance");

                    // Top-and-bottom faces accept only the TopAndBottom direction. The assignment
                    // goes through the setter, which raises its own notifications.
                    if (this.ConnectionType == ConnectionType.TopAndBottomFaces && ConnectionDirection != ConnectionDirection.TopAndBottom)
                    {
                        ConnectionDirection = ConnectionDirection.TopAndBottom;
                    }

                }
                if (prName == "CategoryId")
                {

                    // A new category drops the old type, which no longer matches. The names are
                    // cleared here; the type setter raises FamilySymbolID, which clears the preview.
                    this.FamilyName = "";
                    this.FamilyTypeName = "";
                    this.FamilySymboUID = "";
                    this.FamilySymbolId = ElementId.InvalidElementId;
                    // The group is re-enabled for every category change, then switched off again
                    // for top-and-bottom faces, as in the ConnectionType branch.
                    this.EnabledIntersectionFamilyAndType = true;

                    if (this.ConnectionType == ConnectionType.TopAndBottomFaces)
                    {
                        this.EnabledIntersectionFamilyAndType = false;
                        this.IsEnabledMaximalGap = true;

                    }

                }

                if (prName == "ConnectToCategory")
                {

                    if (this.ConnectionType == ConnectionType.TopAndBottomFaces)
                    {
                        OnPropertyChanged("Location");
                        this.IsEnabledMaximalGap = true;
                        this.EnabledIntersectionFamilyAndType = false;

                        if (this.ConnectionType == ConnectionType.TopAndBottomFaces && ConnectionDirection != ConnectionDirection.TopAndBottom)
                        {
                            ConnectionDirection = ConnectionDirection.TopAndBottom;
                        }

                    }
                    else
                    {
                        this.IsEnabledMaximalGap = false;

                        if (this.ConnectionType.IsValidConnection())
                        {
                            this.EnabledIntersectionFamilyAndType = true;
                        }
                        else
                        {
                            this.EnabledIntersectionFamilyAndType = false;
                        }

                        // When the type is not top-and-bottom faces, directions reserved for face
                        // connections are reset to Top.
                        if (ConnectionDirection.IsFacesStrict() || ConnectionDirection == ConnectionDirection.TopAndBottomOwnFaces)
                            ConnectionDirection = ConnectionDirection.Top;
                    }

                    // Raised in both branches so that bound controls read the direction again,
                    // whose getter may collapse it to a simple form.
                    OnPropertyChanged("ConnectionDirection");

                }

                if (prName == "FamilySymbolID")
                {

                    // Builds a 96×96 preview for a valid FamilySymbol. If the id points at an
                    // element that is not a FamilySymbol, the previous image is kept.
                    if (FamilySymbolId != ElementId.InvalidElementId)
                    {
                        if (DetailSettings.doc != null)
                        {
                            FamilySymbol fs = CollectorUtils.GetElement(DetailSettings.doc, FamilySymbolId) as FamilySymbol;
                            if (fs != null)
                            {
                                using (System.Drawing.Bitmap bitmap = fs.GetPreviewImage(new System.Drawing.Size(96, 96)))
                                {
                                    if (bitmap != null)
                                    {
                                        // GetHbitmap allocates a GDI bitmap that must be released
                                        // with DeleteObject; the finally block frees it even when
                                        // building the WPF source fails.
                                        IntPtr ip = bitmap.GetHbitmap();
                                        try
                                        {
                                            var source =
System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
ip,
IntPtr.Zero,
System.Windows.Int32Rect.Empty,
System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(96, 96));
                                            this.TypePreviewImage = source;
                                        }
                                        finally
                                        {
                                            try
                                            {
                                                DeleteObject(ip);
                                            }
                                            catch { }

                                        }

                                    }
                                    else
                                    {
                                        this.TypePreviewImage = null;
                                    }
                                }
                            }

                        }
                        else
                        {
                            this.TypePreviewImage = null;
                        }

                    }
                    else
                    {
                        this.TypePreviewImage = null;
                    }
                }

            }
            catch { }
        }

        [XmlIgnore]
        public System.Windows.Media.ImageSource TypePreviewImage
        {
            get
            {
                return _typePreviewImage;
            }
            set
            {
                _typePreviewImage = value;
                OnPropertyChanged("TypePreviewImage");
            }
        }

        public LTJoinsConnectionSubtype LtJoinsConnectionSubtypeFilter
        {
            get
            {
                return _ltJoinsConnectionSubtypeFilter;
            }
            set
            {
                _ltJoinsConnectionSubtypeFilter = value;
                OnPropertyChanged("LtJoinsConnectionSubtypeFilter");
            }
        }
   
        /// <summary>
        /// Wraps the application in a DocumentContainer and collects the filters for the categories
        /// that GetCategories returns.
        /// </summary>
        public List<IFilterBy<Element, Parameter, object>> CollectFrameElementAvailableFilters(UIApplication UiApplication) =>
            CollectFrameElementAvailableFilters(new DocumentContainer(UiApplication),
                GetCategories().ToList());

        /// <summary>
        /// Collects the parameter-based filter options offered for elements of the given
        /// categories, using an AvailableFiltersByParamInfoFromCategoriesProvider.
        /// </summary>
        public static List<IFilterBy<Element, Parameter, object>> CollectFrameElementAvailableFilters(DocumentContainer docH,
            List<BuiltInCategory> parametersOfElementCategories) =>
            new AvailableFiltersByParamInfoFromCategoriesProvider(docH,
                    new CategoryNotTypeElementsFilterProvider(false),
                    new EmptyFilter<Element>(), false)
                .Provide(parametersOfElementCategories);

        /// <summary>
        /// Narrows the list to the rule's own category when one is set. For example, Category =
        /// OST_StructuralColumns gives just that one category, while INVALID gives every category
        /// in the global connection list.
        /// </summary>
        public HashSet<BuiltInCategory> GetCategories()
        {
            var categories = new HashSet<BuiltInCategory>(SmartDetailsGlobalSettings
                .GetSmartDetailsConnectionCategories());
            if (Category != BuiltInCategory.INVALID)
                categories = new HashSet<BuiltInCategory> { Category };
            return categories;
        }
    }
}
