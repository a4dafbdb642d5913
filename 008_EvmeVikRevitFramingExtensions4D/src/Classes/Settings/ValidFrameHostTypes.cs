/*
 * Picks which Revit element classes may host framing, based on the current global frame host type.
 * Walls, floors and ceilings, or roof types each have their own list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Settings
{
    public static class ValidFrameHostTypes
    {
        private static readonly List<Type> ValidRoofFrameHostTypes =
        [
            typeof(RoofBase), 
            typeof(FootPrintRoof), 
            typeof(ExtrusionRoof), 
        ];

        private static readonly List<Type> ValidWallFrameHostTypes =
        [
            typeof(Wall),
        ];

        private static readonly List<Type> ValidFloorFrameHostTypes =
        [
            typeof(Floor),
            typeof(Ceiling),
        ];

        public static List<Type> GetValidFrameHostTypes()
        {
            // Any host type not matched here falls back to the wall list. The same static list
            // instance is returned on every call, so a caller that changes it changes it for all
            // later callers.
            return GLOBAL_STATE.FRAME_HOST_TYPE switch
            {
                FrameHostType.WallFrame => ValidWallFrameHostTypes,
                FrameHostType.FloorFrame => ValidFloorFrameHostTypes,
                FrameHostType.RoofFrame => ValidRoofFrameHostTypes,
                _ => ValidWallFrameHostTypes,
            };
        }
    }
}
