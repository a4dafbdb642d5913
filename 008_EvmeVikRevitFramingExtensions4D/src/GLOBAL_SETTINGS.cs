using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings shared by the framing tools for the session: the document in use, whether every
    /// configuration page is shown, and switches that skip slow steps while framing.
    /// </summary>
    public static class GLOBAL_SETTINGS
    {
        /// <summary>
        /// The document the last framing command ran on.
        /// </summary>
        public static Document DocumentStatic { get; set; }

        public static void SetStaticDocument(Document doc)
        {
            DocumentStatic = doc;
        }

        /// <summary>
        /// The member types of the running command's framing configurations.
        /// </summary>
        public static BeamTypesCahce GlobalBeamsCache { get; set; }

        /// <summary>
        /// The detail types of the running command's framing configurations.
        /// </summary>
        public static BeamTypesCahce GlobalDetailsStatic { get; set; }

        /// <summary>
        /// When true, configuration trees show all pages, also those hidden for the current host.
        /// </summary>
        public static bool OPEN_ALL_TREE { get; set; }

        /// <summary>
        /// True when the document holds member types for the framing (GlobalBeamsCache); the
        /// detail types are then read afresh into globalDetails. With none the user is told to
        /// load member families first, and the answer is false.
        /// </summary>
        public static bool IsAnyBeamPresentIfNoPromptToLoadAlsoInitDetails(Document doc, ref BeamTypesCahce globalDetails)
        {
            if (GlobalBeamsCache == null || !GlobalBeamsCache.Types.Any())
            {
                TaskDialog.Show(FramingLocalizationUtils.GetString("globalCaptionFraming", "Framing"),
                    FramingLocalizationUtils.GetString("msgNoFramingMemberTypes", "No framing member types are loaded in the project. Load the member families first."));
                return false;
            }

            globalDetails = DefaultSettingsUtilities.InitMaterialClassTypes(doc, true, false);
            GlobalDetailsStatic = globalDetails;
            return true;
        }

        /// <summary>
        /// The member the standard opening header is built of.
        /// </summary>
        public static Classes.Mark.StudType StandartHeaderStudType { get; set; } = Classes.Mark.StudType.HeaderStud;

        public static bool UseFramingDimensioningSystem { get; set; }

        public static bool IsSmartAssemblies { get; set; }

        public static bool IsSmartAssembliesTool { get; set; }

        public static bool ASSEMBLY_VIEW_NAME_CHANGES_ON_VIEW_TYPE_CHANGED { get; set; } = true;

        public static bool UseShortUpdateWerePossible { get; set; } = true;

        public static bool ENABLE_PARAMETER_CACHE { get; set; }

        public static bool TRY_TO_REFRESH_AFTER_ASSIGNING_CURVE { get; set; }

        public static bool OPTIMIZATION_DISABLE_REFRESH { get; set; }

        public static bool OPTIMIZATION_DISABLE_CENTER_PARAMETRS { get; set; }

        public static bool OPTIMIZATION_DISABLE_DISSALLOW_JOINS { get; set; }

        public static bool OPTIMIZATION_DISABLE_SECTION_ROTATION_PARAMETER { get; set; }

        public static bool OPTIMIZATION_DISABLE_SET_EXTENDED { get; set; }

        /// <summary>
        /// The Rotate180 choice of a frame end is read-only for wood frames.
        /// </summary>
        public static bool ROTATE180_READONLY_WOOD { get; set; }

        /// <summary>
        /// The Rotate180 choice of a frame end is shown for steel frames, whose profiles are not
        /// symmetrical.
        /// </summary>
        public static bool IsRotate180Visible()
        {
            return GLOBAL_STATE.IsSteelTool();
        }

        private static readonly List<FrameLayerType> _disabledLayerTypes = new List<FrameLayerType>();

        /// <summary>
        /// The layer types the layer choices leave out in this session (none unless added).
        /// </summary>
        public static List<FrameLayerType> GetDisabledLayerTypes()
        {
            return _disabledLayerTypes.ToList();
        }
    }
}
