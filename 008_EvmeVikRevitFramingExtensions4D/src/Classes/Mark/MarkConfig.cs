using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// The marks of a frame configuration, one entry per member role.
    /// </summary>
    public class MarkConfig
    {
        public ConfigurationType FrameConfigurationType { get; set; }

        public List<StudMarkParameters> StudsMarkParameters { get; set; } = new List<StudMarkParameters>();
    }
}
