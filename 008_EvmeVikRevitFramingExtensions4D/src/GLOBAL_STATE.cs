using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// State of the running framing tool: which hosts it frames and of which material its
    /// members are. The wood wall tool is the default.
    /// </summary>
    public static class GLOBAL_STATE
    {
        private static StructuralMaterialType _toolMaterialType = StructuralMaterialType.Wood;

        public static FrameHostType FRAME_HOST_TYPE { get; set; } = FrameHostType.WallFrame;

        /// <summary>
        /// Called with each assembly a framing command creates; cleared when the command ends.
        /// </summary>
        public static System.Action<AssemblyInstance> CreateAssemblyCalback { get; set; }

        /// <summary>
        /// The dynamic assembly updates of the framing tools; null while none is registered.
        /// </summary>
        public static IAssembliesDynamicSettings FRAMING_ASSEMBLIES_DYNAMIC_SETTINGS { get; set; }

        /// <summary>
        /// The dynamic assembly updates of the smart assemblies tool; null while none is registered.
        /// </summary>
        public static IAssembliesDynamicSettings SMART_ASSEMBLIES_DYNAMIC_SETTINGS { get; set; }

        /// <summary>
        /// Called when a framing command ends. No parameter values are kept between commands in
        /// this build, so there is nothing to clear.
        /// </summary>
        public static void ResetParameterPersistor()
        {
        }

        public static StructuralMaterialType GetCurrentStructuralMaterialType()
        {
            return _toolMaterialType;
        }

        public static bool IsWoodTool()
        {
            return _toolMaterialType == StructuralMaterialType.Wood;
        }

        public static bool IsSteelTool()
        {
            return _toolMaterialType == StructuralMaterialType.Steel;
        }

        public static bool IsConcreteTool()
        {
            return _toolMaterialType == StructuralMaterialType.Concrete;
        }

        public static bool IsWall()
        {
            return FRAME_HOST_TYPE == FrameHostType.WallFrame;
        }

        public static bool IsRoof()
        {
            return FRAME_HOST_TYPE == FrameHostType.RoofFrame;
        }

        public static bool IsFloorRoof()
        {
            return FRAME_HOST_TYPE == FrameHostType.FloorFrame || FRAME_HOST_TYPE == FrameHostType.RoofFrame;
        }

        public static bool IsWoodWall()
        {
            return IsWoodTool() && IsWall();
        }

        /// <summary>
        /// Concrete tools place rebar; the others place structural framing members.
        /// </summary>
        public static BuiltInCategory GetBuiltinCategoryOfTool()
        {
            return IsConcreteTool() ? BuiltInCategory.OST_Rebar : BuiltInCategory.OST_StructuralFraming;
        }

        /// <summary>
        /// The localized name of the framed host: wall, floor or roof.
        /// </summary>
        public static string GetFrameHostString()
        {
            switch (FRAME_HOST_TYPE)
            {
                case FrameHostType.FloorFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionFloor", "Floor");
                case FrameHostType.RoofFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionRoof", "Roof");
                default:
                    return FramingLocalizationUtils.GetString("globalCaptionWall", "Wall");
            }
        }

        /// <summary>
        /// The host name with the tool's material, e.g. "Wood Wall".
        /// </summary>
        public static string GetToolFrameHostString()
        {
            string material;
            if (IsSteelTool())
                material = FramingLocalizationUtils.GetString("globalCaptionSteel", "Steel");
            else if (IsConcreteTool())
                material = FramingLocalizationUtils.GetString("globalCaptionConcrete", "Concrete");
            else
                material = FramingLocalizationUtils.GetString("globalCaptionWood", "Wood");
            return material + " " + GetFrameHostString();
        }
    }
}
