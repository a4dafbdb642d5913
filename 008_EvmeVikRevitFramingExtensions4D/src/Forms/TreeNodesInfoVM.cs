/*
 * Builds and applies the look of a framing settings tree. Each tree node has one TreeNodeInfoVM
 * holding its caption, its tree icon as a pack URI, a preview image key and its visibility. The
 * static Get...Info factories start from the wall defaults in the field initializers and layer
 * overrides on top: siding builds on log, and batten and vertical siding build on siding, so the
 * later assignment wins wherever two layers touch the same value. The SetTo overloads push the
 * finished set onto the real tree tabs, matched by TAG. GetPreviewImage and SetTabNames read Ct
 * and Ft to pick preview keys and to rename rule providers. Several visibilities depend on
 * GLOBAL_STATE and GLOBAL_SETTINGS.OPEN_ALL_TREE, which are read at the moment a factory or SetTo
 * runs.
 */
using System;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// A mutable holder for twenty node descriptors plus the host type Ft and the configuration
    /// type Ct. Its properties are plain auto-style setters with no change notification, so a bound
    /// view will not see a replaced descriptor unless it reads the property again.
    /// </summary>
    public class TreeNodesInfoVM
    {
        /// <summary>
        /// Defaults to FloorFrame, and the parameterless constructor does not change it. An
        /// instance built that way counts as a non-wall host in GetPreviewImage until Ft is set by
        /// a factory, by SetTo or by the parameterized constructor.
        /// </summary>
        private FrameHostType _ft = FrameHostType.FloorFrame;
        /// <summary>
        /// Holds the enum's default value until a factory or SetTo assigns it. GetPreviewImage
        /// chooses its prefix from it, and SetTabNames passes it to GetTabName.
        /// </summary>
        private ConfigurationType ct;

        /// <summary>
        /// GetPreviewImage reads this to decide whether a Wood tree gets the Floor prefix: any
        /// value other than WallFrame does.
        /// </summary>
        public FrameHostType Ft
        {
            get => _ft;
            set => _ft = value;
        }

        /// <summary>
        /// Drives the prefix switch in GetPreviewImage and the naming lookup in GetTabName.
        /// </summary>
        public ConfigurationType Ct
        {
            get => ct;
            set => ct = value;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so every instance, including those
        /// the factories build, starts from these wall-style defaults. The localized captions are
        /// looked up each time an instance is created, so they follow the language active at that
        /// moment.
        /// </summary>
        private TreeNodeInfoVM _commonSettings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionCommonSettings", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png", "CommonSettings", "WallFrame");
        /// <summary>
        /// This literal caption never survives construction, because the parameterless constructor
        /// always replaces it with host-dependent text. The wall framing node starts with the
        /// common settings icon until a factory gives it its own.
        /// </summary>
        private TreeNodeInfoVM _wallFraming = new TreeNodeInfoVM("Wall Framing", "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png", "WallFraming", "OpeningFrame");
        private TreeNodeInfoVM _windowFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionWindowFraming", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Window_Framing.png", "WindowFraming", "OpeningFrame");
        private TreeNodeInfoVM _doorFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionDoorFraming", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Door_Framing.png", "DoorFraming", "DoorFraming");
        private TreeNodeInfoVM _openingFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionOpeningFraming", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Opening_Framing.png", "OpeningFraming", "OpeningFrame");
        /// <summary>
        /// The L and T captions are literals here. The parameterless constructor swaps them for
        /// localized text, as it does for the V and free-end connections.
        /// </summary>
        private TreeNodeInfoVM _lConnection = new TreeNodeInfoVM("L Connection", "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\L_Connections.png", "LConnection", "OpeningFrame");
        private TreeNodeInfoVM _tConnection = new TreeNodeInfoVM("T Connection", "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\T_Connections.png", "TConnection", "OpeningFrame");
        /// <summary>
        /// The constructor replaces this caption using a different localization key,
        /// globalCaptionFConnection.
        /// </summary>
        private TreeNodeInfoVM _fConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionFreeEndConnection", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Free_End_Connection.png", "FConnection", "OpeningFrame");
        private TreeNodeInfoVM _vConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVConnectionTree", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\V_Connections.png", "VConnection", "OpeningFrame");
        private TreeNodeInfoVM _ridge = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionRidgeStud", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Ridge.png", "Ridge", "OpeningFrame");
        /// <summary>
        /// The two nogging rows start with the same icon. The steel branch of the constructor and
        /// most factories later give them different images.
        /// </summary>
        private TreeNodeInfoVM _nogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging1", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png", "Nogging", "Nogging");
        private TreeNodeInfoVM _nogging2 = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging2", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png", "Nogging", "Bridging");
        /// <summary>
        /// The vertical nogging node starts with the secondary nogging icon. The floor, log, nail,
        /// siding and batten factories each replace it with their own.
        /// </summary>
        private TreeNodeInfoVM _verticalNogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree", ""), @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\SecondaryNoging.png", "Nogging", "SecondaryNoggingNotAlternating");
        /// <summary>
        /// The nodes from here down to the vertical additional elements all pass "Nogging" as their
        /// third argument and differ in their other values.
        /// </summary>
        private TreeNodeInfoVM _cutOpenings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabHorizontalServiceHoles", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\CutOpenings.png", "Nogging", "HorizontalServiceHoles");
        private TreeNodeInfoVM _horAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("treeHorizontalAdditionalElements", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddHor.png", "Nogging", "AddHorElement");
        private TreeNodeInfoVM _vertHolesElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabVerticalServiceHoles", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png", "Nogging", "AddVerHoles");
        /// <summary>
        /// DetailsOnStud uses the vertical holes icon but the same fourth argument as
        /// DetailsOnHorElements, so only the icon tells the two apart at this stage.
        /// </summary>
        private TreeNodeInfoVM _detailsOnStud = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnStud", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png", "Nogging", "AddDetailsonHorizontal");
        private TreeNodeInfoVM _detailsOnHorElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnHorizontal", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\DetailsOnHorizontal.png", "Nogging", "AddDetailsonHorizontal");
        private TreeNodeInfoVM _verAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionAdditionalStud", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddVer.png", "Nogging", "AddVerElement");
        /// <summary>
        /// Brace is the last of the twenty descriptors. SetTo(TreeNodesInfoVM) copies every one of
        /// them.
        /// </summary>
        private TreeNodeInfoVM _brace = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionBracing", ""), "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bracing.png", "Brace", "Bracing");

        /// <summary>
        /// Each setter replaces the whole descriptor. SetTo(TreeNodesInfoVM) relies on this to hand
        /// node references from one instance to another.
        /// </summary>
        public TreeNodeInfoVM CommonSettings { get { return _commonSettings; } set { _commonSettings = value; } }

        public TreeNodeInfoVM WallFraming { get { return _wallFraming; } set { _wallFraming = value; } }

        public TreeNodeInfoVM WindowFraming { get { return _windowFraming; } set { _windowFraming = value; } }

        public TreeNodeInfoVM DoorFraming { get { return _doorFraming; } set { _doorFraming = value; } }

        public TreeNodeInfoVM OpeningFraming { get { return _openingFraming; } set { _openingFraming = value; } }

        public TreeNodeInfoVM LConnection { get { return _lConnection; } set { _lConnection = value; } }

        public TreeNodeInfoVM TConnection { get { return _tConnection; } set { _tConnection = value; } }

        public TreeNodeInfoVM FConnection { get { return _fConnection; } set { _fConnection = value; } }

        public TreeNodeInfoVM VConnection { get { return _vConnection; } set { _vConnection = value; } }

        public TreeNodeInfoVM Ridge { get { return _ridge; } set { _ridge = value; } }

        public TreeNodeInfoVM Nogging { get { return _nogging; } set { _nogging = value; } }

        public TreeNodeInfoVM Nogging2 { get { return _nogging2; } set { _nogging2 = value; } }

        public TreeNodeInfoVM VerticalNogging { get { return _verticalNogging; } set { _verticalNogging = value; } }

        public TreeNodeInfoVM CutOpenings { get { return _cutOpenings; } set { _cutOpenings = value; } }

        public TreeNodeInfoVM HorAdditionalElements { get { return _horAdditionalElements; } set { _horAdditionalElements = value; } }

        public TreeNodeInfoVM VertHolesElements { get { return _vertHolesElements; } set { _vertHolesElements = value; } }

        public TreeNodeInfoVM DetailsOnStud { get { return _detailsOnStud; } set { _detailsOnStud = value; } }

        public TreeNodeInfoVM DetailsOnHorElements { get { return _detailsOnHorElements; } set { _detailsOnHorElements = value; } }

        public TreeNodeInfoVM VerAdditionalElements { get { return _verAdditionalElements; } set { _verAdditionalElements = value; } }

        public TreeNodeInfoVM Brace { get { return _brace; } set { _brace = value; } }

        /// <summary>
        /// Builds the wall defaults through this(), then, for any non-wall host, replaces every
        /// node with the floor versions. The material matters only when it is Steel, which switches
        /// the nogging rows to bridging art.
        /// </summary>
        public TreeNodesInfoVM(FrameHostType ft, StructuralMaterialType mt = StructuralMaterialType.Wood) : this()
        {
            // This is set before the floor copy. For any non-wall ft the copy then overwrites Ft
            // with FloorFrame and Ct with Wood, so the final Ft is FloorFrame whatever non-wall
            // value was passed. For WallFrame, Ct stays at its default.
            Ft = ft;
            if (ft != FrameHostType.WallFrame)
            {
                // GetFloorInfo builds a separate instance, and SetTo copies its node references
                // into this one. The temporary is then dropped, so the floor descriptors end up
                // owned by this object alone. Because _nogging and _nogging2 are replaced here,
                // the steel and floor edits below act on the floor descriptors.
                GetFloorInfo().SetTo(this);
            }

            if (mt == StructuralMaterialType.Steel)
            {
                // Bridging art and keys for the first nogging row. On a non-wall host the image is
                // overwritten again below, while the TAG and preview changes stay.
                _nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Bridging.png";
                _nogging.TAG = "Nogging";
                _nogging.PreviewResourceImage = "Bridging";
                _nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Bridging.png";
                _nogging2.TAG = "Nogging";
            }
            // Runs for every material and host. On a floor host it therefore replaces the
            // Floor-prefixed preview key that GetFloorInfo gave Nogging2 with the plain
            // "Bridging".
            _nogging2.PreviewResourceImage = "Bridging";
            // Runs after the steel block, so a floor host always ends with the floor nogging
            // icons, steel included.
            if (ft != FrameHostType.WallFrame)
            {
                // These are the same URIs GetFloorInfo already set. Repeating them restores the
                // floor icons after the steel branch changed them.
                _nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Noging.png";
                _nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            }
        }

        /// <summary>
        /// Fills in captions that depend on global state at construction time: the host's name for
        /// wall framing, a roof caption when GLOBAL_STATE reports a roof, and localized connection
        /// captions. GetFloorInfo uses this constructor, which is why calling GetFloorInfo from the
        /// parameterized constructor does not recurse.
        /// </summary>
        public TreeNodesInfoVM()
        {
            // For example, if GetFrameHostString returns "Wall" and the localized framing word is
            // "Framing", the caption becomes "Wall Framing" with one space between them.
            _wallFraming.DisplayName = GLOBAL_STATE.GetFrameHostString() + " " +
                                       FramingLocalizationUtils.GetString("globalCaptionFraming", "");
            // The roof caption replaces the joined caption entirely rather than being added to it.
            if (GLOBAL_STATE.IsRoof())
            {
                _wallFraming.DisplayName =
                    FramingLocalizationUtils.GetString("globalCaptionStudTopBottomPlateTreeNodeTextRoof", "");
            }
            // These go through the properties, which at this point still return the fields set by
            // the initializers, so the captions land on those same descriptors.
            LConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionLConnection", "");
            TConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionTConnection", "");
            VConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVConnectionTree", "");
            FConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionFConnection", "");
        }


        /// <summary>
        /// Produces the floor variant of the Wood tree: floor icons, floor captions, a narrower set
        /// of visible nodes, and preview keys prefixed with "Floor". That prefix matches the one
        /// GetPreviewImage uses for Wood on non-wall hosts. Ft and Ct are set explicitly because
        /// the parameterless constructor leaves Ct at its default.
        /// </summary>
        public static TreeNodesInfoVM GetFloorInfo()
        {
            TreeNodesInfoVM info = new TreeNodesInfoVM();
            info.Ft = FrameHostType.FloorFrame;
            info.Ct = ConfigurationType.Wood;
            // Every icon below comes from the FloorFrame folder. DetailsOnStud and
            // DetailsOnHorElements share one icon, and Nogging2 and VerticalNogging share the
            // continuous nogging icon.
            info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Common_Settings.png";
            info.WallFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Wall_Framing.png";
            info.WindowFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Window_Framing.png";
            info.DoorFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Door_Framing.png";
            info.OpeningFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Opening_Framing.png";
            info.LConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\L_Connections.png";
            info.TConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\T_Connections.png";
            info.FConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Free_End_Connection.png";
            info.VConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\V_Connections.png";
            info.Ridge.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Ridge.png";
            info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Noging.png";
            info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            info.Brace.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Bracing.png";
            info.HorAdditionalElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddHor.png";
            info.VerAdditionalElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddVer.png";
            info.CutOpenings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\CutOpenings.png";
            info.DetailsOnHorElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\DetailsOnHorizontal.png";
            info.DetailsOnStud.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\DetailsOnHorizontal.png";
            info.VertHolesElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\VerticalHoles.png";
            // CommonSettings gets a complete key here instead of the prefix treatment further
            // down.
            info.CommonSettings.PreviewResourceImage = "FloorWallFrame";

            // The detail, hole and cut-opening nodes switch to floor-specific localization keys.
            // Their preview keys stay unprefixed.
            info.VerAdditionalElements.DisplayName = FramingLocalizationUtils.GetString("globalCaptionAdditionalStud", "");
            info.DetailsOnStud.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnStudFloor", "");
            info.DetailsOnHorElements.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnHorizontalFloor", "");
            info.CutOpenings.DisplayName = FramingLocalizationUtils.GetString("tabHorizontalServiceHolesFloor", "");
            info.VertHolesElements.DisplayName = FramingLocalizationUtils.GetString("tabVerticalServiceHolesFloor", "");


            // Only these nodes get explicit visibility. All the others keep whatever visibility
            // their descriptor already has.
            info.WindowFraming.IsVisible = true;
            info.DoorFraming.IsVisible = false;
            info.Ridge.IsVisible = true;
            info.LConnection.IsVisible = false;
            info.TConnection.IsVisible = false;
            info.VConnection.IsVisible = false;
            info.Ridge.DisplayName = FramingLocalizationUtils.GetString("globalCaptionRidgeStudFloor", "");
            // Prefixing the current key keeps the node's own ending; for example, a preview key
            // "OpeningFrame" becomes "FloorOpeningFrame". The detail, hole, cut-opening and
            // additional-element nodes keep their unprefixed keys, and Brace's key is written back
            // unchanged.
            var prexType = @"Floor";
            info.WallFraming.PreviewResourceImage = prexType + info.WallFraming.PreviewResourceImage;
            info.WindowFraming.PreviewResourceImage = prexType + info.WindowFraming.PreviewResourceImage;
            info.DoorFraming.PreviewResourceImage = prexType + info.DoorFraming.PreviewResourceImage;
            info.OpeningFraming.PreviewResourceImage = prexType + info.OpeningFraming.PreviewResourceImage;
            info.LConnection.PreviewResourceImage = prexType + info.LConnection.PreviewResourceImage;
            info.TConnection.PreviewResourceImage = prexType + info.TConnection.PreviewResourceImage;
            info.FConnection.PreviewResourceImage = prexType + info.FConnection.PreviewResourceImage;
            info.VConnection.PreviewResourceImage = prexType + info.VConnection.PreviewResourceImage;
            info.Ridge.PreviewResourceImage = prexType + info.Ridge.PreviewResourceImage;
            info.Nogging.PreviewResourceImage = prexType + info.Nogging.PreviewResourceImage;
            info.Nogging2.PreviewResourceImage = prexType + info.Nogging2.PreviewResourceImage;
            info.VerticalNogging.PreviewResourceImage = prexType + info.VerticalNogging.PreviewResourceImage;
            info.Brace.PreviewResourceImage = info.Brace.PreviewResourceImage;
            return info;
        }
        /// <summary>
        /// Builds the WoodLog tree from the wall defaults. The ft argument is not read, so the
        /// result is the same for every host type. The main nodes get Log icons, most previews
        /// point at "LogOpeningFrame", and the brace, ridge, detail and hole nodes are hidden while
        /// the connections and horizontal additional elements are shown. GetSidingInfo starts from
        /// this result.
        /// </summary>
        public static TreeNodesInfoVM GetLogInfo(FrameHostType ft)
        {
            // Passing WallFrame keeps the parameterized constructor from applying the floor copy,
            // and the default Wood material keeps the steel branch from running.
            TreeNodesInfoVM info = new TreeNodesInfoVM(FrameHostType.WallFrame);
            info.Ct = ConfigurationType.WoodLog;
            // Every Log icon is set after construction, so the icons from the field initializers
            // remain only on the nodes this method does not touch, such as the detail and hole
            // nodes.
            info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Common_Settings.png";
            info.CommonSettings.PreviewResourceImage = "LogWallFrame";
            info.WallFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Wall_Framing.png";
            info.WindowFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Window_Framing.png";
            info.WindowFraming.PreviewResourceImage = "LogOpeningFrame";
            info.DoorFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Door_Framing.png";
            info.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
            info.OpeningFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Opening_Framing.png";
            info.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
            info.LConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\L_Connections.png";
            info.TConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\T_Connections.png";
            info.FConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Free_End_Connection.png";
            info.VConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\V_Connections.png";
            info.Ridge.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Ridge.png";
            info.Nogging.PreviewResourceImage = "LogOpeningFrame";
            info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Noging.png";
            info.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Noging.png";
            info.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
            info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\SecondaryNoging.png";

            // A literal caption. GetSidingInfo and the factories built on it replace it.
            info.Nogging.DisplayName = "Wood Log";
            info.Brace.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Bracing.png";

            // Log trees hide bracing, ridge and every detail or hole node but show all four
            // connection nodes.
            info.Brace.IsVisible = false;
            info.Ridge.IsVisible = false;
            info.LConnection.IsVisible = true;
            info.TConnection.IsVisible = true;
            info.VConnection.IsVisible = true;
            info.FConnection.IsVisible = true;
            info.CutOpenings.IsVisible = false;
            info.HorAdditionalElements.IsVisible = true;
            info.DetailsOnStud.IsVisible = false;
            info.VerAdditionalElements.IsVisible = false;
            info.VertHolesElements.IsVisible = false;
            info.DetailsOnHorElements.IsVisible = false;

            // This overrides the "LogOpeningFrame" key set for DoorFraming earlier in this method,
            // because the later assignment wins.
            info.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
            info.LConnection.PreviewResourceImage = "LogOpeningFrame";
            info.TConnection.PreviewResourceImage = "LogOpeningFrame";
            info.FConnection.PreviewResourceImage = "LogOpeningFrame";
            info.VConnection.PreviewResourceImage = "LogOpeningFrame";
            // Replaces the Log nogging icon set for Nogging2 above with the generic one, so only
            // Nogging shows the Log icon.
            info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
            return info;
        }

        /// <summary>
        /// Builds a nailer tree for the given configuration. The ft argument is not read, and the
        /// wall constructor is always used. Only the Nail icons, the CommonSettings preview key, Ct
        /// and some visibilities change; captions and the other preview keys stay at the wall
        /// defaults.
        /// </summary>
        public static TreeNodesInfoVM GetNailerInfo(FrameHostType ft, ConfigurationType cf)
        {
            TreeNodesInfoVM info = new TreeNodesInfoVM(FrameHostType.WallFrame);
            // Ct is taken from the caller, so the same Nail layout serves any configuration passed
            // in. GetPreviewImage then gives an empty prefix for any Ct outside its named cases.
            info.Ct = cf;
            info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Common_Settings.png";
            info.CommonSettings.PreviewResourceImage = "NailerWallFrame";
            info.WallFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Wall_Framing.png";
            info.WindowFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Window_Framing.png";
            info.DoorFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Door_Framing.png";
            info.OpeningFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Opening_Framing.png";
            info.LConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\L_Connections.png";
            info.TConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\T_Connections.png";
            info.FConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Free_End_Connection.png";
            info.VConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\V_Connections.png";
            info.Ridge.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Ridge.png";
            info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Noging.png";
            info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Noging.png";
            info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\SecondaryNoging.png";
            info.Brace.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Bracing.png";

            info.Brace.IsVisible = false;
            // Hidden only when the concrete tool is active and OPEN_ALL_TREE is off. The argument
            // is ignored by the helper.
            info.Nogging.IsVisible = IsHorizontalNoggingVisible(info.Ct);
            info.Nogging2.IsVisible = true;

            // TConnection is hidden here and shown again a few lines down. The later assignment
            // decides, so it ends visible.
            info.TConnection.IsVisible = false;
            info.DetailsOnStud.IsVisible = false;
            info.CutOpenings.IsVisible = false;
            info.HorAdditionalElements.IsVisible = true;
            info.VerAdditionalElements.IsVisible = false;
            info.VertHolesElements.IsVisible = false;
            info.DetailsOnHorElements.IsVisible = false;
            info.TConnection.IsVisible = true;

            return info;
        }

        /// <summary>
        /// Starts from the full siding tree for ft, including its floor or wall branch and its
        /// visibility block, and then forces vertical siding preview keys and icons. These
        /// overrides apply on floor hosts too, replacing the Floor_Flooring icons that
        /// GetSidingInfo set for CommonSettings, VerticalNogging and Nogging2.
        /// </summary>
        public static TreeNodesInfoVM GetVerticalSidingInfo(FrameHostType ft)
        {
            TreeNodesInfoVM info = GetSidingInfo(ft);

            // Set after GetSidingInfo has already used Ct in its visibility checks. Those checks
            // ignore their argument, so this order does not change the result.
            info.Ct = ConfigurationType.VerticalSiding;
            info.CommonSettings.PreviewResourceImage = "VerticalSidingWallFrame";

            info.OpeningFraming.PreviewResourceImage = "VerticalSidingOpeningFrame";
            info.FConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            info.LConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            info.TConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";

            // Doors get the vertical siding cut bottom plate key, not the opening frame key the
            // other openings receive.
            info.DoorFraming.PreviewResourceImage = "VerticalSidingWallFraming_Bottom_Plate_Cut";
            info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
            // Both nogging rows keep the Log preview key even in a vertical siding tree.
            info.Nogging.PreviewResourceImage = "LogOpeningFrame";
            info.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            // Overwritten two lines below, so only the VerticalNoging icon survives.
            info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\Noging.png";

            info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";
            // CommonSettings takes the vertical nogging icon, replacing whatever icon the siding
            // branch chose.
            info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";




            return info;
        }

        /// <summary>
        /// Layers siding on the log tree: a new Ct, captions for the horizontal and vertical siding
        /// rows, then one of two branches. Floor hosts get Floor_Flooring icons, flooring captions
        /// and a reduced node set, while wall hosts get vertical siding icons and visible
        /// connections. The visibility block after the branch then applies to both.
        /// </summary>
        public static TreeNodesInfoVM GetSidingInfo(FrameHostType ft)
        {
            TreeNodesInfoVM info = GetLogInfo(ft);
            info.Ct = ConfigurationType.Siding;
            info.CommonSettings.PreviewResourceImage = "SidingWallFrame";

            info.Nogging.DisplayName = FramingLocalizationUtils.GetString("enumFrameLayerTypeSiding", "Horizontal Siding");

            info.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalSiding", "");
            // Any host other than WallFrame takes the flooring branch.
            if (ft != FrameHostType.WallFrame)
            {
                // CommonSettings' preview key is set to "FlooringWallFrame" here and again near
                // the end of the branch; both assignments give the same value.
                info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                info.CommonSettings.PreviewResourceImage = "FlooringWallFrame";
                info.WallFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Wall_Framing.png";
                info.WindowFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Window_Framing.png";
                info.WindowFraming.PreviewResourceImage = "LogOpeningFrame";
                info.DoorFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Door_Framing.png";
                info.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
                info.OpeningFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Opening_Framing.png";
                info.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
                info.LConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\L_Connections.png";
                info.TConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\T_Connections.png";
                info.FConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Free_End_Connection.png";
                info.VConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\V_Connections.png";
                info.Ridge.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Ridge.png";
                info.Nogging.PreviewResourceImage = "LogOpeningFrame";
                // Both nogging rows reuse the Floor_Flooring common settings icon.
                info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                info.Nogging2.PreviewResourceImage = "LogOpeningFrame";
                info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                info.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
                info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\FLFlooring.png";

                // A literal caption, unlike the localized captions set a few lines down.
                info.Nogging2.DisplayName = "Flooring";
                info.Brace.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Bracing.png";
                info.CommonSettings.PreviewResourceImage = "FlooringWallFrame";


                info.WallFraming.IsVisible = true;
                info.WindowFraming.IsVisible = true;
                info.DoorFraming.IsVisible = false;
                info.LConnection.IsVisible = false;
                info.FConnection.IsVisible = true;
                // Ridge is recomputed after the branch with the same helper, so the value after
                // the branch is the one that holds.
                info.Ridge.IsVisible = IsRidgeVisible(info.Ct);
                info.VConnection.IsVisible = false;
                info.TConnection.IsVisible = false;
                info.Nogging2.IsVisible = true;
                info.Brace.IsVisible = false;
                info.VerticalNogging.IsVisible = true;
                // Decided by the concrete tool check, so the transverse flooring row disappears
                // when that tool is active and OPEN_ALL_TREE is off.
                info.Nogging.IsVisible = IsHorizontalNoggingVisible(info.Ct);

                info.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionLongitudinalFlooring", "");
                info.Nogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionTransverseFlooring", "");
                // The additional-element and cut-opening nodes borrow FloorFrame icons, since the
                // flooring set here has none of its own.
                info.VerAdditionalElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddVer.png";
                info.HorAdditionalElements.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddHor.png";
                info.CutOpenings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\CutOpenings.png";



            }
            else
            {
                // VerticalNogging.ResourceImage is written twice in this branch, and the
                // VerticalNoging icon set last is the one kept.
                info.VerticalNogging.PreviewResourceImage = "VerticalSidingOpeningFrame";
                info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\Noging.png";
                // On walls, Nogging2's preview key is "NoggingNotAlternating" rather than the Log
                // key used elsewhere.
                info.Nogging2.PreviewResourceImage = "NoggingNotAlternating";
                info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";

                info.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
                info.LConnection.PreviewResourceImage = "LogOpeningFrame";
                info.TConnection.PreviewResourceImage = "LogOpeningFrame";
                info.FConnection.PreviewResourceImage = "LogOpeningFrame";
                info.VConnection.PreviewResourceImage = "LogOpeningFrame";
                // Wall siding shows the L, free-end and T connections. VConnection keeps the
                // visibility GetLogInfo gave it.
                info.LConnection.IsVisible = true;
                info.FConnection.IsVisible = true;
                info.Ridge.IsVisible = IsRidgeVisible(info.Ct);
                info.TConnection.IsVisible = true;
            }

            // Applied to both branches after they run, so these settings override any branch value
            // for the same nodes. DetailsOnStud, VertHolesElements and DetailsOnHorElements are
            // therefore always hidden in siding-based trees.
            info.CutOpenings.IsVisible = true;
            info.Ridge.IsVisible = IsRidgeVisible(info.Ct);
            info.HorAdditionalElements.IsVisible = true;
            info.VerAdditionalElements.IsVisible = true;
            // Brace is shown outside the concrete tool or when OPEN_ALL_TREE is set. This replaces
            // the hidden state GetLogInfo gave it and, on floor hosts, the branch's false.
            info.Brace.IsVisible = IsBraceVisible(info.Ct);
            info.DetailsOnStud.IsVisible = false;
            info.VertHolesElements.IsVisible = false;
            info.DetailsOnHorElements.IsVisible = false;

            return info;
        }

        /// <summary>
        /// Ignores ct, as do the brace and horizontal nogging helpers below. All three give the
        /// same answer as IsConcreteVisible at the moment they are called.
        /// </summary>
        private static bool IsRidgeVisible(ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        private static bool IsBraceVisible(ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        private static bool IsHorizontalNoggingVisible(ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        /// <summary>
        /// True when the concrete tool is not active; when it is, only OPEN_ALL_TREE keeps these
        /// nodes shown. Both values are read on each call, so a tree built before either of them
        /// changes keeps its old visibility.
        /// </summary>
        public static bool IsConcreteVisible()
        {
            return !GLOBAL_STATE.IsConcreteTool() || GLOBAL_SETTINGS.OPEN_ALL_TREE;
        }


        /// <summary>
        /// Builds on the siding tree for ft and retargets the previews to batten keys. Floor hosts
        /// get Floor_Batten icons, "BattenFreeEnd" connection previews and a hidden second row.
        /// Wall hosts keep siding's structure but take horizontal nailer captions and icons.
        /// </summary>
        public static TreeNodesInfoVM GetBattenInfo(FrameHostType ft)
        {
            TreeNodesInfoVM info = GetSidingInfo(ft);
            info.Ct = ConfigurationType.Batting;
            info.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            // Overwritten in both branches below, so this literal never reaches the tree.
            info.Nogging.DisplayName = "Horizontal Siding";
            // Every opening, nogging and connection preview becomes "BattenOpeningFrame". The
            // floor branch then replaces three of the connection keys.
            info.WindowFraming.PreviewResourceImage = "BattenOpeningFrame";
            info.DoorFraming.PreviewResourceImage = "BattenOpeningFrame";
            info.OpeningFraming.PreviewResourceImage = "BattenOpeningFrame";
            info.Nogging.PreviewResourceImage = "BattenOpeningFrame";
            info.Nogging2.PreviewResourceImage = "BattenOpeningFrame";
            info.VerticalNogging.PreviewResourceImage = "BattenOpeningFrame";
            info.LConnection.PreviewResourceImage = "BattenOpeningFrame";
            info.TConnection.PreviewResourceImage = "BattenOpeningFrame";
            info.FConnection.PreviewResourceImage = "BattenOpeningFrame";
            info.VConnection.PreviewResourceImage = "BattenOpeningFrame";
            // Same host split as GetSidingInfo. This branch runs after siding's branch, so it wins
            // wherever both set a value.
            if (ft != FrameHostType.WallFrame)
            {
                info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Common_Settings.png";
                info.WallFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Wall_Framing.png";
                info.WindowFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Window_Framing.png";
                info.DoorFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Door_Framing.png";
                info.OpeningFraming.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Opening_Framing.png";
                info.LConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\L_Connections.png";
                info.TConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\T_Connections.png";
                info.FConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Free_End_Connection.png";
                info.VConnection.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\V_Connections.png";
                info.Ridge.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Ridge.png";
                info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Noging.png";
                info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Noging.png";
                // The vertical row borrows the FloorFrame continuous nogging icon instead of a
                // Floor_Batten one.
                info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
                info.Brace.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Bracing.png";
                info.CommonSettings.PreviewResourceImage = "BattenWallFrame";
                info.Nogging.DisplayName = "Batten";
                // Overrides the BattenOpeningFrame keys set above for these three connections.
                // VConnection keeps BattenOpeningFrame.
                info.LConnection.PreviewResourceImage = "BattenFreeEnd";
                info.TConnection.PreviewResourceImage = "BattenFreeEnd";
                info.FConnection.PreviewResourceImage = "BattenFreeEnd";
                info.WallFraming.IsVisible = true;
                info.LConnection.IsVisible = false;
                info.FConnection.IsVisible = true;
                info.Ridge.IsVisible = IsRidgeVisible(info.Ct);
                info.TConnection.IsVisible = false;
                // Hidden only on floor hosts. On wall hosts Nogging2 keeps whatever visibility it
                // already had.
                info.Nogging2.IsVisible = false;
                info.VerticalNogging.IsVisible = true;
            }
            else
            {
                // The wall batten tree shows the Log secondary nogging icon on its vertical row.
                info.VerticalNogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\SecondaryNoging.png";
                info.Nogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer", "");
                info.Nogging2.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer2", "");
                // Written again on the next line, so the HorizontalNailer icon is the one kept.
                info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                info.Nogging.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\HorizontalNailer\Noging.png";
                info.CommonSettings.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\HorizontalNailer\Noging.png";
                info.Nogging2.ResourceImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                // CommonSettings' preview key changes from the "SidingWallFrame" set above to the
                // horizontal nailer key on walls.
                info.CommonSettings.PreviewResourceImage = "HorizontalNailerWallFrame";
                info.LConnection.IsVisible = true;
                info.FConnection.IsVisible = true;
                info.Ridge.IsVisible = IsRidgeVisible(info.Ct);
            }

            // Replaces the vertical siding caption from GetSidingInfo on both hosts.
            info.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree", "");
            return info;
        }

        /// <summary>
        /// Copies Ct, Ft and the twenty node references onto TreeInfo; a null target is ignored.
        /// The descriptors are shared, not cloned, so later edits made through either object show
        /// in both. The parameterized constructor uses this to adopt the floor tree.
        /// </summary>
        public void SetTo(TreeNodesInfoVM TreeInfo)
        {

            if (TreeInfo != null)
            {
                // Ct and Ft are copied along with the nodes, so the target's previous host and
                // configuration are lost.
                TreeInfo.Ct = Ct;
                TreeInfo.Ft = Ft;
                TreeInfo.CommonSettings = CommonSettings;
                TreeInfo.WallFraming = WallFraming;
                TreeInfo.WindowFraming = WindowFraming;
                TreeInfo.DoorFraming = DoorFraming;
                TreeInfo.OpeningFraming = OpeningFraming;
                TreeInfo.LConnection = LConnection;
                TreeInfo.TConnection = TConnection;
                TreeInfo.FConnection = FConnection;
                TreeInfo.VConnection = VConnection;
                TreeInfo.Ridge = Ridge;
                TreeInfo.Nogging = Nogging;
                TreeInfo.Nogging2 = Nogging2;
                TreeInfo.VerticalNogging = VerticalNogging;
                TreeInfo.Brace = Brace;
                TreeInfo.CutOpenings = CutOpenings;
                TreeInfo.HorAdditionalElements = HorAdditionalElements;
                TreeInfo.VerAdditionalElements = VerAdditionalElements;
                TreeInfo.VertHolesElements = VertHolesElements;
                TreeInfo.DetailsOnHorElements = DetailsOnHorElements;
                TreeInfo.DetailsOnStud = DetailsOnStud;
            }
        }

        /// <summary>
        /// Pushes each descriptor onto the tab whose TAG matches, through the private overload.
        /// Each lookup has its own try, so a null collection (FirstOrDefault throws) or a null tab
        /// inside it (the predicate throws) skips only that tag. With a null collection nothing is
        /// updated at all. Only the first tab with a given TAG is updated, and tags with no
        /// matching tab are skipped.
        /// </summary>
        internal void SetTo(ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs)
        {

            try
            {
                // The tag strings mostly match the property names. VerHoleElements and the two
                // Bridging tags are the exceptions.
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CommonSettings"), CommonSettings);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WallFraming"), WallFraming);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WindowFraming"), WindowFraming);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DoorFraming"), DoorFraming);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "OpeningFraming"), OpeningFraming);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "LConnection"), LConnection);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "TConnection"), TConnection);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "FConnection"), FConnection);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VConnection"), VConnection);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Ridge"), Ridge);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging"), Nogging);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging2"), Nogging2);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerticalNogging"), VerticalNogging);
            }
            catch { }
            try
            {
                // Bridging tabs take their text, icon and visibility from the nogging descriptors.
                // When both kinds of tab exist, Nogging feeds both "Nogging" and "Bridging".
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging"), Nogging);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging2"), Nogging2);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CutOpenings"), CutOpenings);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Brace"), Brace);
            }
            catch { }



            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "HorAdditionalElements"), HorAdditionalElements);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerAdditionalElements"), VerAdditionalElements);
            }
            catch { }
            try
            {
                // The tab TAG is "VerHoleElements", not the property name VertHolesElements, so a
                // tab tagged with the property name is not found.
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerHoleElements"), VertHolesElements);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnHorElements"), DetailsOnHorElements);
            }
            catch { }
            try
            {
                SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnStud"), DetailsOnStud);
            }
            catch { }

        }
        /// <summary>
        /// Writes the caption, the icon URI and, unless OPEN_ALL_TREE is set, the visibility. With
        /// OPEN_ALL_TREE the tab's current visibility is left as it is. A null tab is skipped, and
        /// a null descriptor throws inside the try and is swallowed.
        /// </summary>
        private void SetTo(NameIRuleParameterProviderExtended realNode, TreeNodeInfoVM nodeInfo)
        {
            try
            {
                if (realNode != null)
                {
                    realNode.Name = nodeInfo.DisplayName;
                    realNode.ImageResourceName = nodeInfo.ResourceImage;
                    // The flag is read on each call, so switching it between calls changes whether
                    // visibility is pushed.
                    if (!GLOBAL_SETTINGS.OPEN_ALL_TREE)
                    {
                        realNode.IsVisible = nodeInfo.IsVisible;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a preview key built from a configuration prefix, the tab tag and the stud type.
        /// Ct picks the prefix: VerticalSiding; Log for WoodLog and Siding; Batten; Floor for Wood
        /// on a non-wall host; and empty for any other value, including Wood on walls. The tag then
        /// picks the family and the stud type picks the part, and unmatched stud types fall back to
        /// the node's stored preview key.
        /// </summary>
        public string GetPreviewImage(string tag, Classes.Mark.StudType studType)
        {
            string preffix = "";
            // For example, Ct Batting with tag "WindowFraming" and KingStud gives
            // "BattenWindowFraming_King_Studs", while Ct Wood with Ft WallFrame gives
            // "WindowFraming_King_Studs".
            switch (Ct)
            {
                case ConfigurationType.VerticalSiding:
                    preffix = "VerticalSiding";
                    break;
                case ConfigurationType.WoodLog:
                case ConfigurationType.Siding:
                    preffix = "Log";
                    break;
                case ConfigurationType.Batting:
                    preffix = "Batten";
                    break;
                case ConfigurationType.Wood:
                    if (Ft != FrameHostType.WallFrame)
                    {
                        preffix = "Floor";
                    }
                    break;
            }
            try
            {
                switch (tag)
                {
                    // Opening tags share the window keys, so no opening-specific key comes from
                    // this branch.
                    case "OpeningFraming":
                    case "WindowFraming":
                        switch (studType)
                        {
                            case Classes.Mark.StudType.HeaderStud:
                                return preffix + "WindowFraming_Header";
                            case Classes.Mark.StudType.KingStud:
                                return preffix + "WindowFraming_King_Studs";
                            case Classes.Mark.StudType.SillStud:
                                return preffix + "WindowFraming_Sill";
                            case Classes.Mark.StudType.TrimmerStud:
                                return preffix + "WindowFraming_Trimmer_Studs";
                            case Classes.Mark.StudType.TopTrimmerStud:
                                return preffix + "WindowFraming_Top_Trimmer_Studs";
                            case Classes.Mark.StudType.BottomCripleStud:
                                return preffix + "WindowFraming_Bottom_Cripple_Studs";
                            case Classes.Mark.StudType.TopCrippleStud:
                                return preffix + "WindowFraming_Top_Cripple_Studs";
                            case Classes.Mark.StudType.BottomTrimmerStud:
                                return preffix + "WindowFraming_Bottom_Trimmer_Studs";
                            // TopSupportHeaderStud maps to the same key as HeaderStud.
                            case Classes.Mark.StudType.TopSupportHeaderStud:
                                return preffix + "WindowFraming_Header";
                        }
                        // Stud types not listed here, such as BottomStud, fall through to the
                        // window node's stored preview key, which gets no prefix from this method.
                        return this.WindowFraming.PreviewResourceImage;
                    case "DoorFraming":
                        switch (studType)
                        {
                            case Classes.Mark.StudType.HeaderStud:
                                return preffix + "DoorFraming_Header";
                            case Classes.Mark.StudType.KingStud:
                                return preffix + "DoorFraming_King_Studs";
                            case Classes.Mark.StudType.SillStud:
                                // Doors reuse the window sill key under the same prefix.
                                return preffix + "WindowFraming_Sill";
                            case Classes.Mark.StudType.TrimmerStud:
                                return preffix + "DoorFraming_Trimmer_Studs";
                            case Classes.Mark.StudType.TopTrimmerStud:
                                return preffix + "DoorFraming_Top_Trimmer_Studs";
                            case Classes.Mark.StudType.TopCrippleStud:
                                return preffix + "DoorFraming_Top_Cripple_Studs";
                            case Classes.Mark.StudType.TopSupportHeaderStud:
                                return preffix + "DoorFraming_Header";
                        }
                        // Door tags have no bottom cripple or bottom trimmer case, so those stud
                        // types land here and get the door node's stored key.
                        return this.DoorFraming.PreviewResourceImage;
                    default:
                        switch (studType)
                        {
                            // Any tag other than the three opening tags reaches this switch,
                            // including null.
                            case Classes.Mark.StudType.TopStud:
                                return preffix + "WallFraming_Top_Plate";
                            case Classes.Mark.StudType.BottomStud:
                                // For bottom plates the tag picks the variant: "Bottom_Plate_Cut"
                                // and "Bottom_Plate__Not_Cut" (with a double underscore) map to
                                // their own keys, and any other tag maps to the plain bottom plate
                                // key.
                                switch (tag)
                                {
                                    case "Bottom_Plate_Cut":
                                        return preffix + "WallFraming_Bottom_Plate_Cut";
                                    case "Bottom_Plate__Not_Cut":
                                        return preffix + "WallFraming_Bottom_Plate__Not_Cut";
                                    default:
                                        return preffix + "WallFraming_Bottom_Plate";
                                }
                            case Classes.Mark.StudType.NoggingStud:
                                // Nogging studs use the tag itself as the body of the key; for
                                // example, prefix "Floor" and tag "Nogging" give "FloorNogging".
                                return preffix + tag;
                            case Classes.Mark.StudType.VerticalStud:
                                return preffix + "WallFraming_Vertical_Stud";
                            // WallEndFEnd and every stud type not listed end in the prefixed
                            // "OpeningFrame" key, for example "LogOpeningFrame" for a Siding tree.
                            case Classes.Mark.StudType.WallEndFEnd:
                            default:
                                return preffix + "OpeningFrame";
                        }
                }
            }
            catch
            {
            }
            // Every path inside the try returns, so this line is reached only when the body
            // throws, for example when WindowFraming or DoorFraming is null.
            return this.OpeningFraming.PreviewResourceImage;
        }

        /// <summary>
        /// Renames the rule providers under every tab using GetTabName with this object's Ct and
        /// the given material. Tabs tagged DetailsOnHorElements, VerHoleElements, DetailsOnStud and
        /// HorAdditionalElements are left alone, as are providers tagged CustomDisplayName. Nogging
        /// providers get an index suffix after renaming. Double-tab opening providers also have the
        /// sub-providers stored in their rule parameters renamed the same way.
        /// </summary>
        public void SetTabNames(ObservableCollectionEx<NameIRuleParameterProviderExtended> treeTabs, StructuralMaterialType mt)
        {
            try
            {
                if (treeTabs != null)
                {
                    foreach (NameIRuleParameterProviderExtended t in treeTabs)
                    {
                        try
                        {
                            // The t?. check lets a null tab be skipped, and the tag checks leave
                            // out the four tab kinds whose names are kept.
                            if (t?.RuleParamProvider != null && t.TAG != "DetailsOnHorElements" && t.TAG != "VerHoleElements" && t.TAG != "DetailsOnStud" && t.TAG != "HorAdditionalElements")
                            {
                                foreach (var ruleParamProvider in t.RuleParamProvider)
                                {
                                    // Providers tagged CustomDisplayName are skipped entirely,
                                    // double-tab step included.
                                    if (ruleParamProvider.TAG != "CustomDisplayName")
                                    {
                                        // These three provider tags keep their own display names,
                                        // but the double-tab step below still runs for them.
                                        if (ruleParamProvider.TAG != "CustomHeaderSill" && ruleParamProvider.TAG != "JoinedOpeningBottomTrimmer" && ruleParamProvider.TAG != "JoinedTrimmerCustomType")
                                        {
                                            // The name is rebuilt from GetTabName before any
                                            // suffix is added, so the suffix is appended to the
                                            // freshly computed name rather than to the previous
                                            // DisplayName.
                                            ruleParamProvider.DisplayName = GetTabName(Ct, ruleParamProvider.TAG, ruleParamProvider.GroupName, ruleParamProvider.StudsType, mt);
                                            if (ruleParamProvider is Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM)
                                            {
                                                // A NoggingInfoVM gets the string
                                                // GetRomanNumberFromIndex returns for its Index
                                                // appended.
                                                ruleParamProvider.DisplayName += (ruleParamProvider as Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM).GetRomanNumberFromIndex((ruleParamProvider as Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM).Index);
                                            }
                                            // The two type checks run independently, so a provider
                                            // matching both types would receive both suffixes.
                                            if (ruleParamProvider is Classes.DataClasses.DefaultConfig.ViewModel.Noggings.NoggingBlockVm)
                                            {
                                                ruleParamProvider.DisplayName += (ruleParamProvider as Classes.DataClasses.DefaultConfig.ViewModel.Noggings.NoggingBlockVm).GetIndexString();
                                            }
                                        }

                                        // Checked even for the three provider tags skipped above.
                                        if (ruleParamProvider is Classes.DataClasses.DefaultConfig.ViewModel.Openings.DoubleTabOpeningRuleParameterProviderBase)
                                        {
                                            try
                                            {
                                                // foreach casts each rule parameter to
                                                // RuleParameterExtended. A parameter of another type
                                                // throws, and the surrounding catch ends the
                                                // sub-walk for this provider only.
                                                foreach (Forms.RP.RuleParameterExtended ruleProvider in (ruleParamProvider as Classes.DataClasses.DefaultConfig.ViewModel.Openings.DoubleTabOpeningRuleParameterProviderBase).RuleParameters)
                                                {
                                                    // Only parameters whose ValueObject is this
                                                    // collection type hold sub-providers. For any other
                                                    // value the as-cast gives null and the parameter is
                                                    // skipped.
                                                    ObservableCollectionEx<Classes.DataClasses.DefaultConfig.IRuleParameterExtendedProvider> dips = ruleProvider.ValueObject as ObservableCollectionEx<Classes.DataClasses.DefaultConfig.IRuleParameterExtendedProvider>;
                                                    if (dips != null)
                                                    {
                                                        foreach (var ruleSubProvider in dips)
                                                        {
                                                            // At this depth only CustomHeaderSill and
                                                            // CustomDisplayName are excluded, so
                                                            // JoinedOpeningBottomTrimmer and
                                                            // JoinedTrimmerCustomType sub-providers are renamed.
                                                            if (ruleSubProvider != null && ruleSubProvider.TAG != "CustomHeaderSill" && ruleSubProvider.TAG != "CustomDisplayName")
                                                            {
                                                                ruleSubProvider.DisplayName = GetTabName(Ct, ruleSubProvider.TAG, ruleSubProvider.GroupName, ruleSubProvider.StudsType, mt);
                                                                if (ruleSubProvider is Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM)
                                                                {
                                                                    ruleSubProvider.DisplayName += (ruleSubProvider as Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM).GetRomanNumberFromIndex((ruleSubProvider as Classes.DataClasses.DefaultConfig.ViewModel.NoggingInfoVM).Index);
                                                                }
                                                                if (ruleSubProvider is Classes.DataClasses.DefaultConfig.ViewModel.Noggings.NoggingBlockVm)
                                                                {
                                                                    ruleSubProvider.DisplayName += (ruleSubProvider as Classes.DataClasses.DefaultConfig.ViewModel.Noggings.NoggingBlockVm).GetIndexString();
                                                                }
                                                            }
                                                        }
                                                    }
                                                

                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Asks StudTypeUtilities for a name built from the stud type, configuration, material and
        /// tag. It falls back to defaultValue, which callers in this file pass as the provider's
        /// GroupName, when the stud type is INVALID, when the answer is null, empty or whitespace,
        /// or when the call throws.
        /// </summary>
        private string GetTabName(ConfigurationType ct, string tabTag, string defaultValue, Classes.Mark.StudType st, StructuralMaterialType mt)
        {
            try
            {
                if (st != Classes.Mark.StudType.INVALID)
                {
                    var result = Classes.Mark.StudTypeUtilities.GetEnumName(st, ct, mt, tabTag);
                    // A blank result counts as no answer, so a provider is never given an empty
                    // name from this lookup.
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        return result;
                    }
                }

            }
            catch { }
            return defaultValue;

        }


    }
}
