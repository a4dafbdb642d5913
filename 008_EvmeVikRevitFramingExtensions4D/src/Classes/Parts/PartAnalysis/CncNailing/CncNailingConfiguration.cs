using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// The nailing settings a CNC export of sheathing works with.
    /// </summary>
    public class CncNailingConfiguration
    {
        public List<CncNailingConfigItem> ConfigItems { get; set; } = new List<CncNailingConfigItem>();
    }
}
