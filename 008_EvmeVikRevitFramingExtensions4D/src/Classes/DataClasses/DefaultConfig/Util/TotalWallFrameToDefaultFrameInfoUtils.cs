using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
{
    public static class TotalWallFrameToDefaultFrameInfoUtils
    {
        /// <summary>
        /// Saves each frame's settings as a framing configuration named after the configuration
        /// it was built with, its host and its layer ("Wall A 1234 Frame"). Nothing is saved for
        /// no hosts.
        /// </summary>
        public static void SaveAsXml(List<WallAndFrames> walls)
        {
            if (walls == null)
                return;

            foreach (var wall in walls)
                foreach (var frame in wall.Frames)
                    WallPlusConfigRepository.Save(new FrameConfigurationInfo
                    {
                        ConfigurationName = $"{frame.ConfigurationName} {wall.FrameHost.DirectFrameHost.Id.IntegerValue} {frame.LayerType}".Trim(),
                        CommonSettings = frame.CommonWallFrameInfo,
                    });
        }
    }
}
