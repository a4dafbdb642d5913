/*
 * Holds the settings model and the modeless window for adding details to vertical studs and
 * plates. DetailOnVerticalConfig is saved as XML in application data. Its rule-parameter
 * properties are not serialized and are rebuilt by the view model's Init after every load or fresh
 * construction. The window loads the config, binds it as DataContext and subscribes to Revit's
 * Idling event. Button handlers push actions onto a static queue, and each idling event runs one
 * queued action, so document work happens in Revit's API context. Closing the window saves the
 * config and unsubscribes.
 */
using System.Windows;
using Autodesk.Revit.UI;

using EvmeVik.Extensions;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using System;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.Classes.Library;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using System.Windows.Markup;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects;
using static DesigerGUI.LocalizationStrings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using static Ac.Mui.Localization;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Utilities.AppDomainUtils;
using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails {
    /// <summary>
    /// A checklist of stud types, each with a selected flag, serialized with the config.
    /// </summary>
    public class StudTypesSelectItemModel {
        public List<SelectItemModel<StudType>> SelectedStudTypes { get; set; }
        
        public StudTypesSelectItemModel() {
        }

        /// <summary>
        /// Returns ten vertical-member types, all unselected.
        /// </summary>
        public static StudTypesSelectItemModel GetStudTypes() {
            return new StudTypesSelectItemModel() {
                SelectedStudTypes = new List<SelectItemModel<StudType>> { 
                    new SelectItemModel<StudType>(StudType.WallStartSegmentStud, false), 
                    new SelectItemModel<StudType>(StudType.WallEndSegmentStud, false), 
                    new SelectItemModel<StudType>(StudType.VerticalStud, false),
                    new SelectItemModel<StudType>(StudType.KingStud, false),
                    new SelectItemModel<StudType>(StudType.TrimmerStud, false),
                    new SelectItemModel<StudType>(StudType.TopTrimmerStud, false),
                    new SelectItemModel<StudType>(StudType.BottomTrimmerStud, false),
                    new SelectItemModel<StudType>(StudType.TopCrippleStud, false),
                    new SelectItemModel<StudType>(StudType.BottomCripleStud, false),
                    new SelectItemModel<StudType>(StudType.RidgeStud, false),
                }
            };
        }

        /// <summary>
        /// Returns eight horizontal-member types, all unselected.
        /// </summary>
        public static StudTypesSelectItemModel GetPlateTypes() {
            return new StudTypesSelectItemModel() {
                SelectedStudTypes = new List<SelectItemModel<StudType>> {
                    new SelectItemModel<StudType>(StudType.TopStud, false),
                    new SelectItemModel<StudType>(StudType.BottomStud, false),
                    new SelectItemModel<StudType>(StudType.TopCover, false),
                    new SelectItemModel<StudType>(StudType.BottomPad, false),
                    new SelectItemModel<StudType>(StudType.NoggingStud, false),
                    new SelectItemModel<StudType>(StudType.TopSupportHeaderStud, false),
                    new SelectItemModel<StudType>(StudType.HeaderStud, false),
                    new SelectItemModel<StudType>(StudType.SillStud, false),
                },
            };
        }
    }

    /// <summary>
    /// XmlSerializer writes the public fields and the public read/write properties, except those
    /// marked XmlIgnore.
    /// </summary>
    public class DetailOnVerticalConfig {
        /// <summary>
        /// These rule parameters are never saved; InitOnDeserialize rebuilds them. Persist reads
        /// RP, so RP must be set before saving.
        /// </summary>
        [XmlIgnore] public RuleParameterExtended RP { get; set; }
        [XmlIgnore] public RuleParameterExtended RpStudSide { get; set; }
        [XmlIgnore] public RuleParameterExtended RpPlateSide { get; set; }
        [XmlIgnore] public RuleParameterExtended RpOriginPoint { get; set; }

        /// <summary>
        /// Receives RP.ValueString at each Persist, so the chosen type survives in the XML.
        /// </summary>
        public string DefaultType = "";
        /// <summary>
        /// These initializers give a new config its defaults; values read from a saved file replace
        /// them.
        /// </summary>
        public StudTypesSelectItemModel StudTypes { get; set; } = StudTypesSelectItemModel.GetStudTypes();
        public StudTypesSelectItemModel PlateTypes { get; set; } = StudTypesSelectItemModel.GetPlateTypes();
        public double BottomStartOffset { get; set; } = 0.656167979;
        public int TotalAmount { get; set; } = 5;
        public double DistanceSpacing { get; set; } = 1.31233596;
        public CommonTypeInfoBase TypeInfo { get; set; }
        public bool AddDetailsIfStudsAreNested { get; set; }
        public bool AddDetailsIfPlatesAreNested { get; set; }
        

        public InsertLocation DefaultPlateSide;
        public OriginPointType DefaultOriginPointType;

        private UIDocument uiDoc;
        
        OffsetFromType _defaultStudSide;
        /// <summary>
        /// In wood-tool mode the getter maps FromLeft to FromFrameLeft and FromRight to
        /// FromFrameRight and stores the result, so a saved FromLeft is read back, and later saved,
        /// as FromFrameLeft. Other values pass through unchanged.
        /// </summary>
        public OffsetFromType DefaultStudSide { 
            get {
                if (GLOBAL_STATE.IsWoodTool()) {
                    if (_defaultStudSide == OffsetFromType.FromLeft) _defaultStudSide = OffsetFromType.FromFrameLeft;
                    if (_defaultStudSide == OffsetFromType.FromRight) _defaultStudSide = OffsetFromType.FromFrameRight;
                }
                return _defaultStudSide; 
            }
            set => _defaultStudSide = value; 
        }
        public double RotateAngle { get; set; }
        public bool FlipWorkPlane { get; set; }

        bool _calculateOffsetFromAnotherPickedElement;
        /// <summary>
        /// Turning this off also turns AddMultiple off. Setting AddMultiple does not turn this on.
        /// </summary>
        public bool CalculateOffsetFromAnotherPickedElement {
            get => _calculateOffsetFromAnotherPickedElement;
            set {
                if (value == false && AddMultiple)
                    AddMultiple = false;

                _calculateOffsetFromAnotherPickedElement = value;
            }
        }
        public bool AddMultiple { get; set; }

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the object; RP and the other
        /// ignored properties stay null until InitOnDeserialize runs.
        /// </summary>
        public DetailOnVerticalConfig() {
        }

        public DetailOnVerticalConfig(Autodesk.Revit.UI.UIDocument doc, TypesFilter typesFilter) {
            InitOnDeserialize(doc, typesFilter);
        }

        /// <summary>
        /// Copies the type choice, refreshes the stud sides and writes the XML file. Any failure,
        /// such as RP being null, is swallowed, and then nothing is written.
        /// </summary>
        public void Persist() {
            try {
                DefaultType = RP.ValueString;
                new DetailOnVerticalConfigVm(this).UpdateDefaultStudsSides();
                ApplicationData.SerializeXml(this, XmlFileName);
            } catch (Exception) {
            }
        }
             
        /// <summary>
        /// A missing or unreadable file gives null. In that case a fresh config is built, and its
        /// constructor runs Init. Otherwise Init runs on the loaded one. Either way Init runs once,
        /// with a null types filter.
        /// </summary>
        public static DetailOnVerticalConfig Load(Autodesk.Revit.UI.UIDocument uiDoc) {
            DetailOnVerticalConfig ret = null;
            try {
                ret = ApplicationData.DeserializeXml(typeof(DetailOnVerticalConfig), XmlFileName) as DetailOnVerticalConfig;
            } catch {
            }

            if (ret == null) {
                ret = new DetailOnVerticalConfig(uiDoc, null);
            } else {
                ret.InitOnDeserialize(uiDoc, null);
            }

            return ret;
        }
        const string XmlFileName = "AddDetailsOnVerticalConfig.xml";

        void InitOnDeserialize(UIDocument doc, TypesFilter typesFilter) {
            new DetailOnVerticalConfigVm(this).Init(doc, typesFilter);
        }

        /// <summary>
        /// Returns null when no TypeInfo is set.
        /// </summary>
        public FamilySymbol GetSymbol(Document doc, double currentLayerWidth) {
            return TypeInfo?.GetFramingSymbol(doc, currentLayerWidth);
        }

        /// <summary>
        /// Replaces a WallEndStud entry with two entries that take over its selected flag. Both are
        /// inserted at index 0, so WallEndSegmentStud ends up first. Example: [WallEndStud true,
        /// VerticalStud false] becomes [WallEndSegmentStud true, WallStartSegmentStud true,
        /// VerticalStud false]. Errors are swallowed and the config is returned as it stands.
        /// </summary>
        public static DetailOnVerticalConfig OnDeserializedMigrateSettings(DetailOnVerticalConfig config) {
            try {
                var wallEnd = config.StudTypes.SelectedStudTypes.Find(x => x.Item == StudType.WallEndStud);
                if (wallEnd != null) {
                    config.StudTypes.SelectedStudTypes.RemoveAll(x => x.Item == StudType.WallEndStud);
                    config.StudTypes.SelectedStudTypes.Insert(0, new SelectItemModel<StudType>(StudType.WallStartSegmentStud, wallEnd.IsSelected));
                    config.StudTypes.SelectedStudTypes.Insert(0, new SelectItemModel<StudType>(StudType.WallEndSegmentStud, wallEnd.IsSelected));
                }
            } catch {

            }

            return config;
        }
    }
    public static class OriginPointTypeUtils
    {
        /// <summary>
        /// A value with no case returns a fixed fallback text instead of a localized caption.
        /// </summary>
        public static string GetCaption(this OriginPointType enu) {
            switch (enu) {
                case OriginPointType.StartPoint:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionStartPoint), "");
                case OriginPointType.EndPoint:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionEndPoint), "");
                case OriginPointType.StartPointOnFace:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionStartPointOnFace), "");
                case OriginPointType.EndPointOnFace:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionEndPointOnFace), "");
                case OriginPointType.StartEndPointCloserToPickedPoint:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionStartEndPointCloserToPickedPoint), "");
                case OriginPointType.StartAndEndPoint:
                    return FramingLocalizationUtils.GetString(nameof(LocalStrings.globalCaptionStartAndEndPoint), "");
                default:
                    return "-- No Transaltion --";
            }
        }

        /// <summary>
        /// StartEndPointCloserToPickedPoint and StartAndEndPoint are neither on start nor on end by
        /// these tests.
        /// </summary>
        public static bool IsOnStart(this OriginPointType enu) {
            return enu == OriginPointType.StartPoint || enu == OriginPointType.StartPointOnFace;
        }

        public static bool IsOnEnd(this OriginPointType enu) {
            return enu == OriginPointType.EndPoint || enu == OriginPointType.EndPointOnFace;
        }

        public static bool IsOnPointOnFace(this OriginPointType enu) {
            return enu == OriginPointType.StartPointOnFace || enu == OriginPointType.EndPointOnFace;
        }
    }
    public partial class DetailsOnVerticalFace : Window {
        /// <summary>
        /// Wraps the project document and is exposed through DocHolder; it is not serialized.
        /// </summary>
        [XmlIgnore]
        private WPF_DOC_HACk _docHolder;

        public UIDocument uiDoc;
        /// <summary>
        /// The loaded config. It is the DataContext for bindings, and SelectAndInsert passes it to
        /// the detail creator.
        /// </summary>
        public DetailOnVerticalConfig C;
        public DetailsOnVerticalFace(UIDocument uiDoc) {
            this.uiDoc = uiDoc;

            C = DetailOnVerticalConfig.Load(uiDoc);

            _docHolder = new WPF_DOC_HACk {
                ProjectDocument = uiDoc.Document
            };
            // DataContext is set before InitializeComponent, so bindings created there resolve
            // against the loaded config.
            DataContext = C;
            InitializeComponent();
            // Closing removes this handler; until then every idling event polls the shared queue.
            uiDoc.Application.Idling += revitApp_Idling;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Revit API calls need API context, which a modeless WPF handler does not have, so the
        /// insert is queued for the next idling event. The window hides meanwhile, and
        /// SelectAndInsert makes it visible again.
        /// </summary>
        private void buttonSelect_Click(object sender, RoutedEventArgs e) {
            EnqueueTask(() => {
                AdditionalDetailsService.SelectAndInsert(this);
            });
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The queue is static, so all instances of this window share it; the setter replaces it.
        /// </summary>
        public static Queue<Action> Tasks {
            get { return _tasks;  }
            set { _tasks = value; }
        }
        public static void EnqueueTask(Action task) {
#pragma warning disable HAA0502 // Explicit reference conversion from collection type 'Queue<Action>' to 'ICollection' allocates iterator
            // Locking the queue object keeps enqueue and dequeue from running at the same time.
            lock (_tasks) {
#pragma warning restore HAA0502
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
                _tasks.Enqueue(task);
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
            }
        }

        private void revitApp_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e) {
            try {
                lock (_tasks) {
                    // At most one task runs per idling event, and it runs while the lock is held,
                    // so EnqueueTask calls wait until it finishes. A task that throws is dropped
                    // silently.
                    if (_tasks.Count > 0)
#pragma warning disable HAA0502 // Explicit reference conversion from collection type 'Queue<Action>' to 'ICollection' allocates iterator
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
                        _tasks.Dequeue()();
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
#pragma warning restore HAA0502 // Explicit reference conversion from collection type 'Queue<Action>' to 'ICollection' allocates iterator
                }
            } catch {
            }
        }

        private void DetailsOnVerticalFaceForm_Closing(object sender, CancelEventArgs e) {
            try {
                // The config is saved before the idling handler is removed.
                C.Persist();
                uiDoc.Application.Idling -= revitApp_Idling;
            } catch {
            }
        }

        public WPF_DOC_HACk DocHolder {
            get { return _docHolder; }
            set { _docHolder = value; }
        }

        static Queue<Action> _tasks = new Queue<Action>();
    }
}
